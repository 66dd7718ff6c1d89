namespace RalleLor.DataModel
{
    /// <summary>
    /// Sent when a dialog has changed data the main window shows; the main window reloads the
    /// week's bookings.
    /// </summary>
    public class UpdateMainViewNotification
    {
    }
}
