// Stand-in for the ADOX COM interop library (Microsoft ADO Ext. for DDL and Security) that
// JaldeDor's AccessDB uses to create an Access database file. Where Windows has the ADOX.Catalog
// COM class, Create hands the call on to it; elsewhere it says that Access needs Windows.
using System;
using System.Reflection;

namespace ADOX
{
    public class Catalog
    {
        public object Create(string ActiveConnection)
        {
            var type = OperatingSystem.IsWindows() ? Type.GetTypeFromProgID("ADOX.Catalog") : null;
            if (type == null)
            {
                throw new NotSupportedException("An Access database can be created only on Windows with the ADOX.Catalog COM class (Microsoft Access Database Engine) installed.");
            }
            var catalog = Activator.CreateInstance(type);
            return type.InvokeMember("Create", BindingFlags.InvokeMethod, null, catalog, new object[] { ActiveConnection });
        }
    }
}
