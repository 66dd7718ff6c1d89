// Stand-in for the NNServiceSoap web service, which reaches the phones' folders on an FTP store.
// This small server answers the same SOAP contract (SoapCore) on 127.0.0.1 and does each
// operation for real on a local folder, its "FTP" root (setting Root, a folder under the
// system's temporary folder when empty); the host and login in a request are not checked. It
// also plays the phone: a SendMessage*.sms file left in a mobile's folder is taken away and a
// ReplyNotification file holding an SMSStatus JSON for that number is left in its place.
using System;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Threading;
using System.Threading.Tasks;
using DorsaZa;
using DorsaZa.DataModel;
using Microsoft.AspNetCore.Builder;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Hosting;
using Newtonsoft.Json;
using SoapCore;

var builder = WebApplication.CreateBuilder(args);
var root = builder.Configuration["Root"];
root = Path.GetFullPath(string.IsNullOrEmpty(root) ? Path.Combine(Path.GetTempPath(), "NNService") : root);
Directory.CreateDirectory(root);

builder.Services.AddSoapCore();
builder.Services.AddSingleton<NNServiceSoap>(new NNService(root));
builder.Services.AddHostedService(_ => new Phone(root));

var app = builder.Build();
((IApplicationBuilder)app).UseSoapEndpoint<NNServiceSoap>("/NNService.asmx", new SoapEncoderOptions(), SoapSerializer.XmlSerializer);
app.Run();

/// <summary>
/// The contract's operations on the folder tree under root. A path may split its folders by '/'
/// or '\'; a listing has one entry per line, a folder with a trailing '/'.
/// </summary>
class NNService : NNServiceSoap
{
    readonly string _root;

    public NNService(string root)
    {
        _root = root;
    }

    string Full(string path)
    {
        var full = Path.GetFullPath(Path.Combine(_root, (path ?? string.Empty).Replace('\\', '/').Trim('/')));
        if (!full.StartsWith(_root)) throw new FaultException($"{path} is outside the store");
        return full;
    }

    public FTPDirectoryResponse FTPDirectory(FTPDirectoryRequest request)
    {
        var folder = Full(request.path);
        if (!Directory.Exists(folder)) return new FTPDirectoryResponse(string.Empty);
        var folders = Directory.GetDirectories(folder).Select(d => Path.GetFileName(d) + "/");
        var files = Directory.GetFiles(folder).Select(Path.GetFileName);
        return new FTPDirectoryResponse(string.Join("\n", folders.Concat(files)));
    }

    public CreateDirectoryResponse CreateDirectory(CreateDirectoryRequest request)
    {
        Directory.CreateDirectory(Full(request.path));
        return new CreateDirectoryResponse(true);
    }

    public DirectoryExistsResponse DirectoryExists(DirectoryExistsRequest request)
    {
        return new DirectoryExistsResponse(Directory.Exists(Full(request.path)));
    }

    public RemoveDirectoryResponse RemoveDirectory(RemoveDirectoryRequest request)
    {
        var folder = Full(request.path);
        if (!Directory.Exists(folder)) return new RemoveDirectoryResponse(false);
        Directory.Delete(folder);
        return new RemoveDirectoryResponse(true);
    }

    public FTPDeleteFileResponse FTPDeleteFile(FTPDeleteFileRequest request)
    {
        var file = Full(request.path);
        if (!File.Exists(file)) return new FTPDeleteFileResponse(false);
        File.Delete(file);
        return new FTPDeleteFileResponse(true);
    }

    public FTPUploadFileBytesResponse FTPUploadFileBytes(FTPUploadFileBytesRequest request)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Full(request.path)));
        File.WriteAllBytes(Full(request.path), request.bytes ?? new byte[0]);
        return new FTPUploadFileBytesResponse(true);
    }

    public FTPUploadTextFileResponse FTPUploadTextFile(FTPUploadTextFileRequest request)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Full(request.path)));
        File.WriteAllText(Full(request.path), request.text ?? string.Empty);
        return new FTPUploadTextFileResponse(true);
    }

    public FTPDownLoadTextFileResponse FTPDownLoadTextFile(FTPDownLoadTextFileRequest request)
    {
        var file = Full(request.path);
        return new FTPDownLoadTextFileResponse(File.Exists(file) ? File.ReadAllText(file) : string.Empty);
    }

    public FTPDownLoadFileResponse FTPDownLoadFile(FTPDownLoadFileRequest request)
    {
        var file = Full(request.path);
        return new FTPDownLoadFileResponse(File.Exists(file) ? File.ReadAllBytes(file) : null);
    }

    public FTPFileSizeResponse FTPFileSize(FTPFileSizeRequest request)
    {
        var file = Full(request.path);
        return new FTPFileSizeResponse(File.Exists(file) ? new FileInfo(file).Length : -1);
    }

    public Task<FTPDirectoryResponse> FTPDirectoryAsync(FTPDirectoryRequest request) => Task.FromResult(FTPDirectory(request));
    public Task<CreateDirectoryResponse> CreateDirectoryAsync(CreateDirectoryRequest request) => Task.FromResult(CreateDirectory(request));
    public Task<DirectoryExistsResponse> DirectoryExistsAsync(DirectoryExistsRequest request) => Task.FromResult(DirectoryExists(request));
    public Task<RemoveDirectoryResponse> RemoveDirectoryAsync(RemoveDirectoryRequest request) => Task.FromResult(RemoveDirectory(request));
    public Task<FTPDeleteFileResponse> FTPDeleteFileAsync(FTPDeleteFileRequest request) => Task.FromResult(FTPDeleteFile(request));
    public Task<FTPUploadFileBytesResponse> FTPUploadFileBytesAsync(FTPUploadFileBytesRequest request) => Task.FromResult(FTPUploadFileBytes(request));
    public Task<FTPUploadTextFileResponse> FTPUploadTextFileAsync(FTPUploadTextFileRequest request) => Task.FromResult(FTPUploadTextFile(request));
    public Task<FTPDownLoadTextFileResponse> FTPDownLoadTextFileAsync(FTPDownLoadTextFileRequest request) => Task.FromResult(FTPDownLoadTextFile(request));
    public Task<FTPDownLoadFileResponse> FTPDownLoadFileAsync(FTPDownLoadFileRequest request) => Task.FromResult(FTPDownLoadFile(request));
    public Task<FTPFileSizeResponse> FTPFileSizeAsync(FTPFileSizeRequest request) => Task.FromResult(FTPFileSize(request));
}

/// <summary>
/// The phone: picks up each message file in a mobile's folder and answers with a reply file.
/// </summary>
class Phone : BackgroundService
{
    readonly string _root;

    public Phone(string root)
    {
        _root = root;
    }

    protected override async Task ExecuteAsync(CancellationToken stoppingToken)
    {
        while (!stoppingToken.IsCancellationRequested)
        {
            foreach (var file in Directory.GetDirectories(_root).SelectMany(d => Directory.GetFiles(d, "SendMessage*.sms")))
            {
                try
                {
                    Send(file);
                }
                catch (Exception e) when (e is IOException || e is JsonException)
                {
                    // Still being written, or read half written: taken on the next round.
                }
            }
            await Task.Delay(200, stoppingToken);
        }
    }

    void Send(string file)
    {
        var message = PhoneNumber.Create(File.ReadAllText(file));
        // Read while still empty: taken on the next round.
        if (message == null) return;
        var status = new SMSStatus { Message = $"Message sent to {message.Phonenumber}", MessageSent = true, MobileNumber = message.Phonenumber };
        // The reply is there before the message goes, so a sender that sees the message taken
        // finds the reply.
        File.WriteAllText(Path.Combine(Path.GetDirectoryName(file), $"ReplyNotification{DateTime.UtcNow:yyyyMMddHHmmssfff}.txt"), status.ToString());
        File.Delete(file);
    }
}
