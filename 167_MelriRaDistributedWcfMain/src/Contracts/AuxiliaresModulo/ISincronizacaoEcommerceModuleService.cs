namespace MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo
{
    using System.Collections.Generic;
    using System.ServiceModel;
    using System.Threading.Tasks;
    using Application.Main.Dto.Auxiliares.SincronizacoesEcommerce;
    using Application.Main.Dto.Exceptions;
    using Core.Attributes;

    /// <summary>
    /// Product synchronization contract for the online store. Besides the two custom operations
    /// below, it inherits CRUD, search for active and inactive records, add, update and
    /// reference-based add and update from the shared generic service interfaces, all typed on
    /// SincronizacaoEcommerceDto, so any change to those base interfaces reshapes this contract as
    /// well. Executar receives a reference string rather than the full DTO, so the synchronization
    /// configuration must already be saved before it is run. ObterPrecos returns a dictionary keyed
    /// by the given product references, for the price table passed separately; over WCF an
    /// IDictionary is carried as a list of key and value pairs.
    /// </summary>
    [ServiceContract]
    [Protected]
    public interface ISincronizacaoEcommerceModuleService : ICrudService<SincronizacaoEcommerceDto>, IHybridService<SincronizacaoEcommerceDto>, IPesquisarAtivos, IAtualizar<SincronizacaoEcommerceDto>,
        IPesquisarInativos, IAdicionar<SincronizacaoEcommerceDto>, IReferenciaAdicionarService<SincronizacaoEcommerceDto>, IReferenciaAtualizarService<SincronizacaoEcommerceDto>
    {
        /// <summary>
        /// Executar sincronização de produtos
        /// </summary>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task Executar(string sincronizacaoEcommerceReferencia);

        /// <summary>
        /// Obter imagens
        /// </summary>
        /// <param name="produtoEmpresaReferencia">Referência do produto empresa</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ImagemEcommerceDto>> ObterImagens(string produtoEmpresaReferencia);

        /// <summary>
        /// Obter imagens grade
        /// </summary>
        /// <param name="produtoEmpresaReferencia">Referência do produto empresa</param>
        /// <param name="gradeColunaReferencia">Referência da grade coluna</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IEnumerable<ImagemEcommerceDto>> ObterImagensGrade(string produtoEmpresaReferencia, string gradeColunaReferencia);

        /// <summary>
        /// Obter preços
        /// </summary>
        /// <param name="produtosEmpresaReferencia">Referências dos produtos</param>
        /// <param name="tabelaPrecoReferencia">Referência da tabela preço</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<IDictionary<string, decimal>> ObterPrecos(IEnumerable<string> produtosEmpresaReferencia, string tabelaPrecoReferencia);

        /// <summary>
        /// Pesquisar produtos para a sincronização ecommerce
        /// </summary>
        /// <param name="filtro">Filtro para pesquisar os produtos</param>
        [OperationContract]
        [FaultContract(typeof(ApplicationServiceError))]
        Task<ResultadoPesquisaDto> PesquisarProdutosSincronizacaoEcommerce(FiltroSincronizacaoEcommerceDto filtro);
    }
}
