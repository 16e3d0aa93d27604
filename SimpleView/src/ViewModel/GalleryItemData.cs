/*
 * Gallery item view-model that adds nothing to ControlData.
 */
using Simple.View.ViewModel;
namespace Simple.View.ViewModel
{
    public class GalleryItemData : ControlData
    {
    }
}
