using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.CadastrosProjection.NsCMNsBS;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Services.CadastrosSer.NsCMNsBS;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    /// <summary>
    /// Application service for NCM and NBS codes, scoping searches and tax burden updates to the
    /// state of the user's company.
    /// </summary>
    public class NCMNBSAppService :
        INCMNBSAppService,
        IPesquisaAtivosEmpresaAppService,
        IAtualizarEmpresaAppService<NCMNBSDto>
    {
        private readonly IPessoaRepositoryRead _pessoaRepository;
        private readonly INCMNBSService _ncmnbsService;

        public NCMNBSAppService(IPessoaRepositoryRead pessoaRepository,
            IDomainService<NCMNBSService> ncmNbsService)
        {
            AssertionConcern.AssertArgumentNotNull(pessoaRepository, "pessoaRepository");
            AssertionConcern.AssertArgumentNotNull(ncmNbsService, "ncmNbsService");

            _pessoaRepository = pessoaRepository;
            // The concrete domain service is taken from the wrapper once, at construction, and
            // reused for every call.
            _ncmnbsService = ncmNbsService.Instancia;
        }

        /// <summary>
        /// Atualiza NCMNBS
        /// </summary>
        /// <param name="dto">DTO NCMNBS que será atualizado</param>
        /// <returns>NCMNBS que foi atualizado</returns>
        public async Task<NCMNBSDto> Atualizar(NCMNBSDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, "dto");

            await Task.Factory.StartNew(() =>
            {
                // The state code is resolved inside the background task, so a failed company
                // lookup surfaces as an exception from the awaited task rather than before it
                // starts.
                _ncmnbsService.AtualizarArquivoIBPTCodigoZero(NCMNBSProjection.Morfar(dto),
                    ObterCodigoIbgeUfEmpresa(usuarioIdentity));
            });

            // The input DTO is returned unchanged; nothing read back from the domain service is
            // reflected in it.
            return dto;
        }

        /// <summary>
        ///  Responsável por obter a página de NCMs referente a empresa do usuário logado, a informação(filtro) e o código chave de pesquisa.
        /// </summary>
        /// <param name="usuarioIdentity">Usuário logado no sistema</param>
        /// <param name="informacao">Informação usada para filtro (faz a comparação com a descrição)</param>
        /// <param name="pagina">Número da página </param>
        /// <param name="tamanho">Tamanho da página</param>
        public async Task<PaginaEntityDto> PesquisarNcmAtivos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina,
            short tamanho)
        {
            var pesquisaNcm = await Task.Factory.StartNew(
                () =>
                    _ncmnbsService.PesquisarNCM(informacao, ObterCodigoIbgeUfEmpresa(usuarioIdentity), pagina, tamanho));

            // Paging metadata comes from the domain result and the items are projected separately;
            // Lista is dereferenced, so a null list from the service would throw here.
            return PaginaProjection.ProjectedAsDto(pesquisaNcm, NCMNBSProjection.ProjectedAsCollectionDto(pesquisaNcm.Lista));
        }

        /// <summary>
        /// Responsável por obter a página de NBSs referente a empresa do usuário logado, a informação(filtro) e o código chave de pesquisa.
        /// </summary>
        /// <param name="usuarioIdentity">Usuário logado no sistema</param>
        /// <param name="informacao">Informação usada para filtro (faz a comparação com a descrição)</param>
        /// <param name="pagina">Número da página </param>
        /// <param name="tamanho">Tamanho da página</param>
        public async Task<PaginaEntityDto> PesquisarNbsAtivos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina,
            short tamanho)
        {
            var pesquisaNbs = await Task.Factory.StartNew(
                () =>
                    _ncmnbsService.PesquisarNBS(informacao, ObterCodigoIbgeUfEmpresa(usuarioIdentity), pagina, tamanho));

            return PaginaProjection.ProjectedAsDto(pesquisaNbs, NCMNBSProjection.ProjectedAsCollectionDto(pesquisaNbs.Lista));
        }

        /// <summary>
        ///  Responsável por obter a página de NCMNBSs referente a empresa do usuário logado, a informação(filtro) e o código chave de pesquisa.
        /// </summary>
        /// <param name="usuarioIdentity">Usuário logado no sistema</param>
        /// <param name="informacao">Informação usada para filtro (faz a comparação com a descrição)</param>
        /// <param name="pagina">Número da página </param>
        /// <param name="tamanho">Tamanho da página</param>
        /// <returns> Página de NCMs referente a empresa do usuário logado, a informação(filtro) e o código chave de pesquisa.</returns>
        public async Task<PaginaEntityDto> PesquisarAtivos(IUsuarioIdentity usuarioIdentity, string informacao,
            short pagina = 1, short tamanho = 30)
        {
            var pesquisaNcmNbs = await Task.Factory.StartNew(
                () =>
                    _ncmnbsService.PesquisarNCMNBS(informacao, ObterCodigoIbgeUfEmpresa(usuarioIdentity), pagina, tamanho)
                );

            return PaginaProjection.ProjectedAsDto(pesquisaNcmNbs,
                NCMNBSProjection.ProjectedAsCollectionDto(pesquisaNcmNbs.Lista));
        }

        /// <summary>
        /// Responsávle por obter o codigo IBGE da UF da empresa
        /// </summary>
        /// <param name="usuarioIdentity">Usuário da empresa selecionada</param>
        /// <returns>Código IBGE da UF</returns>
        private int ObterCodigoIbgeUfEmpresa(IUsuarioIdentity usuarioIdentity)
        {
            // Every link in this chain must be populated: a company without a main national
            // address, municipality or state throws a NullReferenceException, and an IdEmpresa
            // that is not a valid 24-digit hex ObjectId makes Parse throw a FormatException.
            return _pessoaRepository.GetById(ObjectId.Parse(usuarioIdentity.IdEmpresa)).Carteira.
                EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge;
        }

        /// <summary>
        /// Unlike the search methods, the state code is supplied by the caller instead of being
        /// derived from the logged-in company.
        /// </summary>
        public NCMNBSDto ObterPorCodigo(string codigo, int codigoIbge)
        {
            return NCMNBSProjection.ProjectedAsDto(_ncmnbsService.ObterPorCodigo(codigo, codigoIbge));
        }

    }
}
