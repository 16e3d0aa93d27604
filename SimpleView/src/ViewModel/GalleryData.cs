/*
 * A generic gallery view model holding category groups, the selected item and a user filter flag.
 * The two properties raise PropertyChanged through ControlData only when their value actually
 * changes.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Simple.View.ViewModel
{
    public class GalleryData<T> : ControlData
    {
        private ObservableCollection<GalleryCategoryData<T>> _controlDataCollection;
        private T _selectedItem;
        private bool _canUserFilter;

        /// <summary>
        /// The collection is created on first read and never replaced, so bindings and designer
        /// serialization always see the same instance.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ObservableCollection<GalleryCategoryData<T>> CategoryDataCollection
        {
            get
            {
                if (_controlDataCollection == null)
                {
                    _controlDataCollection = new ObservableCollection<GalleryCategoryData<T>>();
                }
                return _controlDataCollection;
            }
        }

        public T SelectedItem
        {
            get
            {
                return _selectedItem;
            }

            set
            {
                // The static Equals handles null on either side, so clearing the selection to null
                // raises the event only once.
                if (!Equals(value, _selectedItem))
                {
                    _selectedItem = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("SelectedItem"));
                }
            }
        }

        public bool CanUserFilter
        {
            get
            {
                return _canUserFilter;
            }

            set
            {
                if (_canUserFilter != value)
                {
                    _canUserFilter = value;
                    OnPropertyChanged(new PropertyChangedEventArgs("CanUserFilter"));
                }
            }
        }
    }
}
