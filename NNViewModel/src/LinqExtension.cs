namespace NNViewModel
{
    /// <summary>
    /// Home of the framework's query helpers. DistinctBy, the one the parts use, now comes with
    /// .NET itself (System.Linq), so nothing is defined here that would clash with it.
    /// </summary>
    public static class LinqExtension
    {
    }
}
