/*
 * Adds nothing to ViewModelBase; it only gives the connection-error page a type.
 */
using BelroVio.ViewModels.Base;

namespace BelroVio.ViewModels.Navigation
{
    public class ConnectionErrorViewModel : ViewModelBase
    {
        public ConnectionErrorViewModel()
        {
            
        }
    }
}
