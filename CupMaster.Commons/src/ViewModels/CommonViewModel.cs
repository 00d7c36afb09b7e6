/*
 * Base for view models that raise PropertyChanged: a derived property setter calls Set, which
 * updates the backing field and notifies only when the value changes, while LoadData is left to
 * subclasses.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
namespace CupMaster.Commons.ViewModels
{
    public abstract class CommonViewModel : INotifyPropertyChanged
    {
        public abstract Task LoadData();

        public event PropertyChangedEventHandler PropertyChanged ;

		protected bool Set<T>(ref T property, T value, [CallerMemberName]string propertyName = "")
		{
		    // object.Equals treats two nulls as equal, so setting null over null raises no event
		    // and returns false.
		    if (!object.Equals(property, value))
		    {
                property = value;
		        OnPropertyChange(propertyName);
                return true;
		    }
		    return false;
		}

		protected void OnPropertyChange(string propertyName) 
		{
		    if (PropertyChanged != null)
		    {
		        PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
		    }
		}
    }
}
