/*
 * Check box view model whose IsChecked raises PropertyChanged through ControlData only when the
 * value actually changes, so setting the same value again notifies no binding.
 */
using System.ComponentModel;

namespace Simple.View.ViewModel {
    public class CheckBoxData : ControlData {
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
    }

}
