using DorsaZa.FTPServer;
using System.Collections.ObjectModel;
using System.Threading.Tasks;

namespace RalleLor.Communication
{
    /// <summary>
    /// The tree of the FTP store shown in the mobile settings: one root node named after the host,
    /// with the folders of the given phones under it.
    /// </summary>
    public class FTPServerCollection : ObservableCollection<FTPRootTreeNode>
    {
        public async Task Update(FTPService ftpService, params string[] folderNames)
        {
            Clear();
            var root = new FTPRootTreeNode(ftpService, folderNames);
            Add(root);
            await root.ReadFolder();
        }
    }
}
