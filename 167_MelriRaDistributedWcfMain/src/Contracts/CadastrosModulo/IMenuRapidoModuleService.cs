/*
 * Declares the WCF contract for MenuRapidoDto records, combining ICrudService with the
 * reference-based add and update interfaces, so an implementing class must provide all three plus
 * the operations here. Its own operations save and read an ordered ItemOrdemMenuRapidoDto list,
 * start three asynchronous operations named after iFood, build report lists keyed by an item
 * reference, list menus by a group reference, and link a group from three reference strings.
 */
using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [ServiceContract]
    [ProtectedAttribute]
    public interface IMenuRapidoModuleService :
        ICrudService<MenuRapidoDto>,
        IReferenciaAtualizarService<MenuRapidoDto>, IReferenciaAdicionarService<MenuRapidoDto>
    {
        /// <summary>
        /// The whole ordered list goes in one call and nothing is returned, so a client learns of
        /// failure only through the declared fault.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void SalvarOrdemMenu(IEnumerable<ItemOrdemMenuRapidoDto> itens);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<ItemOrdemMenuRapidoDto> ObterOrdemMenu();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task EnviarMenuIfoodAsync(string cardapioReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task AtualizarPrecosMenuIfoodAsync();

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task ExcluirProdutosIfoodAsync();

        [OperationContract()]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<MenuRapidoRelatorioDto>> ObterMenusRelatorio(string itemReferencia);

        [OperationContract()]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<GrupoMenuRapidoRelatorioDto>> ObterGruposMenuRelatorio(string itemReferencia);

        [OperationContract()]
        [FaultContract(typeof(ApplicationServiceError))]
        IEnumerable<MenuRapidoDto> ObterMenuRapidoPorGrupoMenuReferencia(string grupoMenuReferencia);

        /// <summary>
        /// All three arguments are plain strings, so swapping them still compiles and serializes;
        /// callers must keep the declared order.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        void AtualizarGrupoComplemento(string menuRapidoReferencia, string itemMenuRapido, string grupoMenuRapidoReferencia);
    }
}
