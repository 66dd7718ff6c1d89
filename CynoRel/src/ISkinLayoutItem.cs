/*
 * Declares what a skin layout item carries: its name, text script, class name, and byte payloads.
 */
namespace CynoRel
{
    public interface ISkinLayoutItem
    {
        string Name { get; set; }
        string TextScript { get; set; }
        byte[] WPFBytes { get; set; }
        string ClassName { get; set; }
        byte[] CSharpBytes { get; set; }
        byte[] ImageBytes { get; set; }
        byte[] CScriptBytes { get; set; }
    }
}
