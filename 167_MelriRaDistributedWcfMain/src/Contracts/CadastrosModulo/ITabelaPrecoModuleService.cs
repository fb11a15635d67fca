/*
 * Declares the WCF contract for price tables. CRUD, hybrid, add, update and active/inactive
 * searches come from the shared base contracts. This interface adds operations on the items
 * selected into a table, addressed through a TabelaPrecoDto, a FiltroTabelaPrecoDto or the table's
 * string reference.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Application.Main.Dto.Exceptions;
using MelriRa.Distributed.Wcf.Core.Attributes;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading.Tasks;

namespace MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo
{
    [ServiceContract]
    [Protected]
    public interface ITabelaPrecoModuleService : ICrudService<TabelaPrecoDto>, IHybridService<TabelaPrecoDto>, IPesquisarAtivos, IAtualizar<TabelaPrecoDto>, IPesquisarInativos, IAdicionar<TabelaPrecoDto>
    {
        /// <summary>
        /// The defaults pagina = 1 and tamanho = 30 are C# optional values and are not carried in
        /// service metadata. Clients using generated proxies must send both values. The result is a
        /// PaginaEntityDto page, not a plain list.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<PaginaEntityDto> PesquisarItensTabelaPreco(TabelaPrecoDto tabelaPrecoDto, string informacao, short pagina = 1, short tamanho = 30);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemTabelaPrecoPesquisaDto>> PesquisarItensSelecionadosTabelaPreco(FiltroTabelaPrecoDto filtroTabelaPrecoDto);
        
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemTabelaPrecoPesquisaDto>> ObterItensSelecionadosTabelaPreco(string tabelaPrecoReferencia);
        
        /// <summary>
        /// Shares its exact signature with ObterItensSelecionadosTabelaPreco, so swapping the two
        /// calls compiles silently.
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ItemTabelaPrecoPesquisaDto>> RecalcularItensSelecionadosTabelaPreco(string tabelaPrecoReferencia);

        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<TabelaPrecoDto> ObterAtivaPorReferencia(string referencia);

    }
}
