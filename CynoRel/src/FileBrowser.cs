/*
 * Shows a standard Windows Forms open-file dialog for choosing an image, preset to the folder and
 * file name of the given path, with bitmap files as the first filter. Returns the chosen path on
 * OK; on cancel or close it returns the given path unchanged.
 */
using System.Windows.Forms;

namespace CynoRel
{
    public class FileBrowser
    {
        public static string SelectImageFile(string fullPath)
        {
            using (var pick = new OpenFileDialog())
            {
                pick.Title = "Browse Images";
                if (!string.IsNullOrEmpty(fullPath))
                {
                    pick.InitialDirectory = System.IO.Path.GetDirectoryName(fullPath);
                    pick.FileName = System.IO.Path.GetFileName(fullPath);
                }
                pick.Filter = "bmp files (*.bmp)|*.bmp|All files (*.*)|*.*";
                pick.FilterIndex = 1;
                pick.RestoreDirectory = true;
                pick.CheckFileExists = true;
                pick.CheckPathExists = true;

                if (pick.ShowDialog() == DialogResult.OK)
                {
                    return pick.FileName;
                }
            }
            return fullPath;
        }
    }
}
