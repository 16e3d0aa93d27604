/*
 * Radio button view model with IsChecked and GroupName properties. Each setter stores a new value
 * and raises PropertyChanged with its property name through ControlData, and assigning an equal
 * value raises nothing.
 */
using System.ComponentModel;

namespace Simple.View.ViewModel {
    public class RadioButtonData : ControlData {
        #region IsChecked property
        private bool _isChecked = false;
        public bool IsChecked {
            get {
                return _isChecked;
            }
            set {
                if (_isChecked != value) {
                    _isChecked = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("IsChecked"));
                }
            }
        }
        #endregion
        #region groupName property
        private string _groupName;
        public string GroupName {
            get {
                return _groupName;
            }
            set {
                // String equality decides, so assigning the same text again, or null twice, raises
                // no event.
                if (_groupName != value) {
                    _groupName = value;
                    this.OnPropertyChanged(new PropertyChangedEventArgs("GroupName"));
                }
            }
        }
        #endregion

    }
}
