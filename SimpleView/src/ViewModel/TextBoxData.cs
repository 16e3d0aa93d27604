/*
 * Text-box view-model holding one string that raises a "Text" property-change notification only
 * when the assigned value differs from the current one.
 */
using Simple.View.ViewModel;
using System.ComponentModel;
using Atalasoft.Imaging.AdvancedDocClean;

namespace Simple.View.ViewModel
{
    public class TextBoxData : ControlData
    {
        #region Fields

        private string _text;

        #endregion
        #region Properties
        public string Text
        {
            get
            {
                return _text;
            }
            set
            {
                if (_text != value)
                {
                    _text = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("Text"));
                }
            }
        }

        #endregion
    }
}
