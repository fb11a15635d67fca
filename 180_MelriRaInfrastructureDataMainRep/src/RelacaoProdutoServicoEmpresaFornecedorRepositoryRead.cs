/*
 * Reads supplier–product relation items from a MongoDB collection and builds them into a
 * RelacaoProdutoFornecedor aggregate or into simpler result lists. The two aggregate-building Get
 * overloads follow the same path. They filter by supplier and run the query, then batch-load the
 * referenced suppliers and company products and keep only the active products. Next they drop
 * items whose product was not found, attach component products to decompositions, and batch-load
 * conversion factors and fiscal operations. Each item then builds its entry from these lookups.
 * The other two methods return raw items for a supplier, or the suppliers linked to a product.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FatoresConversao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.RelacoesProdutoFornecedor;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    #region Tipagem
    /// <inheritdoc cref="RelacaoProdutoFornecedor" />
    public class RelacaoProdutoServicoEmpresaFornecedorRepositoryRead : RepositoryRead<ItemRelacaoProdutoServicoEmpresaFornecedor>, IRelacaoProdutoServicoEmpresaFornecedorRepositoryRead
    {
        /// <summary>
        /// Used twice: once to batch-load the suppliers of the matched items, and once to load the
        /// supplier alone by id when no item survives validation.
        /// </summary>
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IRepositoryRead<FatorConversao> _fatorConversaoRepositoryRead;
        private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;
        /// <summary>
        /// Passed to every product-service-company lookup.
        /// </summary>
        private readonly IUsuarioIdentity _usuarioIdentity;

        public RelacaoProdutoServicoEmpresaFornecedorRepositoryRead(IPessoaRepositoryRead pessoaRepositoryRead,
                                                   IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
                                                   IRepositoryRead<FatorConversao> fatorConversaoRepositoryRead,
                                                   IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead,
                                                   IUsuarioIdentity usuarioIdentity)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _fatorConversaoRepositoryRead = fatorConversaoRepositoryRead;
            _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
            _usuarioIdentity = usuarioIdentity;
        }
        #endregion

        #region Métodos
        /// <summary>
        /// Retorna a <see cref="RelacaoProdutoFornecedor" /> que possui os <paramref name="cEan" /> e/ou <paramref name="cProd" /> do fornecedor.
        /// </summary>
        /// <param name="fornecedorReferencia">Referencia (ObjectId) do fornecedor em formato string.</param>
        /// <param name="cEan"><see cref="string" />[].</param>
        /// <param name="cProd"><see cref="string" />[].</param>
        public RelacaoProdutoFornecedor Get(string fornecedorReferencia, IEnumerable<string> cEan, IEnumerable<string> cProd)
        {
            // Base filter: all items that belong to the given supplier.
            var specification = ItemRelacaoProdutoServicoEmpresaFornecedorSpecification.PorFornecedor(ItemRelacaoProdutoServicoEmpresaFornecedorSpecification.All(), fornecedorReferencia);

            // If both code sequences are empty, the filter stays supplier-only and every item of
            // the supplier is returned. A null sequence makes Any throw.
            if (cEan.Any() || cProd.Any())
            {
                // Both lists go to the same PorCodigoFornecedor filter joined by Or, so an item
                // matches if its supplier code appears in either the EAN list or the product-code
                // list.
                specification = ItemRelacaoProdutoServicoEmpresaFornecedorSpecification.And(specification, ItemRelacaoProdutoServicoEmpresaFornecedorSpecification.Or(ItemRelacaoProdutoServicoEmpresaFornecedorSpecification.PorCodigoFornecedor(cEan), ItemRelacaoProdutoServicoEmpresaFornecedorSpecification.PorCodigoFornecedor(cProd)));
            }

            // ToList runs the query once, so the later Select calls over itens do not query the
            // collection again.
            var itens       = Collection.Find(specification.SatisfiedBy()).ToList();
            var fornecedores = _pessoaRepositoryRead.GetIn(x => x.Id, itens.Select(x => x.FornecedorReferencia));
            // The Where is deferred LINQ. Its active-product filter runs again each time this
            // sequence is enumerated: in ValidarItens, in OfType and inside each item's Criar.
            var produtosServicosEmpresa = _produtoServicoEmpresaRepositoryRead.GetIn(x => x.Id, itens.Select(x => x.ProdutoServicoEmpresaReferencia), _usuarioIdentity).Where(x => x.ProdutoServico.Ativo);
            // Items whose product is missing or inactive are dropped. For example, with three
            // items where one points to an inactive product, itensGet holds two.
            var itensGet = ValidarItens(itens, produtosServicosEmpresa);

            var decomposicoes = produtosServicosEmpresa.OfType<DecomposicaoEmpresa>();
            // Runs one extra lookup per decomposition product. It loads the products named by its
            // components' ProdutoReferencia values and attaches them with
            // SetarProdutoServicoEmpresa.
            foreach (var produtoServicoEmpresa in decomposicoes)
            {
                var produtos = _produtoServicoEmpresaRepositoryRead.GetInProdutoServico(y => y.Id, produtoServicoEmpresa.ProdutoServico.To<Decomposicao>().Componentes.Select(c => c.ProdutoReferencia), _usuarioIdentity);
                produtoServicoEmpresa.SetarProdutoServicoEmpresa(produtos);
            }

            // Conversion factors and fiscal operations are loaded only for items that passed
            // validation, not for the full query result.
            var fatoresConversao = _fatorConversaoRepositoryRead.GetIn(x => x.Id, itensGet.Select(x => x.FatorConversaoReferencia));
            var operacoesFiscais = _operacaoFiscalRepositoryRead.GetIn(x => x.Id, itensGet.Select(x => x.OperacaoFiscalReferencia));

            Pessoa fornecedor = null;
            // The supplier is loaded on its own only when the result is empty, so the aggregate
            // can still be built for that supplier. ObjectId.Parse throws if the reference is not
            // a valid ObjectId string.
            if(!itensGet.Any())
            {
                fornecedor = _pessoaRepositoryRead.GetById(ObjectId.Parse(fornecedorReferencia));
            }

            // Each surviving item builds its domain entry from the preloaded lookup sets.
            // fornecedor is non-null only when there are no items.
            var relacaoProdutoFornecedor = RelacaoProdutoFornecedorExtension.Criar(itensGet.Select(x => x.Criar(fornecedores, produtosServicosEmpresa, fatoresConversao, operacoesFiscais)), fornecedor);
            return relacaoProdutoFornecedor;
        }

        /// <summary>
        /// Keeps the input order and returns a new list. Each item is matched by a linear search
        /// over the product sequence, which re-runs that sequence's deferred filter for every item.
        /// </summary>
        private IEnumerable<ItemRelacaoProdutoServicoEmpresaFornecedor> ValidarItens(IEnumerable<ItemRelacaoProdutoServicoEmpresaFornecedor> itens, IEnumerable<ProdutoServicoEmpresa> produtosServicosEmpresa)
        {
            // The caller's sequence is not changed. Only matching items are copied into this list.
            var list = new List<ItemRelacaoProdutoServicoEmpresaFornecedor>();

            foreach (var item in itens)
            {
                // Id equality uses Equals, so an item survives only if its
                // ProdutoServicoEmpresaReferencia equals the Id of an active loaded product.
                if ((produtosServicosEmpresa.FirstOrDefault(x => x.Id.Equals(item.ProdutoServicoEmpresaReferencia)) != null)) { list.Add(item); }
            }

            return list;
        }

        /// <summary>
        /// Retorna a <see cref="RelacaoProdutoFornecedor" /> que possui <paramref name="fornecedorReferencia" /> e <paramref name="produtoServicoEmpresaReferencia" />.
        /// </summary>
        /// <param name="fornecedorReferencia">Referencia (ObjectId) do fornecedor em formato string.</param>
        /// <param name="produtoServicoEmpresaReferencia">Referencia (ObjectId) do <see cref="ProdutoServicoEmpresa" /> em formato string.</param>
        public RelacaoProdutoFornecedor Get(string fornecedorReferencia, string produtoServicoEmpresaReferencia)
        {
            // Narrows the supplier filter to a single product-service-company reference. From here
            // on, the flow matches the code-based overload.
            var specification = ItemRelacaoProdutoServicoEmpresaFornecedorSpecification.PorProdutoServicoEmpresaReferencia(
                ItemRelacaoProdutoServicoEmpresaFornecedorSpecification.PorFornecedor(ItemRelacaoProdutoServicoEmpresaFornecedorSpecification.All(), fornecedorReferencia), produtoServicoEmpresaReferencia);

            // Materialized once so the following reference projections do not hit the collection
            // again.
            var itens = Collection.Find(specification.SatisfiedBy()).ToList();
            var fornecedores = _pessoaRepositoryRead.GetIn(x => x.Id, itens.Select(x => x.FornecedorReferencia));
            // Same active-product filter, also deferred and re-evaluated on each enumeration.
            var produtosServicosEmpresa = _produtoServicoEmpresaRepositoryRead.GetIn(x => x.Id, itens.Select(x => x.ProdutoServicoEmpresaReferencia), _usuarioIdentity).Where(x => x.ProdutoServico.Ativo);
            var itensGet = ValidarItens(itens, produtosServicosEmpresa);

            // Decomposition products get their component products attached before the items build
            // their entries.
            var decomposicoes =  produtosServicosEmpresa.OfType<DecomposicaoEmpresa>();
            foreach (var produtoServicoEmpresa in decomposicoes)
            {
                var produtos =  _produtoServicoEmpresaRepositoryRead.GetInProdutoServico(y => y.Id, produtoServicoEmpresa.ProdutoServico.To<Decomposicao>().Componentes.Select(c => c.ProdutoReferencia),_usuarioIdentity);
                produtoServicoEmpresa.SetarProdutoServicoEmpresa(produtos);
            }

            // Lookups are restricted to the items that survived ValidarItens.
            var fatoresConversao = _fatorConversaoRepositoryRead.GetIn(x => x.Id, itensGet.Select(x => x.FatorConversaoReferencia));
            var operacoesFiscais = _operacaoFiscalRepositoryRead.GetIn(x => x.Id, itensGet.Select(x => x.OperacaoFiscalReferencia));

            Pessoa fornecedor = null;
            // An empty result still carries the supplier, loaded directly by its parsed id.
            if (!itensGet.Any())
            {
                fornecedor = _pessoaRepositoryRead.GetById(ObjectId.Parse(fornecedorReferencia));
            }

            var relacaoProdutoFornecedor = RelacaoProdutoFornecedorExtension.Criar(itensGet.Select(x => x.Criar(fornecedores, produtosServicosEmpresa, fatoresConversao, operacoesFiscais)), fornecedor);
            return relacaoProdutoFornecedor;
        }

        /// <summary>
        /// Retorna os itens de relação de produto-servição-empresa-fornecedor do <paramref name="fornecedorReferencia" />.
        /// </summary>
        /// <param name="fornecedorReferencia">Referencia (ObjectId) do fornecedor em formato string.</param>
        /// <returns><see cref="List"/>&lt;<see cref="ItemRelacaoProdutoServicoEmpresaFornecedor"/>&gt;.</returns>
        public List<ItemRelacaoProdutoServicoEmpresaFornecedor> GetPorFornecedor(string fornecedorReferencia)
        {
            // Returns the stored items as they are. References are not resolved and no
            // active-product filter is applied, unlike the aggregate-building overloads.
            var specification = ItemRelacaoProdutoServicoEmpresaFornecedorSpecification.PorFornecedor(ItemRelacaoProdutoServicoEmpresaFornecedorSpecification.All(), fornecedorReferencia);
            var itens         = Collection.Find(specification.SatisfiedBy()).ToList();
            return itens;
        }

        /// <summary>
        /// Retorna os fornecedores que possuem a <paramref name="produtoServicoEmpresaReferencia" /> na relação de fornecedor.
        /// </summary>
        /// <param name="produtoServicoEmpresaReferencia">Referencia do <see cref="ProdutoServicoEmpresa" />.</param>
        /// <returns><see cref="IEnumerable"/>&lt;<see cref="Pessoa"/>&gt;.</returns>
        public IEnumerable<Pessoa> Get(string produtoServicoEmpresaReferencia)
        {
            // Matches every item that references the product, whichever supplier it belongs to,
            // and does not check whether the product is active.
            var specification = ItemRelacaoProdutoServicoEmpresaFornecedorSpecification.PorProdutoServicoEmpresaReferencia(ItemRelacaoProdutoServicoEmpresaFornecedorSpecification.All(), produtoServicoEmpresaReferencia);
            var itensGet  = Collection.Find(specification.SatisfiedBy()).ToList();
            // Loads the suppliers from the matched items' supplier references in a single batch
            // lookup.
            var fornecedores = _pessoaRepositoryRead.GetIn(x => x.Id, itensGet.Select(x => x.FornecedorReferencia));
            return fornecedores;
        }
        #endregion
    }
}
