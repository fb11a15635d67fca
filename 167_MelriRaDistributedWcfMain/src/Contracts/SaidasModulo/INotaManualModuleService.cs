/*
 * Declares a WCF service contract over ICrudMovimentacaoService<MovimentacaoDto>. It adds one call
 * that returns the next number as a long and one check that reports whether a given int number
 * exists, and both declare ApplicationServiceError as their typed fault.
 */
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.ServiceModel;

namespace MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo
{
    [ServiceContract]
    [NoProtected]
    public interface INotaManualModuleService : ICrudMovimentacaoService<MovimentacaoDto>
    {
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        long ProximoNumeroNotaManual();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        bool Existe(int numero);
    }
}
