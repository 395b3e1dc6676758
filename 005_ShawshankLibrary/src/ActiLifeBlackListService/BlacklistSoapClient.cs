namespace ShawshankLibrary.ActiLifeBlackListService {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class BlacklistSoapClient : System.ServiceModel.ClientBase<ShawshankLibrary.ActiLifeBlackListService.BlacklistSoap>, ShawshankLibrary.ActiLifeBlackListService.BlacklistSoap {
        
        public BlacklistSoapClient() {
        }
        
        public BlacklistSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public BlacklistSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public BlacklistSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public BlacklistSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public BlacklistDevice[] Blocked() {
            return base.Channel.Blocked();
        }
        
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public BlacklistDevice[] OnlyActive() {
            return base.Channel.OnlyActive();
        }
        
        [System.Diagnostics.DebuggerStepThroughAttribute()]
        public string LastUpdated() {
            return base.Channel.LastUpdated();
        }
    }
}
