/*
 * Split menu item view model that adds nothing to SplitMenuItemData.
 */
namespace Simple.View.ViewModel {
    public class ApplicationSplitMenuItemData : SplitMenuItemData {
    }


}
