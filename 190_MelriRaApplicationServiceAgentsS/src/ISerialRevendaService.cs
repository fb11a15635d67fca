namespace MelriRa.Application.ServiceAgents.ServiceReferenceHabilitacao {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReferenceHabilitacao.ISerialRevendaService")]
    public interface ISerialRevendaService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/ISerialRevendaService/ObterSerialRevendaCompletoPorNumeroSerial", ReplyAction="http://tempuri.org/ISerialRevendaService/ObterSerialRevendaCompletoPorNumeroSerialResponse")]
        MelriRa.Application.Dtos.Common.SerialRevendaCompletoDto ObterSerialRevendaCompletoPorNumeroSerial(string numeroSerial);
    }
}
