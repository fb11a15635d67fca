/*
 * Extends the generic movement contract with a batch EfetivarAsync that takes base DTOs and
 * returns full MovimentacaoDto results.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts
{
    [ServiceContract]
    [Protected]
    public interface ICrudMovimentacaoDocumentoFiscalEletronicoService<TDto> : ICrudMovimentacaoService<TDto>
    {
        #region Métodos WCF

        /// <summary>
        /// WCF needs unique operation names within a contract, so "EfetivarMultiplas" keeps this
        /// overload apart from the inherited single-id EfetivarAsync.
        /// </summary>
        [OperationContract(Name = "EfetivarMultiplas")]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MovimentacaoDto>> EfetivarAsync(IEnumerable<MovimentacaoBaseDto> dto);

        #endregion
    }
}
