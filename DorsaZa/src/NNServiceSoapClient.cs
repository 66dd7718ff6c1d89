using System.ServiceModel;
using System.ServiceModel.Channels;

namespace DorsaZa
{
    // The message contracts and the client of NNServiceSoap, as the service's generated reference
    // has them. Every request names the FTP host and login and a path on it; a path's folders may
    // be split by '/' or '\'. A folder is listed as one entry per line, a subfolder with a trailing
    // '/'.
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "FTPDirectoryRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public partial class FTPDirectoryRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public string hostname;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public string username;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
        public string password;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 3)]
        public string path;

        public FTPDirectoryRequest()
        {
        }

        public FTPDirectoryRequest(string hostname, string username, string password, string path)
        {
            this.hostname = hostname;
            this.username = username;
            this.password = password;
            this.path = path;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "FTPDirectoryResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public partial class FTPDirectoryResponse
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public string FTPDirectoryResult;

        public FTPDirectoryResponse()
        {
        }

        public FTPDirectoryResponse(string FTPDirectoryResult)
        {
            this.FTPDirectoryResult = FTPDirectoryResult;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "CreateDirectoryRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public partial class CreateDirectoryRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public string hostname;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public string username;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
        public string password;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 3)]
        public string path;

        public CreateDirectoryRequest()
        {
        }

        public CreateDirectoryRequest(string hostname, string username, string password, string path)
        {
            this.hostname = hostname;
            this.username = username;
            this.password = password;
            this.path = path;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "CreateDirectoryResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public partial class CreateDirectoryResponse
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public bool CreateDirectoryResult;

        public CreateDirectoryResponse()
        {
        }

        public CreateDirectoryResponse(bool CreateDirectoryResult)
        {
            this.CreateDirectoryResult = CreateDirectoryResult;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "DirectoryExistsRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public partial class DirectoryExistsRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public string hostname;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public string username;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
        public string password;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 3)]
        public string path;

        public DirectoryExistsRequest()
        {
        }

        public DirectoryExistsRequest(string hostname, string username, string password, string path)
        {
            this.hostname = hostname;
            this.username = username;
            this.password = password;
            this.path = path;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "DirectoryExistsResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public partial class DirectoryExistsResponse
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public bool DirectoryExistsResult;

        public DirectoryExistsResponse()
        {
        }

        public DirectoryExistsResponse(bool DirectoryExistsResult)
        {
            this.DirectoryExistsResult = DirectoryExistsResult;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "RemoveDirectoryRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public partial class RemoveDirectoryRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public string hostname;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public string username;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
        public string password;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 3)]
        public string path;

        public RemoveDirectoryRequest()
        {
        }

        public RemoveDirectoryRequest(string hostname, string username, string password, string path)
        {
            this.hostname = hostname;
            this.username = username;
            this.password = password;
            this.path = path;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "RemoveDirectoryResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public partial class RemoveDirectoryResponse
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public bool RemoveDirectoryResult;

        public RemoveDirectoryResponse()
        {
        }

        public RemoveDirectoryResponse(bool RemoveDirectoryResult)
        {
            this.RemoveDirectoryResult = RemoveDirectoryResult;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "FTPDeleteFileRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public partial class FTPDeleteFileRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public string hostname;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public string username;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
        public string password;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 3)]
        public string path;

        public FTPDeleteFileRequest()
        {
        }

        public FTPDeleteFileRequest(string hostname, string username, string password, string path)
        {
            this.hostname = hostname;
            this.username = username;
            this.password = password;
            this.path = path;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "FTPDeleteFileResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public partial class FTPDeleteFileResponse
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public bool FTPDeleteFileResult;

        public FTPDeleteFileResponse()
        {
        }

        public FTPDeleteFileResponse(bool FTPDeleteFileResult)
        {
            this.FTPDeleteFileResult = FTPDeleteFileResult;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "FTPUploadFileBytesRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public partial class FTPUploadFileBytesRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public string hostname;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public string username;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
        public string password;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 3)]
        public string path;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 4)]
        public byte[] bytes;

        public FTPUploadFileBytesRequest()
        {
        }

        public FTPUploadFileBytesRequest(string hostname, string username, string password, string path, byte[] bytes)
        {
            this.hostname = hostname;
            this.username = username;
            this.password = password;
            this.path = path;
            this.bytes = bytes;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "FTPUploadFileBytesResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public partial class FTPUploadFileBytesResponse
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public bool FTPUploadFileBytesResult;

        public FTPUploadFileBytesResponse()
        {
        }

        public FTPUploadFileBytesResponse(bool FTPUploadFileBytesResult)
        {
            this.FTPUploadFileBytesResult = FTPUploadFileBytesResult;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "FTPUploadTextFileRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public partial class FTPUploadTextFileRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public string hostname;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public string username;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
        public string password;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 3)]
        public string path;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 4)]
        public string text;

        public FTPUploadTextFileRequest()
        {
        }

        public FTPUploadTextFileRequest(string hostname, string username, string password, string path, string text)
        {
            this.hostname = hostname;
            this.username = username;
            this.password = password;
            this.path = path;
            this.text = text;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "FTPUploadTextFileResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public partial class FTPUploadTextFileResponse
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public bool FTPUploadTextFileResult;

        public FTPUploadTextFileResponse()
        {
        }

        public FTPUploadTextFileResponse(bool FTPUploadTextFileResult)
        {
            this.FTPUploadTextFileResult = FTPUploadTextFileResult;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "FTPDownLoadTextFileRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public partial class FTPDownLoadTextFileRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public string hostname;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public string username;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
        public string password;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 3)]
        public string path;

        public FTPDownLoadTextFileRequest()
        {
        }

        public FTPDownLoadTextFileRequest(string hostname, string username, string password, string path)
        {
            this.hostname = hostname;
            this.username = username;
            this.password = password;
            this.path = path;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "FTPDownLoadTextFileResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public partial class FTPDownLoadTextFileResponse
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public string FTPDownLoadTextFileResult;

        public FTPDownLoadTextFileResponse()
        {
        }

        public FTPDownLoadTextFileResponse(string FTPDownLoadTextFileResult)
        {
            this.FTPDownLoadTextFileResult = FTPDownLoadTextFileResult;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "FTPDownLoadFileRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public partial class FTPDownLoadFileRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public string hostname;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public string username;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
        public string password;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 3)]
        public string path;

        public FTPDownLoadFileRequest()
        {
        }

        public FTPDownLoadFileRequest(string hostname, string username, string password, string path)
        {
            this.hostname = hostname;
            this.username = username;
            this.password = password;
            this.path = path;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "FTPDownLoadFileResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public partial class FTPDownLoadFileResponse
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public byte[] FTPDownLoadFileResult;

        public FTPDownLoadFileResponse()
        {
        }

        public FTPDownLoadFileResponse(byte[] FTPDownLoadFileResult)
        {
            this.FTPDownLoadFileResult = FTPDownLoadFileResult;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "FTPFileSizeRequest", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public partial class FTPFileSizeRequest
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public string hostname;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 1)]
        public string username;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 2)]
        public string password;
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 3)]
        public string path;

        public FTPFileSizeRequest()
        {
        }

        public FTPFileSizeRequest(string hostname, string username, string password, string path)
        {
            this.hostname = hostname;
            this.username = username;
            this.password = password;
            this.path = path;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [MessageContract(WrapperName = "FTPFileSizeResponse", WrapperNamespace = "http://tempuri.org/", IsWrapped = true)]
    public partial class FTPFileSizeResponse
    {
        [MessageBodyMember(Namespace = "http://tempuri.org/", Order = 0)]
        public long FTPFileSizeResult;

        public FTPFileSizeResponse()
        {
        }

        public FTPFileSizeResponse(long FTPFileSizeResult)
        {
            this.FTPFileSizeResult = FTPFileSizeResult;
        }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public partial class NNServiceSoapClient : ClientBase<NNServiceSoap>, NNServiceSoap
    {
        public NNServiceSoapClient(Binding binding, EndpointAddress remoteAddress) : base(binding, remoteAddress)
        {
        }

        public FTPDirectoryResponse FTPDirectory(FTPDirectoryRequest request) => Channel.FTPDirectory(request);
        public System.Threading.Tasks.Task<FTPDirectoryResponse> FTPDirectoryAsync(FTPDirectoryRequest request) => Channel.FTPDirectoryAsync(request);

        public CreateDirectoryResponse CreateDirectory(CreateDirectoryRequest request) => Channel.CreateDirectory(request);
        public System.Threading.Tasks.Task<CreateDirectoryResponse> CreateDirectoryAsync(CreateDirectoryRequest request) => Channel.CreateDirectoryAsync(request);

        public DirectoryExistsResponse DirectoryExists(DirectoryExistsRequest request) => Channel.DirectoryExists(request);
        public System.Threading.Tasks.Task<DirectoryExistsResponse> DirectoryExistsAsync(DirectoryExistsRequest request) => Channel.DirectoryExistsAsync(request);

        public RemoveDirectoryResponse RemoveDirectory(RemoveDirectoryRequest request) => Channel.RemoveDirectory(request);
        public System.Threading.Tasks.Task<RemoveDirectoryResponse> RemoveDirectoryAsync(RemoveDirectoryRequest request) => Channel.RemoveDirectoryAsync(request);

        public FTPDeleteFileResponse FTPDeleteFile(FTPDeleteFileRequest request) => Channel.FTPDeleteFile(request);
        public System.Threading.Tasks.Task<FTPDeleteFileResponse> FTPDeleteFileAsync(FTPDeleteFileRequest request) => Channel.FTPDeleteFileAsync(request);

        public FTPUploadFileBytesResponse FTPUploadFileBytes(FTPUploadFileBytesRequest request) => Channel.FTPUploadFileBytes(request);
        public System.Threading.Tasks.Task<FTPUploadFileBytesResponse> FTPUploadFileBytesAsync(FTPUploadFileBytesRequest request) => Channel.FTPUploadFileBytesAsync(request);

        public FTPUploadTextFileResponse FTPUploadTextFile(FTPUploadTextFileRequest request) => Channel.FTPUploadTextFile(request);
        public System.Threading.Tasks.Task<FTPUploadTextFileResponse> FTPUploadTextFileAsync(FTPUploadTextFileRequest request) => Channel.FTPUploadTextFileAsync(request);

        public FTPDownLoadTextFileResponse FTPDownLoadTextFile(FTPDownLoadTextFileRequest request) => Channel.FTPDownLoadTextFile(request);
        public System.Threading.Tasks.Task<FTPDownLoadTextFileResponse> FTPDownLoadTextFileAsync(FTPDownLoadTextFileRequest request) => Channel.FTPDownLoadTextFileAsync(request);

        public FTPDownLoadFileResponse FTPDownLoadFile(FTPDownLoadFileRequest request) => Channel.FTPDownLoadFile(request);
        public System.Threading.Tasks.Task<FTPDownLoadFileResponse> FTPDownLoadFileAsync(FTPDownLoadFileRequest request) => Channel.FTPDownLoadFileAsync(request);

        public FTPFileSizeResponse FTPFileSize(FTPFileSizeRequest request) => Channel.FTPFileSize(request);
        public System.Threading.Tasks.Task<FTPFileSizeResponse> FTPFileSizeAsync(FTPFileSizeRequest request) => Channel.FTPFileSizeAsync(request);
    }
}
