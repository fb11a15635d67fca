namespace MelriRa.Application.ServiceAgents.ServiceReferenceHabilitacao {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(ConfigurationName="ServiceReferenceHabilitacao.IValidacaoPafService")]
    public interface IValidacaoPafService {
        
        [System.ServiceModel.OperationContractAttribute(Action="http://tempuri.org/IValidacaoPafService/ObterValidacaoPafCompletaPorIdUf", ReplyAction="http://tempuri.org/IValidacaoPafService/ObterValidacaoPafCompletaPorIdUfResponse")]
        MelriRa.Application.Dtos.Common.ValidacaoPafCompletaDto ObterValidacaoPafCompletaPorIdUf(int idUf);
    }
}
