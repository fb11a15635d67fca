/*
 * Application service for ConferenciaEstoque records. It offers paged searches over active or
 * inactive records, adding and updating from DTOs, listing the empresa's products not used by
 * given records, and merging several records into one. DTOs become entities through Morfar, and
 * entities go back through ProjectedAsDto. Reads go through the read repositories and writes
 * through the base write repository. Unificar adds the merged record first and only then
 * deactivates the source records one by one.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Auxiliares.ConferenciasEstoque;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConferenciasEstoque;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Usuarios;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class ConferenciaEstoqueAppService : IConferenciaEstoqueAppService
    {
        private readonly IRepositoryRead<ConferenciaEstoque> _conferenciaEstoqueRepositoryRead;
        private readonly IRepositoryBaseWrite<ConferenciaEstoque> _conferenciaRepositoryWrite;
        /// <summary>
        /// Used to turn the caller's user name into a user Id, which is stored as UsuarioReferencia
        /// when adding or merging.
        /// </summary>
        private readonly IUsuarioRepositoryRead _usuarioRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;

        public ConferenciaEstoqueAppService(IRepositoryRead<ConferenciaEstoque> conferenciaEstoqueRepositoryRead,
                                            IRepositoryBaseWrite<ConferenciaEstoque> conferenciaRepositoryWrite,
                                            IUsuarioRepositoryRead usuarioRepositoryRead,
                                            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead)
        {
            _conferenciaEstoqueRepositoryRead = conferenciaEstoqueRepositoryRead;
            _conferenciaRepositoryWrite = conferenciaRepositoryWrite;
            _usuarioRepositoryRead = usuarioRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
        }

        public async Task<PaginaEntityDto> PesquisarAtivos(string informacao, short pagina, short tamanho)
        {
            return await this.Pesquisar(EntitySpecification<ConferenciaEstoque>.Ativo(), informacao, pagina, tamanho);
        }

        /// <summary>
        /// Shared by the active and inactive searches, which always pass pagina and tamanho, so the
        /// defaults apply only to calls that omit them.
        /// </summary>
        private async Task<PaginaEntityDto> Pesquisar(ISpecification<ConferenciaEstoque> specification, string informacao, short pagina = 1, short tamanho = 30)
        {
            var paginaConferencia = await _conferenciaEstoqueRepositoryRead.Find(specification, informacao, pagina, tamanho);

            foreach (var conferencia in paginaConferencia.Lista)
            {
                // Records whose Valido is false get their items adjusted against the product
                // repository before projection, so the returned page shows the adjusted items.
                if (!conferencia.Valido)
                {
                    conferencia.AjustarItens(_produtoServicoEmpresaRepositoryRead);
                }
            }

            // The page wrapper is projected with the already projected list, which keeps the
            // paging data and the converted records together.
            return paginaConferencia.ProjectedAsDto(paginaConferencia.Lista.ProjectedAsCollectionDto());
        }

        public async Task<ConferenciaEstoqueDto> Atualizar(ConferenciaEstoqueDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // The DTO is stored as sent: usuarioIdentity is not used here, so empresa and user
            // fields are not refreshed, unlike in Adicionar.
            var conferencia = dto.Morfar();

            //NON-BLOCKING
            await _conferenciaRepositoryWrite.UpdateAsync(conferencia);

            return conferencia.ProjectedAsDto();
        }

        public async Task<PaginaEntityDto> PesquisarInativos(string informacao, short pagina, short tamanho)
        {
            return await this.Pesquisar(EntitySpecification<ConferenciaEstoque>.Inativo(), informacao, pagina, tamanho);
        }

        public async Task<ConferenciaEstoqueDto> Adicionar(ConferenciaEstoqueDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // These assignments overwrite whatever the client sent for empresa, user name, user
            // reference and date, so those fields always reflect the caller and the local server
            // time.
            dto.EmpresaReferencia = usuarioIdentity.IdEmpresa;
            dto.Usuario = usuarioIdentity.NomeUsuario;
            dto.UsuarioReferencia = _usuarioRepositoryRead.PorNome(usuarioIdentity.NomeUsuario).Id.ToString();
            dto.DataConferencia = System.DateTime.Now;

            var conferencia = dto.Morfar();

            //NON-BLOCKING
            await _conferenciaRepositoryWrite.AddAsync(conferencia);

            return conferencia.ProjectedAsDto();
        }

        public async Task<IEnumerable<ItemConferenciaEstoqueDto>> ObterItensConferenciaEstoqueNaoRelacionados(IEnumerable<string> idsConferenciaEstoque, string idEmpresa)
        {
            // Each id string goes through TryParseReferencia, the same conversion applied to
            // idEmpresa below, before being handed to the product query.
            var referenciasComparacao = HelperIEnumerable.ToListEmptyWhenNull(idsConferenciaEstoque.Select(x =>
                HelperObjectId.TryParseReferencia(x)));

            // The product repository returns the empresa's check items, excluding those tied to
            // the listed record references.
            var itensDisponiveis =
                await _produtoServicoEmpresaRepositoryRead.ObterItensConferenciaEstoqueExcetoLista(
                    referenciasComparacao, HelperObjectId.TryParseReferencia(idEmpresa));

            return itensDisponiveis.ProjectedAsCollectionDto();
        }

        public async Task<IEnumerable<ConferenciaEstoqueDto>> Unificar(IEnumerable<string> idsConferenciaEstoque, IUsuarioIdentity usuarioIdentity)
        {
            // ObjectId.Parse throws on a malformed id, unlike TryParseReferencia above. Because
            // Select is deferred, the parsing happens when GetIn consumes the sequence.
            var listaIds = idsConferenciaEstoque.Select(ObjectId.Parse);

            var conferencias = _conferenciaEstoqueRepositoryRead.GetIn(x => x.Id, listaIds);

            // The merged description joins the source descriptions with "/", so records "A" and
            // "B" give "A/B". The user and date fields are filled the same way as in Adicionar.
            var conferenciaNova = new ConferenciaEstoqueDto
            {
                Descricao = string.Join("/", conferencias.Select(x => x.Descricao)),
                DataConferencia = System.DateTime.Now,
                EmpresaReferencia = usuarioIdentity.IdEmpresa,
                Usuario = usuarioIdentity.NomeUsuario,
                UsuarioReferencia = _usuarioRepositoryRead.PorNome(usuarioIdentity.NomeUsuario).Id.ToString(),
                Itens = new List<ItemConferenciaEstoqueDto>()
            };

            var itensRelacionadosConferenciaAntiga = new List<ItemConferenciaEstoque>();

            itensRelacionadosConferenciaAntiga.AddRange(conferencias.SelectMany(x => x.Itens));

            //Feito isso porque ao criar uma conferência, se existe dois itens ComboProdutoEstoque igual, id da ProdutoServicoEmpresa, ele duplica a quantidade do item
            var itensNovos = new List<ItemConferenciaEstoqueDto>();
            // Items are merged by ProdutoServicoEmpresaReferencia. The first occurrence is
            // projected, and later ones add their EstoqueInformado.Quantidade into it. For
            // example, X with 3 and X with 2 give one X with 5. A later item is dropped when
            // either EstoqueInformado is null.
            foreach (var itemConferenciaEstoque in itensRelacionadosConferenciaAntiga)
            {
                // The merged list is searched again for every source item.
                var itemNovo = itensNovos.FirstOrDefault(x =>
                    x.ProdutoServicoEmpresaReferencia.Equals(itemConferenciaEstoque.ProdutoServicoEmpresaReferencia));

                if (itemNovo == null)
                {
                    itensNovos.Add(itemConferenciaEstoque.ProjectedAsDto());
                }
                else if (HelperObject.IsNotNull(itemNovo.EstoqueInformado) && HelperObject.IsNotNull(itemConferenciaEstoque.EstoqueInformado))
                {
                    itemNovo.EstoqueInformado.Quantidade += itemConferenciaEstoque.EstoqueInformado.Quantidade;
                }
            }

            conferenciaNova.Itens = itensNovos;

            // The merged record is stored before any source record is touched.
            await _conferenciaRepositoryWrite.AddAsync(conferenciaNova.Morfar());

            foreach (var c in conferencias)
            {
                // Each source record is deactivated and saved, which moves it from PesquisarAtivos
                // to PesquisarInativos.
                c.Desativar();
                await _conferenciaRepositoryWrite.UpdateAsync(c);
            }


            // The returned DTO is the one built here, not a projection of the stored entity.
            return new List<ConferenciaEstoqueDto> { conferenciaNova };
        }
    }
}
