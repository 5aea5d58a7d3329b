/*
 * Contract for moving the application to a location named by a string.
 */
using CoreClient.ViewLayer.Presenters;
namespace CoreClient.ViewLayer.Interfaces
{
    interface INavigationWorkflow
    {
        void NavigateTo(string location);
    }
}
