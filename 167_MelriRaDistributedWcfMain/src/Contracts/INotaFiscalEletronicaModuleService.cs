/*
 * Declares operations on electronic invoices: an asynchronous status query that takes a base
 * movement and returns the full movement, and an XML rebuild.
 */
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts
{
    /// <summary>
    /// Marked NoProtected, unlike most contracts here, which carry Protected.
    /// </summary>
    [ServiceContract]
    [NoProtected]
    public interface INotaFiscalEletronicaModuleService
    {
        #region Métodos Custumizados
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<MovimentacaoDto> ConsultarSituacao(MovimentacaoBaseDto dto);

        /// <summary>
        /// Declared void and synchronous; it is not one-way, so faults still reach the caller.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void RecriarXml(MovimentacaoBaseDto dto);

        #endregion
    }
}
