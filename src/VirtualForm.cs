/*
 * Lets callers show or hide a form's loading panel with an optional message.
 */
namespace WZStats
{
    public interface VirtualForm
    {
        void ShowLoadingPanel(string message = "");
        void HideLoadingPanel(string message = "");
    }
}
