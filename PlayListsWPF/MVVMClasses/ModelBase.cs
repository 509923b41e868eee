using System.ComponentModel;

namespace MVVMClasses
{
    /// <summary>
    /// Podstawa modeli widoku: powiadamia o zmianie właściwości
    /// </summary>
    public class ModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The name must match the property name exactly for bindings to refresh.
        /// </summary>
        protected void NotifyPropertyChanged(string propertyName)
        {
            // The event may have no subscribers.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
