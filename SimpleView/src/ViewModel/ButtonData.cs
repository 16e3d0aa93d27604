/*
 * Button view model with no members beyond those of ControlData.
 */
namespace Simple.View.ViewModel {
    public class ButtonData : ControlData {
    }
}
