/*
 * Declares the WCF contract for InformacaoExtraDto. It combines the members inherited from
 * ICrudService, IHybridService and the other listed interfaces with two operations of its own,
 * each declaring an ApplicationServiceError fault.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.InformacoesExtras;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [ServiceContract]
    [Protected]
    // ReSharper disable once InconsistentNaming
    public interface IInformacaoExtraModuleService : ICrudService<InformacaoExtraDto>, IHybridService<InformacaoExtraDto>,
        IPesquisarAtivos, IAtualizar<InformacaoExtraDto>, IPesquisarInativos, IAdicionar<InformacaoExtraDto>
    {
        /// <summary>
        /// Synchronous batch lookup: the whole sequence of ids goes in one call, instead of one
        /// round trip per id.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ApplicationServiceError))]
        IEnumerable<InformacaoExtraDto> ObterInformacoesExtrasPorId(IEnumerable<string> ids);

        [OperationContract]
        [FaultContract(typeof (ApplicationServiceError))]
        Task<InformacaoExtraDto> DuplicarInformacaoExtra(string idMovimentacao);
    }
}
