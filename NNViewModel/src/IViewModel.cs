using System.ComponentModel;

namespace NNViewModel
{
    /// <summary>
    /// Anything that can be bound: a view model reports the change of each property by name.
    /// </summary>
    public interface IViewModel : INotifyPropertyChanged
    {
    }
}
