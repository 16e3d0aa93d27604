/*
 * Gallery category view model holding an observable collection of T. The collection is created on
 * first read, so it is never null. There is no setter, so callers add to that one collection.
 */
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Simple.View.ViewModel {
    public class GalleryCategoryData<T> : ControlData {
        private ObservableCollection<T> _controlDataCollection;
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public ObservableCollection<T> GalleryItemDataCollection {
            get {
                if (_controlDataCollection == null) {
                    _controlDataCollection = new ObservableCollection<T>();
                }
                return _controlDataCollection;
            }
        }
    }
}
