/*
 * Manages fuel tanks for the user's company: creating and updating tanks, listing a pump's seals,
 * saving and reading volume adjustments, and paged searches of active or inactive tanks. Adicionar
 * and Atualizar first resolve the company's products referenced by the tank's nozzles, then
 * rebuild the Tanque entity from the DTO with TanqueProjection.Morfar before writing it. Volume
 * adjustments are a separate aggregate with their own generic repositories, built with fluent
 * builders and read back by date. Search goes through the tank read repository and is wrapped into
 * a page DTO.
 */
namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    using MelriRa.Application.Core.Contracts.CadastrosModulo;
    using MelriRa.Application.Core.Projections;
    using MelriRa.Application.Core.Projections.CadastrosProjection.PostosCombustiveis;
    using MelriRa.Application.Main.Dto;
    using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
    using MelriRa.Application.Main.Resources;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
    using MelriRa.Infrastructure.Crosscutting;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Validation;
    using MelriRa.Infrastructure.Data.Core.Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;

    public class TanqueAppService : ITanqueAppService
    {
        // Repositórios do módulo de cadastros que vão ser ultilizados na gestão das entidades.       
        private readonly ITanqueRepositoryRead _repositoryRead;
        private readonly ITanqueRepositoryWrite _repositoryWrite;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        /// <summary>
        /// Generic repositories for the AjusteVolume aggregate, used only by SalvarAjustesVolume
        /// and ObterUltimoAjusteVolume.
        /// </summary>
        private readonly IRepositoryBaseWrite<AjusteVolume> _ajusteVolumeRepositoryWrite;
        private readonly IRepositoryRead<AjusteVolume> _ajusteVolumeRepositoryRead;

        /// <summary>
        /// Dependencies are stored as given, with no null checks.
        /// </summary>
        public TanqueAppService(ITanqueRepositoryRead repositoryRead,
                                ITanqueRepositoryWrite repositoryWrite,
                                IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
                                IRepositoryBaseWrite<AjusteVolume> ajusteVolumeRepositoryWrite,
                                IRepositoryRead<AjusteVolume> ajusteVolumeRepositoryRead)
        {
            _repositoryRead = repositoryRead;
            _repositoryWrite = repositoryWrite;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _ajusteVolumeRepositoryWrite = ajusteVolumeRepositoryWrite;
            _ajusteVolumeRepositoryRead = ajusteVolumeRepositoryRead;
        }

        public async Task<TanqueDto> Adicionar(TanqueDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(TanqueDto).Name);
            // Only new (transient) DTOs are accepted here; existing tanks must go through
            // Atualizar.
            AssertionConcern.AssertArgumentTrue(dto.IsTransient(), String.Format(Messages.exception_Invalido, typeof(TanqueDto).Name));

            // Products are resolved before the entity is built because Morfar needs them to link
            // each nozzle to its company product.
            IEnumerable<ProdutoServicoEmpresa> produtosEmpresa = ObterProdutosEmpresa(dto, usuarioIdentity);

            var tanque = TanqueProjection.Morfar(dto, usuarioIdentity.IdEmpresa, produtosEmpresa);
            _repositoryWrite.Add(tanque);

            return await Task.Factory.StartNew(() => TanqueProjection.ProjectedAsDto(tanque));
        }

        public async Task<TanqueDto> Atualizar(TanqueDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(TanqueDto).Name);
            // The opposite check to Adicionar: the DTO must already have an identity, so updates
            // never create tanks.
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(), String.Format(Messages.exception_Invalido, typeof(TanqueDto).Name));

            IEnumerable<ProdutoServicoEmpresa> produtosEmpresa = ObterProdutosEmpresa(dto, usuarioIdentity);

            // The whole entity is rebuilt from the DTO, so any field left empty in the DTO is
            // written as empty.
            Tanque tanque = TanqueProjection.Morfar(dto, usuarioIdentity.IdEmpresa, produtosEmpresa);
            _repositoryWrite.Update(tanque, usuarioIdentity);

            return await Task.Factory.StartNew(() => TanqueProjection.ProjectedAsDto(tanque));
        }

        public IEnumerable<LacreBombaDto> ObterLacresBomba(int numeroBomba, string idEmpresa)
        {
            // The specification narrows to this company's tanks that contain a pump with the given
            // number.
            Tanque tanqueComBomba = _repositoryRead.FindOne(TanqueSpecifications.PorNumeroBomba(Domain.Core.EntityBaseEmpresaSpecification<Tanque>.PorEmpresa(idEmpresa),
                                                                                                 numeroBomba));
            // The pump is then picked by number from that tank's own list, since the tank may hold
            // several pumps.
            Bomba bomba = tanqueComBomba.Bombas.FirstOrDefault(x => x.Numero == numeroBomba);

            return LacreBombaProjection.ProjectedAsCollectionDto(bomba.Lacres);
        }

        public void SalvarAjustesVolume(IEnumerable<AjusteVolumeDto> ajustesVolumes, string idEmpresa, string nomeUsuario)
        {
            // Select is deferred: each tank builder runs when the sequence is enumerated, not at
            // this line.
            var ajustesTanques = ajustesVolumes.Select(x => FluentFactory<AjusteVolumeTanqueBuilder>.Init()
                                                                                                    .SetarTanqueReferencia(x.TanqueReferencia)
                                                                                                    .SetarVolume(x.Quantidade)
                                                                                                    .Criar());
            var ajusteVolume = FluentFactory<AjusteVolumeBuilder>.Init()
                                                                 .SetarData(DateTime.Now)
                                                                 .SetarEmpresaReferencia(idEmpresa)
                                                                 .SetarNomeUsuario(nomeUsuario)
                                                                 .SetarTanques(ajustesTanques)
                                                                 .Criar();

            _ajusteVolumeRepositoryWrite.Add(ajusteVolume);
        }

        public IEnumerable<AjusteVolumeTanqueDto> ObterUltimoAjusteVolume(string idEmpresa)
        {
            var spec = Domain.Core.EntityBaseEmpresaSpecification<AjusteVolume>.PorEmpresa(idEmpresa);
            var listaAjustes = _ajusteVolumeRepositoryRead.Find(spec);
            // Sorting ascending by Data and taking the last gives the newest adjustment; e.g.
            // dates 1st, 5th and 3rd yield the 5th. With no adjustments for the company the result
            // is null, and that null is passed to the projection.
            var ultimoAjuste = listaAjustes.OrderBy(x => x.Data).LastOrDefault();

            return TanqueProjection.ProjectedAsCollectionDto(ultimoAjuste);
        }

        #region [ Pesquisa ]

        public async Task<PaginaEntityDto> PesquisarAtivos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30)
        {
            // Active and inactive searches differ only in the company-scoped specification; pages
            // default to 1 with 30 items.
            return await this.Pesquisar(Domain.Core.EntityEmpresaSpecification<Tanque>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa), usuarioIdentity, informacao, pagina, tamanho);
        }

        public async Task<PaginaEntityDto> PesquisarInativos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30)
        {
            return await this.Pesquisar(Domain.Core.EntityEmpresaSpecification<Tanque>.InativoPorEmpresa(usuarioIdentity.IdEmpresa), usuarioIdentity, informacao, pagina, tamanho);
        }

        private async Task<PaginaEntityDto> Pesquisar(ISpecification<Tanque> specification, IUsuarioIdentity usuarioIdentity, string informacao, short pagina, short tamanho)
        {
            var paginaTanques = await this._repositoryRead.Find(specification, informacao, usuarioIdentity, pagina, tamanho, SortType.Default);

            // The page keeps the repository's paging data while its list is projected to tank
            // DTOs.
            return PaginaProjection.ProjectedAsDto(paginaTanques, TanqueProjection.ProjectedAsCollectionDto(paginaTanques.Lista));
        }

        #endregion [ Pesquisa ]

        #region [ Métodos privados ]
        /// <summary>
        /// Obtém a lista de todos os produtos do tanque que tiverem vinculo com empresas.
        /// </summary>
        private IEnumerable<ProdutoServicoEmpresa> ObterProdutosEmpresa(TanqueDto tanque, IUsuarioIdentity usuarioIdentity)
        {
            // Every nozzle of every pump contributes one id, so two pumps with two and one nozzles
            // give three ids; a malformed id makes ObjectId.Parse throw.
            var idsBombas = tanque.Bombas.SelectMany(b => b.Bicos.Select(x => MongoDB.Bson.ObjectId.Parse(x.ProdutoServicoEmpresa.Id)));
            return _produtoServicoEmpresaRepositoryRead.GetIn(x => x.Id, idsBombas, usuarioIdentity);
        }

        #endregion [ Métodos privados ]
    }
}
