/*
 * Application service that turns a supplier-product relation DTO into relation item entities and
 * writes them, searches suppliers by active or inactive state, loads a supplier's relation back as
 * a DTO, and pushes stock updates. Adicionar and Atualizar follow the same path: check the DTO,
 * convert the supplier, load the referenced products by id through ObterProdutosServicosEmpresa,
 * then build the items with ItemRelacaoProdutoFornecedorProjection.MorfarCollection. Both searches
 * go through one private Pesquisar that takes a Pessoa specification. The repositories are
 * injected and held in readonly fields, and no other state is kept between calls.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.CadastrosProjection.RelacoesProdutoFornecedor;
using MelriRa.Application.Core.Projections.WrappersProjection;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.RelacoesProdutoFornecedor;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesProdutoFornecedor;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class RelacaoProdutoFornecedorAppService : IRelacaoProdutoFornecedorAppService
    {
        private readonly IRepositoryBaseWrite<ItemRelacaoProdutoServicoEmpresaFornecedor> _itemRelacaoProdutoServicoEmpresaFornecedorWrite;
        private readonly IRelacaoProdutoServicoEmpresaFornecedorRepositoryRead _relacaoProdutoServicoEmpresaFornecedorRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IEstoqueRepositoryWrite _estoqueRepositoryWrite;

        public RelacaoProdutoFornecedorAppService(IRepositoryBaseWrite<ItemRelacaoProdutoServicoEmpresaFornecedor> itemRelacaoProdutoServicoEmpresaFornecedorWrite, IRelacaoProdutoServicoEmpresaFornecedorRepositoryRead relacaoProdutoServicoEmpresaFornecedorRead, IPessoaRepositoryRead pessoaRepositoryRead, 
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead, IEstoqueRepositoryWrite estoqueRepositoryWrite)
        {
            _itemRelacaoProdutoServicoEmpresaFornecedorWrite = itemRelacaoProdutoServicoEmpresaFornecedorWrite;
            _relacaoProdutoServicoEmpresaFornecedorRead = relacaoProdutoServicoEmpresaFornecedorRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _estoqueRepositoryWrite = estoqueRepositoryWrite;
        }
        public async Task<RelacaoProdutoFornecedorDto> Adicionar(RelacaoProdutoFornecedorDto relacaoProdutoFornecedordto)
        {
            // The null check runs first, so a null DTO fails before any projection or repository
            // call.
            AssertionConcern.AssertArgumentNotNull(relacaoProdutoFornecedordto, "RelacaoProdutoServicoEmpresaFornecedor");

            var fornecedor = PessoaProjection.Morfar(relacaoProdutoFornecedordto.Fornecedor, false);

            // The products are loaded from the repository rather than taken from the DTO, so items
            // are built against the stored ProdutoServicoEmpresa records.
            var listaItens = ItemRelacaoProdutoFornecedorProjection.MorfarCollection(relacaoProdutoFornecedordto.Itens,
                ObterProdutosServicosEmpresa(relacaoProdutoFornecedordto),
                fornecedor);

            _itemRelacaoProdutoServicoEmpresaFornecedorWrite.Add(listaItens);

            // The result is the same DTO instance that was passed in. The Add call has already
            // returned before StartNew runs, so the task only wraps that instance.
            return await Task.Factory.StartNew(() => relacaoProdutoFornecedordto);
        }
        public async Task<RelacaoProdutoFornecedorDto> Atualizar(RelacaoProdutoFornecedorDto relacaoProdutoFornecedordto)
        {
            AssertionConcern.AssertArgumentNotNull(relacaoProdutoFornecedordto, "RelacaoProdutoServicoEmpresaFornecedor");

            var fornecedor = PessoaProjection.Morfar(relacaoProdutoFornecedordto.Fornecedor, false);

            var listaItens = ItemRelacaoProdutoFornecedorProjection.MorfarCollection(relacaoProdutoFornecedordto.Itens,
                ObterProdutosServicosEmpresa(relacaoProdutoFornecedordto),
                fornecedor);

            // Deletes run before updates. Items are split with IsExactlyObject: those matching the
            // Remover type go to Delete and those matching the plain item type go to Update, so an
            // item matching neither is written by neither call.
            _itemRelacaoProdutoServicoEmpresaFornecedorWrite.Delete(listaItens.Where(x => x.IsExactlyObject<ItemRelacaoProdutoServicoEmpresaFornecedorRemover>()));
            _itemRelacaoProdutoServicoEmpresaFornecedorWrite.Update(listaItens.Where(x => x.IsExactlyObject<ItemRelacaoProdutoServicoEmpresaFornecedor>()));

            return await Task.Factory.StartNew(() => relacaoProdutoFornecedordto);
        }
        private IEnumerable<ProdutoServicoEmpresa> ObterProdutosServicosEmpresa(RelacaoProdutoFornecedorDto relacaoProdutoFornecedor)
        {
            // The query is deferred, so the ids are parsed only when GetIn enumerates them.
            // ObjectId.Parse throws on any id that is not a valid ObjectId string, and an item
            // with a null ProdutoServicoEmpresa throws as well.
            var idsProdutosServicos = from itemRelacaoProdutoFornecedorDto in relacaoProdutoFornecedor.Itens
                                      select ObjectId.Parse(itemRelacaoProdutoFornecedorDto.ProdutoServicoEmpresa.Id);
            // ToList materializes the products so the projection receives a fixed list rather than
            // a live query.
            return
                _produtoServicoEmpresaRepositoryRead.GetIn(x => x.Id, idsProdutosServicos).ToList();
        }

        /// <summary>
        /// Uses the default paging of page 1 and 30 entries; only the specification differs from
        /// PesquisarAtivos.
        /// </summary>
        public async Task<PaginaEntityDto> PesquisarInativos(string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(PessoaSpecifications.InativoPorFornecedor(), informacao, pagina, tamanho);
        }

        public async Task<PaginaEntityDto> PesquisarAtivos(string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(PessoaSpecifications.AtivoPorFornecedor(), informacao, pagina, tamanho);
        }
        private async Task<PaginaEntityDto> Pesquisar(ISpecification<Pessoa> specification, string informacao, short pagina = 1, short tamanho = 30)
        {
            var pessoas = await _pessoaRepositoryRead.Find(specification, informacao, pagina, tamanho);
            // The repository's page object supplies the paging data, while only its Lista is
            // projected into relation DTOs.
            return PaginaProjection.ProjectedAsDto(pessoas, PessoaProjection.ProjectedAsCollectionRelacaoProdutoFornecedorDto(pessoas.Lista));
        }
        /// <summary>
        /// preenche o dto com os dados retornados da consulta
        /// </summary>
        /// <param name="dto">dto para preenchimento</param>
        /// <returns>retorna o dto já preenchido com os dados retornados da consulta</returns>
        public async Task<RelacaoProdutoFornecedorDto> PreencherDto(RelacaoProdutoFornecedorDto dto)
        {
            // Only dto.Fornecedor.Id is read from the input, and a null Fornecedor throws. The
            // method returns a new DTO built by the projection, not the filled-in input.
            var relacaoProdutoFornecedor = _relacaoProdutoServicoEmpresaFornecedorRead.Get(dto.Fornecedor.Id);

            return await Task.Factory.StartNew(() => RelacaoProdutoFornecedorProjection.ProjectedAsDto(relacaoProdutoFornecedor));
        }

        public async Task<IEnumerable<EstoqueDto>> AtualizarEstoquesAsync(IEnumerable<EstoqueDto> estoques)
        {
            // The list is filled inside the task and returned only after that task is awaited.
            var retornos = new List<EstoqueDto>();
            await Task.Factory.StartNew(() =>
            {
                foreach (var estoqueDto in estoques)
                {
                    // The `as` cast yields null when the projected stock does not implement
                    // IEstoqueBase. Such entries are skipped and left out of the returned list.
                    IEstoqueBase estoqueAtualizado = EstoqueProjection.Morfar(estoqueDto, 0) as IEstoqueBase;

                    if (estoqueAtualizado != null)
                    {
                        _estoqueRepositoryWrite.UpdateEstrutura(estoqueAtualizado);
                        // For each stock, every input DTO with the same Id is projected and their
                        // InformacoesPesquisa are flattened into one distinct array. For input ids
                        // A, A, B, both passes for A send the combined search info of both A
                        // entries. `as Estoque` passes null when the object is not an Estoque.
                        _estoqueRepositoryWrite.UpdateInformacoesEstoqueRelacaoProdutoFornecedor(estoqueAtualizado as Estoque,
                            EstoqueProjection.MorfarCollection(estoques.Where(x => x.Id.Equals(estoqueDto.Id)))?.SelectMany(x => x.InformacoesPesquisa)?.Distinct().ToArray());
                        // The returned DTO is projected from the updated entity converted to
                        // EstoqueBase, not copied from the input.
                        retornos.Add(EstoqueProjection.ProjectedAsDto(estoqueAtualizado.To<EstoqueBase>()));
                    }
                }
            });

            return retornos;
        }
        public void LimparRelacaoProdutosFornecedor(string fornecedorReferencia)
        {
            // All relation items for the supplier reference are loaded and then removed in a
            // single Delete call; nothing is returned to the caller.
            var listaItensRelacao = _relacaoProdutoServicoEmpresaFornecedorRead.GetPorFornecedor(fornecedorReferencia);
            _itemRelacaoProdutoServicoEmpresaFornecedorWrite.Delete(listaItensRelacao);
        }
    }
}
