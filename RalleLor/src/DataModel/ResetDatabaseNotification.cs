namespace RalleLor.DataModel
{
    /// <summary>
    /// Navigation Messenger requires a type one needs to do something send a new ResetDatabaseNotification() then handle what to do once the Reset is done.
    /// </summary>
    public class ResetDatabaseNotification
    {
    }
}
