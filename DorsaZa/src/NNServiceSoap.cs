using DorsaZa.DataModel;
using System.CodeDom.Compiler;
using System.ServiceModel;
using System.Threading.Tasks;

namespace DorsaZa
{
 
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName = "DorsaZa.NNServiceSoap")]
    public interface NNServiceSoap
    {
        // CODEGEN: Generating message contract since the wrapper name (FTPDirectoryRequest) of message FTPDirectoryRequest does not match the default value (FTPDirectory)
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/FTPDirectory", ReplyAction = "*")]
        FTPDirectoryResponse FTPDirectory(FTPDirectoryRequest request);

        // CODEGEN: Generating message contract since the wrapper name (FTPDirectoryRequest) of message FTPDirectoryRequest does not match the default value (FTPDirectory)
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/FTPDirectory", ReplyAction = "*")]
        System.Threading.Tasks.Task<FTPDirectoryResponse> FTPDirectoryAsync(FTPDirectoryRequest request);

        // CODEGEN: Generating message contract since the wrapper name (CreateDirectoryRequest) of message CreateDirectoryRequest does not match the default value (CreateDirectory)
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/CreateDirectory", ReplyAction = "*")]
        CreateDirectoryResponse CreateDirectory(CreateDirectoryRequest request);

        // CODEGEN: Generating message contract since the wrapper name (CreateDirectoryRequest) of message CreateDirectoryRequest does not match the default value (CreateDirectory)
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/CreateDirectory", ReplyAction = "*")]
        System.Threading.Tasks.Task<CreateDirectoryResponse> CreateDirectoryAsync(CreateDirectoryRequest request);

        // CODEGEN: Generating message contract since the wrapper name (DirectoryExistsRequest) of message DirectoryExistsRequest does not match the default value (DirectoryExists)
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/DirectoryExists", ReplyAction = "*")]
        DirectoryExistsResponse DirectoryExists(DirectoryExistsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (DirectoryExistsRequest) of message DirectoryExistsRequest does not match the default value (DirectoryExists)
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/DirectoryExists", ReplyAction = "*")]
        System.Threading.Tasks.Task<DirectoryExistsResponse> DirectoryExistsAsync(DirectoryExistsRequest request);

        // CODEGEN: Generating message contract since the wrapper name (RemoveDirectoryRequest) of message RemoveDirectoryRequest does not match the default value (RemoveDirectory)
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/RemoveDirectory", ReplyAction = "*")]
        RemoveDirectoryResponse RemoveDirectory(RemoveDirectoryRequest request);

        // CODEGEN: Generating message contract since the wrapper name (RemoveDirectoryRequest) of message RemoveDirectoryRequest does not match the default value (RemoveDirectory)
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/RemoveDirectory", ReplyAction = "*")]
        System.Threading.Tasks.Task<RemoveDirectoryResponse> RemoveDirectoryAsync(RemoveDirectoryRequest request);

        // CODEGEN: Generating message contract since the wrapper name (FTPDeleteFileRequest) of message FTPDeleteFileRequest does not match the default value (FTPDeleteFile)
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/FTPDeleteFile", ReplyAction = "*")]
        FTPDeleteFileResponse FTPDeleteFile(FTPDeleteFileRequest request);

        // CODEGEN: Generating message contract since the wrapper name (FTPDeleteFileRequest) of message FTPDeleteFileRequest does not match the default value (FTPDeleteFile)
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/FTPDeleteFile", ReplyAction = "*")]
        System.Threading.Tasks.Task<FTPDeleteFileResponse> FTPDeleteFileAsync(FTPDeleteFileRequest request);

        // CODEGEN: Generating message contract since the wrapper name (FTPUploadFileBytesRequest) of message FTPUploadFileBytesRequest does not match the default value (FTPUploadFileBytes)
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/FTPUploadFileBytes", ReplyAction = "*")]
        FTPUploadFileBytesResponse FTPUploadFileBytes(FTPUploadFileBytesRequest request);

        // CODEGEN: Generating message contract since the wrapper name (FTPUploadFileBytesRequest) of message FTPUploadFileBytesRequest does not match the default value (FTPUploadFileBytes)
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/FTPUploadFileBytes", ReplyAction = "*")]
        System.Threading.Tasks.Task<FTPUploadFileBytesResponse> FTPUploadFileBytesAsync(FTPUploadFileBytesRequest request);

        // CODEGEN: Generating message contract since the wrapper name (FTPUploadTextFileRequest) of message FTPUploadTextFileRequest does not match the default value (FTPUploadTextFile)
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/FTPUploadTextFile", ReplyAction = "*")]
        FTPUploadTextFileResponse FTPUploadTextFile(FTPUploadTextFileRequest request);

        // CODEGEN: Generating message contract since the wrapper name (FTPUploadTextFileRequest) of message FTPUploadTextFileRequest does not match the default value (FTPUploadTextFile)
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/FTPUploadTextFile", ReplyAction = "*")]
        System.Threading.Tasks.Task<FTPUploadTextFileResponse> FTPUploadTextFileAsync(FTPUploadTextFileRequest request);

        // CODEGEN: Generating message contract since the wrapper name (FTPDownLoadTextFileRequest) of message FTPDownLoadTextFileRequest does not match the default value (FTPDownLoadTextFile)
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/FTPDownLoadTextFile", ReplyAction = "*")]
        FTPDownLoadTextFileResponse FTPDownLoadTextFile(FTPDownLoadTextFileRequest request);

        // CODEGEN: Generating message contract since the wrapper name (FTPDownLoadTextFileRequest) of message FTPDownLoadTextFileRequest does not match the default value (FTPDownLoadTextFile)
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/FTPDownLoadTextFile", ReplyAction = "*")]
        System.Threading.Tasks.Task<FTPDownLoadTextFileResponse> FTPDownLoadTextFileAsync(FTPDownLoadTextFileRequest request);

        // CODEGEN: Generating message contract since the wrapper name (FTPDownLoadFileRequest) of message FTPDownLoadFileRequest does not match the default value (FTPDownLoadFile)
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/FTPDownLoadFile", ReplyAction = "*")]
        FTPDownLoadFileResponse FTPDownLoadFile(FTPDownLoadFileRequest request);

        // CODEGEN: Generating message contract since the wrapper name (FTPDownLoadFileRequest) of message FTPDownLoadFileRequest does not match the default value (FTPDownLoadFile)
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/FTPDownLoadFile", ReplyAction = "*")]
        System.Threading.Tasks.Task<FTPDownLoadFileResponse> FTPDownLoadFileAsync(FTPDownLoadFileRequest request);

        // CODEGEN: Generating message contract since the wrapper name (FTPFileSizeRequest) of message FTPFileSizeRequest does not match the default value (FTPFileSize)
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/FTPFileSize", ReplyAction = "*")]
        FTPFileSizeResponse FTPFileSize(FTPFileSizeRequest request);

        // CODEGEN: Generating message contract since the wrapper name (FTPFileSizeRequest) of message FTPFileSizeRequest does not match the default value (FTPFileSize)
        [System.ServiceModel.OperationContractAttribute(Action = "http://tempuri.org/FTPFileSize", ReplyAction = "*")]
        System.Threading.Tasks.Task<FTPFileSizeResponse> FTPFileSizeAsync(FTPFileSizeRequest request);
    }
}
