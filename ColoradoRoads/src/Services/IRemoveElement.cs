/*
 * Exposes a bindable command for removing an element.
 */
using System.Windows.Input;

namespace ColoradoRoads.Services
{
    public interface IRemoveElement
    {
        ICommand RemoveCommand { get; }
    }
}
