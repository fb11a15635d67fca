/*
 * Exposes parameterless WCF queries for general server data, digital certificate data, and the
 * habilitacao file, both as parsed data and as a raw string. Unlike the contracts under
 * SaidasModulo, this contract carries no Protected attribute.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Habilitacao;
using System.ServiceModel;

namespace MelriRa.Distributed.Wcf.Main.Contracts.ServidoresModulo
{
    [ServiceContract]
    public interface IInformacaoModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        InformacaoServidorDto ObterInformacoes();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        DadosCertificadoDigitalDto ObterDadosCertificadoDigital();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        DadosArquivoHabilitacao ObterDadosArquivoHabilitacao();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        string ObterArquivoHabilitacao();
    }
}
