using DorsaZa.FTPServer;
using System.ServiceModel;
using System.Threading.Tasks;

namespace DorsaZa
{
    /// <summary>
    /// The web service that reaches the phones' FTP store, at the address held in the settings.
    /// </summary>
    public class MobileWebService
    {
        public static MobileWebService Instance { get; } = new MobileWebService();

        /// <summary>
        /// The returned service's Exits tells whether the web service answered for this login.
        /// </summary>
        public async Task<FTPService> FTP(IFTPLoginDetail login)
        {
            var binding = new BasicHttpBinding { MaxReceivedMessageSize = int.MaxValue };
            var client = new NNServiceSoapClient(binding, new EndpointAddress(Properties.Settings.Default.WebServiceAddress));
            var service = new FTPService(client, login);
            await Task.Run(service.Connect);
            return service;
        }
    }
}
