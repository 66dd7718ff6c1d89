namespace NNViewModel.Converters
{
    /// <summary>
    /// A named image held as the bytes of its file.
    /// </summary>
    public interface IImageItem
    {
        string Name { get; set; }
        byte[] ImageBytes { get; set; }
    }
}
