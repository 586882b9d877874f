/*
 * Raises PropertyChanged with a given property name for subclasses that call OnPropertyChanged; it
 * does nothing when no handler is attached.
 */
using System.ComponentModel;

namespace DataBaseInterFace.Model
{
    public class ModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
