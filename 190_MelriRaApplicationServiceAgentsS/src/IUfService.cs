namespace MelriRa.Application.ServiceAgents.ServiceReferenceHabilitacao {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReferenceHabilitacao.IUfService")]
    public interface IUfService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IUfService/ObterTodasAsUfs", ReplyAction="http://tempuri.org/IUfService/ObterTodasAsUfsResponse")]
        MelriRa.Application.Dtos.Common.UfCompletoDto[] ObterTodasAsUfs();
    }
}
