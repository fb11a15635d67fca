/*
 * Declares the WCF contract for InformacaoNutricionalDto. It combines the members inherited from
 * ICrudService, IHybridService and the other listed interfaces with two operations of its own,
 * each declaring an ApplicationServiceError fault.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.InformacoesNutricionais;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [ServiceContract]
    [Protected]
    // ReSharper disable once InconsistentNaming
    public interface IInformacaoNutricionalModuleService : ICrudService<InformacaoNutricionalDto>, IHybridService<InformacaoNutricionalDto>,
        IPesquisarAtivos, IAtualizar<InformacaoNutricionalDto>, IPesquisarInativos, IAdicionar<InformacaoNutricionalDto>
    {
        /// <summary>
        /// Looks up many ids in one synchronous call, whereas DuplicarInformacaoNutricional below
        /// is Task-based and takes a single id named idMovimentacao.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof (ApplicationServiceError))]
        IEnumerable<InformacaoNutricionalDto> ObterInformacoesNutricionaisPorId(IEnumerable<string> ids);

        [OperationContract]
        [FaultContract(typeof (ApplicationServiceError))]
        Task<InformacaoNutricionalDto> DuplicarInformacaoNutricional(string idMovimentacao);
    }
}
