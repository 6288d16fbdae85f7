using System;
using System.ComponentModel;

namespace PrivoVex.Data
{
    /// <summary>
    /// Change notification for the data classes. The event is raised on the caller's thread and
    /// is kept out of serialization.
    /// </summary>
    [Serializable]
    public class PropertyChanges : INotifyPropertyChanged
    {
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
