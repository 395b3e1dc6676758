namespace DataVaultClient.Service {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RequestStatus", Namespace="http://schemas.datacontract.org/2004/07/DataVault.Model.Enums")]
    public enum RequestStatus : int {
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Success = 0,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        ThirdPartyException = 1,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        NotAuthorized = 2,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidExtension = 3,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        OutOfSpace = 4,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        Maintenance = 5,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UnhandledException = 6,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CreateFileInsertFailed = 7,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CompleteUploadFailed = 8,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        SetupVaultFailed = 9,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RemoveFileFailed = 10,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FileCorrupt = 11,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CreatePartInsertFailed = 12,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CompletePartUpdateFailed = 13,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FileExists = 14,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        UndeleteFailed = 15,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FileTooLarge = 16,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        CompleteDownloadFailed = 17,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VaultNotSetup = 18,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        VaultAlreadyExists = 19,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        StartMultipartFailed = 20,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FileDeleted = 21,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidParameter = 22,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FolderDeleted = 23,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FolderDoesNotExist = 24,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        LogMoveFileFailed = 25,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        MoveFolderFailed = 26,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        DeleteFolderFailed = 27,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RenameFileFailed = 28,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        RenameFolderFailed = 29,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        InvalidFolderMove = 30,
        
        [System.Runtime.Serialization.EnumMemberAttribute()]
        FolderNameCollision = 31,
    }
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="Service.IDataVaultService")]
    public interface IDataVaultService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataVaultService/StartMultipartUpload", ReplyAction="http://tempuri.org/IDataVaultService/StartMultipartUploadResponse")]
        DataVaultClient.Service.StartMultipartResponse StartMultipartUpload(DataVaultClient.Service.StartMultipartRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataVaultService/StartUpload", ReplyAction="http://tempuri.org/IDataVaultService/StartUploadResponse")]
        DataVaultClient.Service.StartUploadResponse StartUpload(DataVaultClient.Service.StartUploadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataVaultService/ListFiles", ReplyAction="http://tempuri.org/IDataVaultService/ListFilesResponse")]
        DataVaultClient.Service.ListFilesResponse ListFiles(DataVaultClient.Service.ListFilesRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataVaultService/DeleteFiles", ReplyAction="http://tempuri.org/IDataVaultService/DeleteFilesResponse")]
        DataVaultClient.Service.Response DeleteFiles(DataVaultClient.Service.DeleteFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataVaultService/StartDownloadFile", ReplyAction="http://tempuri.org/IDataVaultService/StartDownloadFileResponse")]
        DataVaultClient.Service.DownloadFileResponse StartDownloadFile(DataVaultClient.Service.DownloadFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataVaultService/GetAccountInfo", ReplyAction="http://tempuri.org/IDataVaultService/GetAccountInfoResponse")]
        DataVaultClient.Service.GetAccountInfoResponse GetAccountInfo(DataVaultClient.Service.Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataVaultService/CompleteMultipartUpload", ReplyAction="http://tempuri.org/IDataVaultService/CompleteMultipartUploadResponse")]
        DataVaultClient.Service.Response CompleteMultipartUpload(DataVaultClient.Service.CompleteMultipartRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataVaultService/CompleteUpload", ReplyAction="http://tempuri.org/IDataVaultService/CompleteUploadResponse")]
        DataVaultClient.Service.Response CompleteUpload(DataVaultClient.Service.CompletePresignedRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataVaultService/SetupVault", ReplyAction="http://tempuri.org/IDataVaultService/SetupVaultResponse")]
        DataVaultClient.Service.Response SetupVault(DataVaultClient.Service.SetupVaultRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataVaultService/AuthorizePart", ReplyAction="http://tempuri.org/IDataVaultService/AuthorizePartResponse")]
        DataVaultClient.Service.AuthorizePartResponse AuthorizePart(DataVaultClient.Service.AuthorizePartRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataVaultService/CompletePart", ReplyAction="http://tempuri.org/IDataVaultService/CompletePartResponse")]
        DataVaultClient.Service.Response CompletePart(DataVaultClient.Service.CompletePartRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataVaultService/CompleteDownload", ReplyAction="http://tempuri.org/IDataVaultService/CompleteDownloadResponse")]
        DataVaultClient.Service.Response CompleteDownload(DataVaultClient.Service.CompleteDownloadRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataVaultService/IsVaultSetup", ReplyAction="http://tempuri.org/IDataVaultService/IsVaultSetupResponse")]
        DataVaultClient.Service.IsVaultSetupResponse IsVaultSetup(DataVaultClient.Service.Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataVaultService/FileExists", ReplyAction="http://tempuri.org/IDataVaultService/FileExistsResponse")]
        DataVaultClient.Service.FileExistsResponse FileExists(DataVaultClient.Service.FileExistsRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataVaultService/CreateFolder", ReplyAction="http://tempuri.org/IDataVaultService/CreateFolderResponse")]
        DataVaultClient.Service.Response CreateFolder(DataVaultClient.Service.CreateFolderRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataVaultService/MoveFiles", ReplyAction="http://tempuri.org/IDataVaultService/MoveFilesResponse")]
        DataVaultClient.Service.Response MoveFiles(DataVaultClient.Service.MoveFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataVaultService/MoveFolders", ReplyAction="http://tempuri.org/IDataVaultService/MoveFoldersResponse")]
        DataVaultClient.Service.Response MoveFolders(DataVaultClient.Service.MoveFolderRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataVaultService/RenameFolder", ReplyAction="http://tempuri.org/IDataVaultService/RenameFolderResponse")]
        DataVaultClient.Service.Response RenameFolder(DataVaultClient.Service.RenameFolderRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataVaultService/RenameFile", ReplyAction="http://tempuri.org/IDataVaultService/RenameFileResponse")]
        DataVaultClient.Service.Response RenameFile(DataVaultClient.Service.RenameFileRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataVaultService/DeleteFolders", ReplyAction="http://tempuri.org/IDataVaultService/DeleteFoldersResponse")]
        DataVaultClient.Service.Response DeleteFolders(DataVaultClient.Service.DeleteFolderRequest request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataVaultService/GetFolderStructure", ReplyAction="http://tempuri.org/IDataVaultService/GetFolderStructureResponse")]
        DataVaultClient.Service.GetFolderStructureResponse GetFolderStructure(DataVaultClient.Service.Request request);
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IDataVaultService/GetFolderProperties", ReplyAction="http://tempuri.org/IDataVaultService/GetFolderPropertiesResponse")]
        DataVaultClient.Service.GetFolderPropertiesResponse GetFolderProperties(DataVaultClient.Service.GetFolderPropertiesRequest request);
    }
}
