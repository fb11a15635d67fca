/*
 * Application service that creates, updates, searches and lists Bico records for the caller's
 * company. Writes load the referenced ProdutoServicoEmpresa first, then BicoProjection maps the
 * DTO to a Bico and the write repository stores it. Paged searches go through the Bico read
 * repository, and each result page is projected back to DTOs. The listing and price methods
 * instead read the company's active tanks and flatten their pumps into Bico items. The company id
 * comes from the user identity, or from an explicit idEmpresa argument.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.CadastrosProjection.CupomFiscalProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.PostosCombustiveis;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Application.Main.Dto.CupomFiscal.ECF;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.EmpresasFiliais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Main.Aggregates;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class BicoAppService : IBicoAppService
    {
        /// <summary>
        /// Used only by the paged search; the lookups by tank use _tanqueRepositoryRead.
        /// </summary>
        private readonly IBicoRepositoryRead _repositoryRead;
        private readonly IRepositoryWrite<Bico> _repositoryWrite;

        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly ITanqueRepositoryRead _tanqueRepositoryRead;

        public BicoAppService(
            IBicoRepositoryRead repositoryRead,
            IRepositoryWrite<Bico> repositoryWrite,
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            ITanqueRepositoryRead tanqueRepositoryRead
            )
        {
            _repositoryRead = repositoryRead;
            _repositoryWrite = repositoryWrite;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _tanqueRepositoryRead = tanqueRepositoryRead;
        }
        #region IAdicionarEmpresaAppService
        /// <summary>
        /// Requires a non-null DTO that is transient, meaning it has no identity yet.
        /// dto.ProdutoServicoEmpresa.Id must hold a parseable ObjectId string, because Morfar loads
        /// the product before mapping. The returned DTO is projected from the same in-memory object
        /// that was handed to Add.
        /// </summary>
        public async Task<BicoDto> Adicionar(BicoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(BicoDto).Name);
            AssertionConcern.AssertArgumentTrue(dto.IsTransient(), string.Format(Messages.exception_Invalido, typeof(BicoDto).Name));

            var objeto = Morfar(dto, usuarioIdentity);
            _repositoryWrite.Add(objeto);

            return await Task.Factory.StartNew(() => Projetar(objeto));
        }
        #endregion

        #region IAtualizarEmpresaAppService
        /// <summary>
        /// Same flow as Adicionar, except the DTO must already have an identity (not transient),
        /// and the object goes to Update instead of Add.
        /// </summary>
        public async Task<BicoDto> Atualizar(BicoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(dto, typeof(BicoDto).Name);
            AssertionConcern.AssertArgumentFalse(dto.IsTransient(), string.Format(Messages.exception_Invalido, typeof(BicoDto).Name));

            var objeto = Morfar(dto, usuarioIdentity);
            _repositoryWrite.Update(objeto);

            return await Task.Factory.StartNew(() => Projetar(objeto));
        }
        #endregion

        #region IPesquisaAtivosEmpresaAppService
        /// <summary>
        /// Page defaults to 1 and page size to 30. The active-by-company specification restricts
        /// results to the identity's company, and informacao is passed along to the repository's
        /// own text filter.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarAtivos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(
                 EntityEmpresaSpecification<Bico>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa),
                 informacao,
                 pagina,
                 tamanho,
                 usuarioIdentity
                 );
        }
        #endregion

        #region IPesquisaInativosEmpresaAppService
        public async Task<PaginaEntityDto> PesquisarInativos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(
                 EntityEmpresaSpecification<Bico>.InativoPorEmpresa(usuarioIdentity.IdEmpresa),
                 informacao,
                 pagina,
                 tamanho,
                 usuarioIdentity
                 );
        }
        #endregion

        #region Operações e Projeções
        /// <summary>
        /// The repository does the filtering and paging. Only the returned page's Lista is
        /// projected to DTOs, and then wrapped together with the page metadata from pageQuery.
        /// </summary>
        private async Task<PaginaEntityDto> Pesquisar(
            ISpecification<Bico> specification,
            string informacao,
            short pagina,
            short tamanho,
            IUsuarioIdentity usuarioIdentity)
        {
            var pageQuery = await _repositoryRead.Find(specification, informacao, usuarioIdentity, pagina, tamanho);
            return PaginaProjection.ProjectedAsDto(pageQuery, Projetar(pageQuery.Lista));
        }

        /// <summary>
        /// The company id is taken from usuarioIdentity, not from the DTO. The mapped Bico
        /// therefore always belongs to the caller's company, and it holds the product loaded by the
        /// repository.
        /// </summary>
        protected Bico Morfar(BicoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            var produtoServicoEmpresa = ObterProdutosEmpresa(dto, usuarioIdentity);

            return BicoProjection.Morfar(dto, usuarioIdentity.IdEmpresa, produtoServicoEmpresa);
        }

        protected BicoDto Projetar(Bico bico)
        {
            return BicoProjection.ProjectedAsDto(bico);
        }

        protected IEnumerable<BicoDto> Projetar(IEnumerable<Bico> lista)
        {
            return BicoProjection.ProjectedAsCollectionDto(lista);
        }
        #endregion

        #region TEF
        /// <summary>
        /// Parses dto.ProdutoServicoEmpresa.Id with ObjectId.Parse, which throws if the string is
        /// not a valid ObjectId. The lookup also receives the user identity.
        /// </summary>
        private ProdutoServicoEmpresa ObterProdutosEmpresa(BicoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            return _produtoServicoEmpresaRepositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(dto.ProdutoServicoEmpresa.Id),usuarioIdentity);
        }

        /// <summary>
        /// Walks active tanks, then their pumps, then their bicos, and yields one pair per bico:
        /// the key is the bico id as a string, and the value is its current sale price. Example: 2
        /// tanks, each with 1 pump holding 2 bicos, give 4 pairs.
        /// </summary>
        public IEnumerable<KeyValuePair<string, decimal>> ObterPrecosBicos(IUsuarioIdentity usuarioIdentity)
        {
            return this._tanqueRepositoryRead
                 .Find(EntityEmpresaSpecification<Tanque>.AtivoPorEmpresa(usuarioIdentity.IdEmpresa))
                 .SelectMany(tanque => tanque.Bombas.SelectMany(bomba => bomba.Bicos.Select(bico =>
                 {
                     // The bico's reference price table must be set on its product before
                     // PrecoVendaVigente is read, so the price comes from that table. This call
                     // changes the loaded product object.
                     bico.ProdutoEmpresa.SetarTabelaPreco(bico.TabelaPrecoReferencia);
                     return new KeyValuePair<string, decimal>(bico.Id.ToString(), bico.ProdutoEmpresa.Preco.PrecoVendaVigente);
                 })))
                 .ToListEmptyWhenNull();
        }
        #endregion

        /// <summary>
        /// Keeps only bicos whose Numero appears in bicosNoSoftware. For example, {1, 3} against
        /// bicos numbered 1, 2 and 3 keeps 1 and 3. An empty list returns no bicos. The tank and
        /// pump are carried along in the pairs, but only the bico is selected.
        /// </summary>
        public IEnumerable<BicoDto> ObterBicos(IEnumerable<int> bicosNoSoftware, string idEmpresa)
        {
            return BicoProjection.ProjectedAsCollectionDto(
                 this._tanqueRepositoryRead
                     .Find(EntityEmpresaSpecification<Tanque>.AtivoPorEmpresa(idEmpresa))
                     .SelectMany(tanque => tanque.Bombas, (tanque, bomba) => new { tanque, bomba })
                     .SelectMany(a => a.bomba.Bicos, (a, bico) => new { a, bico })
                     .Where(a => bicosNoSoftware.Contains(a.bico.Numero))
                     .Select(a => a.bico).ToList()
                 );
        }

        /// <summary>
        /// Same flattening as ObterBicos with no number filter: it returns every bico of every pump
        /// on the company's active tanks.
        /// </summary>
        public IEnumerable<BicoDto> ObterTodosBicos(string idEmpresa)
        {
            return BicoProjection.ProjectedAsCollectionDto(
                 this._tanqueRepositoryRead
                     .Find(EntityEmpresaSpecification<Tanque>.AtivoPorEmpresa(idEmpresa))
                     .SelectMany(tanque => tanque.Bombas, (tanque, bomba) => new { tanque, bomba })
                     .SelectMany(a => a.bomba.Bicos, (a, bico) => bico).ToList()
                 );
        }

        /// <summary>
        /// Converts every product id with TryParseReferencia and loads all of them in a single
        /// GetIn call. MorfarCollection then pairs each DTO with its product, and all resulting
        /// bicos are saved with one UpdateAsync. The idsPdv query is deferred, so it is only
        /// evaluated when GetIn enumerates it.
        /// </summary>
        public async Task SalvarAlteracaoBico(IEnumerable<BicoDto> bicosDto, IUsuarioIdentity usuarioIdentity)
        {
            var idsPdv = bicosDto.Select(i=> i.ProdutoServicoEmpresa.Id.TryParseReferencia());
            var produtosservico =
                _produtoServicoEmpresaRepositoryRead.GetIn(x => x.Id, idsPdv, usuarioIdentity);

            var bicos = BicoProjection.MorfarCollection(bicosDto, usuarioIdentity.IdEmpresa, produtosservico);
            await _repositoryWrite.UpdateAsync(bicos);
        }
    }
}
