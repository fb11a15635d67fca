/*
 * Declares a WCF service contract that combines
 * ICrudMovimentacaoDocumentoFiscalEletronicoService<MovimentacaoDto> with
 * INotaFiscalEletronicaModuleService and adds two request-reply operations. Each of the two
 * returns a MovimentacaoDto and declares ApplicationServiceError as its typed fault.
 */
using System.ServiceModel;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo
{
    [ServiceContract]
    [NoProtected]
    public interface INotaFiscalEletronicaSaidaModuleService : ICrudMovimentacaoDocumentoFiscalEletronicoService<MovimentacaoDto>,
        INotaFiscalEletronicaModuleService
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        MovimentacaoDto EfetivarNfe(MovimentacaoDto dto);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        MovimentacaoDto ZerarNumeracao(string movimentacaoReferencia);
    }
}
