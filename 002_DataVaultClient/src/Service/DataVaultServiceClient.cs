namespace DataVaultClient.Service {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class DataVaultServiceClient : System.ServiceModel.ClientBase<DataVaultClient.Service.IDataVaultService>, DataVaultClient.Service.IDataVaultService {
        
        public DataVaultServiceClient() {
        }
        
        public DataVaultServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public DataVaultServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DataVaultServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public DataVaultServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public DataVaultClient.Service.StartMultipartResponse StartMultipartUpload(DataVaultClient.Service.StartMultipartRequest request) {
            return base.Channel.StartMultipartUpload(request);
        }
        
        public DataVaultClient.Service.StartUploadResponse StartUpload(DataVaultClient.Service.StartUploadRequest request) {
            return base.Channel.StartUpload(request);
        }
        
        public DataVaultClient.Service.ListFilesResponse ListFiles(DataVaultClient.Service.ListFilesRequest request) {
            return base.Channel.ListFiles(request);
        }
        
        public DataVaultClient.Service.Response DeleteFiles(DataVaultClient.Service.DeleteFileRequest request) {
            return base.Channel.DeleteFiles(request);
        }
        
        public DataVaultClient.Service.DownloadFileResponse StartDownloadFile(DataVaultClient.Service.DownloadFileRequest request) {
            return base.Channel.StartDownloadFile(request);
        }
        
        public DataVaultClient.Service.GetAccountInfoResponse GetAccountInfo(DataVaultClient.Service.Request request) {
            return base.Channel.GetAccountInfo(request);
        }
        
        public DataVaultClient.Service.Response CompleteMultipartUpload(DataVaultClient.Service.CompleteMultipartRequest request) {
            return base.Channel.CompleteMultipartUpload(request);
        }
        
        public DataVaultClient.Service.Response CompleteUpload(DataVaultClient.Service.CompletePresignedRequest request) {
            return base.Channel.CompleteUpload(request);
        }
        
        public DataVaultClient.Service.Response SetupVault(DataVaultClient.Service.SetupVaultRequest request) {
            return base.Channel.SetupVault(request);
        }
        
        public DataVaultClient.Service.AuthorizePartResponse AuthorizePart(DataVaultClient.Service.AuthorizePartRequest request) {
            return base.Channel.AuthorizePart(request);
        }
        
        public DataVaultClient.Service.Response CompletePart(DataVaultClient.Service.CompletePartRequest request) {
            return base.Channel.CompletePart(request);
        }
        
        public DataVaultClient.Service.Response CompleteDownload(DataVaultClient.Service.CompleteDownloadRequest request) {
            return base.Channel.CompleteDownload(request);
        }
        
        public DataVaultClient.Service.IsVaultSetupResponse IsVaultSetup(DataVaultClient.Service.Request request) {
            return base.Channel.IsVaultSetup(request);
        }
        
        public DataVaultClient.Service.FileExistsResponse FileExists(DataVaultClient.Service.FileExistsRequest request) {
            return base.Channel.FileExists(request);
        }
        
        public DataVaultClient.Service.Response CreateFolder(DataVaultClient.Service.CreateFolderRequest request) {
            return base.Channel.CreateFolder(request);
        }
        
        public DataVaultClient.Service.Response MoveFiles(DataVaultClient.Service.MoveFileRequest request) {
            return base.Channel.MoveFiles(request);
        }
        
        public DataVaultClient.Service.Response MoveFolders(DataVaultClient.Service.MoveFolderRequest request) {
            return base.Channel.MoveFolders(request);
        }
        
        public DataVaultClient.Service.Response RenameFolder(DataVaultClient.Service.RenameFolderRequest request) {
            return base.Channel.RenameFolder(request);
        }
        
        public DataVaultClient.Service.Response RenameFile(DataVaultClient.Service.RenameFileRequest request) {
            return base.Channel.RenameFile(request);
        }
        
        public DataVaultClient.Service.Response DeleteFolders(DataVaultClient.Service.DeleteFolderRequest request) {
            return base.Channel.DeleteFolders(request);
        }
        
        public DataVaultClient.Service.GetFolderStructureResponse GetFolderStructure(DataVaultClient.Service.Request request) {
            return base.Channel.GetFolderStructure(request);
        }
        
        public DataVaultClient.Service.GetFolderPropertiesResponse GetFolderProperties(DataVaultClient.Service.GetFolderPropertiesRequest request) {
            return base.Channel.GetFolderProperties(request);
        }
    }
}
