/*
 * Reads a company's menus (Cardapio) from MongoDB. Every query joins each menu to its Impressora
 * document through an aggregation lookup plus unwind. The list reads then fill each menu's items
 * with product documents from the injected product repository. Finally they reorder the result
 * with the company's OrdemCardapio document when one exists. Find serves paged listings;
 * ObterCardapios backs the restaurant and site reads, ObterCardapiosPedirMenu the PedirMenu read,
 * and ObterCardapiosDeliveryOnline also loads price tables for delivery menus.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting.Criptografia;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class CardapioRepositoryRead : RepositoryRead<Cardapio>, ICardapioRepositoryRead
    {
        /// <summary>
        /// Supplies the product documents referenced by menu items; every list read depends on it,
        /// Find does not.
        /// </summary>
        private readonly IProdutoServicoEmpresaRepositoryRead
            _produtoServicoEmpresaRepositoryRead;
      
        public CardapioRepositoryRead(IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead)
        {
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
        }

        public override async Task<IPage<Cardapio>> Find(ISpecification<Cardapio> specification, string informacao, short pagina = 1,
           int tamanho = int.MaxValue, SortType pSort = SortType.Ascending, Expression<Func<Cardapio, object>> pOrderBy = null)
        {
            // The lookup yields an array of matching printers, and Unwind turns it into a single
            // embedded Impressora. PreserveNullAndEmptyArrays keeps menus with no printer
            // reference or no match; without it those menus would vanish from the result.
            var lookup = Collection.Aggregate()
                .Match(GetFilter(specification, informacao))
                .Lookup(AggregateEx.CollectionName<Impressora>(), "ImpressoraReferencia", "_id", "Impressora")
                .Unwind("Impressora", new AggregateUnwindOptions<Cardapio>() { PreserveNullAndEmptyArrays = true })
                .As<Cardapio>();

            // When pOrderBy is null, sorting falls back to ascending by Id whatever pSort says.
            // Paging example: pagina 3 with tamanho 20 skips 40 documents and takes 20. With the
            // defaults (pagina 1, tamanho int.MaxValue) the skip is 0 and everything is returned.
            var list = await lookup.Sort(pSort == SortType.Ascending && !pOrderBy.IsNull() ? Builders<Cardapio>.Sort.Ascending(pOrderBy)
                       : pSort == SortType.Descending && !pOrderBy.IsNull() ? Builders<Cardapio>.Sort.Descending(pOrderBy) : Builders<Cardapio>.Sort.Ascending(x => x.Id))
                .Skip(tamanho * (pagina - 1)).Limit(tamanho).ToListAsync();

            // The page carries the requested number and size plus the fetched items; no total
            // count is queried.
            return new Page<Cardapio>(pagina, tamanho, list);
        }

        /// <summary>
        /// Always limits results to the company's active menus. The site flag adds MostrarOnline,
        /// and a positive versao keeps only menus whose Versao is strictly greater. TimeSpan.Zero
        /// disables the version filter.
        /// </summary>
        private IEnumerable<Cardapio> ObterCardapios(string idEmpresa, bool site, TimeSpan versao, string[] cardapiosReferencia = null)
        {
            var filterEmpresa = Builders<Cardapio>.Filter.Eq(x => x.EmpresaReferencia, ObjectId.Parse(idEmpresa));
            var filterAtivo = Builders<Cardapio>.Filter.Where(x => x.Ativo);
            var filter = Builders<Cardapio>.Filter.And(filterEmpresa, filterAtivo);
            // Filter.Empty matches every document, so it can be placed inside the versao And below
            // without restricting non-site calls.
            var filterViewCaixa = Builders<Cardapio>.Filter.Empty;
            if (site)
            {
                filterViewCaixa = Builders<Cardapio>.Filter.Where(x => x.MostrarOnline);
                filter = Builders<Cardapio>.Filter.And(filterEmpresa, filterAtivo, filterViewCaixa);
            }

            if (versao > TimeSpan.Zero)
            {
                var versaoFilter = Builders<Cardapio>.Filter.Gt(x => x.Versao, versao);
                // The rebuild repeats filterViewCaixa so the site condition set above is not lost
                // when a version filter is also applied.
                filter = Builders<Cardapio>.Filter.And(filterEmpresa, filterAtivo, versaoFilter, filterViewCaixa);
            }

            var lookup = Collection.Aggregate().Match(filter)
                .Lookup(AggregateEx.CollectionName<Impressora>(), "ImpressoraReferencia", "_id", "Impressora")
                .Unwind("Impressora", new AggregateUnwindOptions<Cardapio>() { PreserveNullAndEmptyArrays = true })
                .As<Cardapio>();
            var listaCardapio = lookup.ToList();
            var cardapios = new List<Cardapio>(listaCardapio);
            // A null cardapiosReferencia keeps every fetched menu; an empty array keeps none. Ids
            // are compared as ObjectId strings.
            if (cardapiosReferencia.IsNotNull())
            {
                cardapios.Clear();
                cardapios.AddRange(listaCardapio.Where(x => cardapiosReferencia.Contains(x.Id.ToString())));
            }
            // Collects product references across all items of all kept menus so one repository
            // call fetches them together; duplicates are passed through unchanged.
            var idProdutos = cardapios.SelectMany(x => x.ItensCardapio.SelectMany(i => i.ObterProdutosEmpresaReferencia())).ToListEmptyWhenNull();
            var produtosEmpresa = _produtoServicoEmpresaRepositoryRead.AggregateInSyncSemTributacoesUf(idProdutos).ToListEmptyWhenNull();

            foreach (var cardapio in cardapios)
            {
                // Products are filled before visibility filtering. This path drops hidden items,
                // while the PedirMenu path keeps them.
                cardapio.PreencherProdutoEmpresa(produtosEmpresa);
                cardapio.FiltrarSomenteItensVisiveis();
            }

            // Looks up the company's single ordering document. If none exists, menus stay in the
            // order the pipeline returned them.
            var ordemCardapio = GetCollection<OrdemCardapio>().Find(x => x.EmpresaReferencia.Equals(ObjectId.Parse(idEmpresa))).FirstOrDefault();

            if (ordemCardapio == null) return cardapios;
            return ordemCardapio.Ordenar(cardapios).ToListEmptyWhenNull();
        }

        public virtual IEnumerable<Cardapio> ObterParaRestaurante(string idEmpresa, TimeSpan versao, string[] cardapiosReferencia = null)
        {
            return ObterCardapios(idEmpresa, false, versao, cardapiosReferencia);
        }

        public virtual IEnumerable<Cardapio> ObterParaPedirMenu(string idEmpresa, TimeSpan versao, string[] cardapiosReferencia = null)
        {
            return ObterCardapiosPedirMenu(idEmpresa, versao, cardapiosReferencia);
        }

        /// <summary>
        /// Unlike ObterCardapios it applies neither the Ativo nor the MostrarOnline filter and
        /// skips FiltrarSomenteItensVisiveis. Inactive menus and hidden items are therefore
        /// returned. The version and id filtering work the same way.
        /// </summary>
        private IEnumerable<Cardapio> ObterCardapiosPedirMenu(string idEmpresa, TimeSpan versao, string[] cardapiosReferencia = null)
        {
            var filterEmpresa = Builders<Cardapio>.Filter.Eq(x => x.EmpresaReferencia, ObjectId.Parse(idEmpresa));
            var filter = Builders<Cardapio>.Filter.And(filterEmpresa);

            if (versao > TimeSpan.Zero)
            {
                var versaoFilter = Builders<Cardapio>.Filter.Gt(x => x.Versao, versao);
                filter = Builders<Cardapio>.Filter.And(filterEmpresa, versaoFilter);
            }

            var lookup = Collection.Aggregate().Match(filter)
                .Lookup(AggregateEx.CollectionName<Impressora>(), "ImpressoraReferencia", "_id", "Impressora")
                .Unwind("Impressora", new AggregateUnwindOptions<Cardapio>() { PreserveNullAndEmptyArrays = true })
                .As<Cardapio>();
            var listaCardapio = lookup.ToList();
            var cardapios = new List<Cardapio>(listaCardapio);
            if (cardapiosReferencia.IsNotNull())
            {
                cardapios.Clear();
                cardapios.AddRange(listaCardapio.Where(x => cardapiosReferencia.Contains(x.Id.ToString())));
            }
            var idProdutos = cardapios.SelectMany(x => x.ItensCardapio.SelectMany(i => i.ObterProdutosEmpresaReferencia())).ToListEmptyWhenNull();
            var produtosEmpresa = _produtoServicoEmpresaRepositoryRead.AggregateInSyncSemTributacoesUf(idProdutos).ToListEmptyWhenNull();

            foreach (var cardapio in cardapios)
                cardapio.PreencherProdutoEmpresa(produtosEmpresa);

            var ordemCardapio = GetCollection<OrdemCardapio>().Find(x => x.EmpresaReferencia.Equals(ObjectId.Parse(idEmpresa))).FirstOrDefault();

            if (ordemCardapio == null) return cardapios;
            return ordemCardapio.Ordenar(cardapios).ToListEmptyWhenNull();
        }

        /// <summary>
        /// Passes TimeSpan.Zero and no id list, so it returns every active, online-visible menu of
        /// the company.
        /// </summary>
        public virtual IEnumerable<Cardapio> ObterParaSite(string idEmpresa)
        {
            return ObterCardapios(idEmpresa, true, TimeSpan.Zero);
        }

        /// <summary>
        /// A null or empty idCardapio returns all active menus flagged MostrarDeliveryOnline;
        /// otherwise the same conditions are narrowed to that one menu.
        /// </summary>
        public IEnumerable<Cardapio> ObterCardapiosDeliveryOnline(string idEmpresa, string idCardapio = null)
        {
            // Built on every call but used only when idCardapio is non-empty.
            var filterCardapio =
                Builders<Cardapio>.Filter.Where(x =>
                    x.Id.Equals(HelperObjectId.TryParseReferencia(idCardapio)));
            var filterAtivo = Builders<Cardapio>.Filter.Where(x => x.Ativo);
            var filterEmpresa = Builders<Cardapio>.Filter.Eq(x => x.EmpresaReferencia, ObjectId.Parse(idEmpresa));
            var filterMostrarOnline = Builders<Cardapio>.Filter.Where(x => x.MostrarDeliveryOnline);
            var filter = string.IsNullOrEmpty(idCardapio) ? Builders<Cardapio>.Filter.And(filterEmpresa, filterMostrarOnline, filterAtivo) :
                         Builders<Cardapio>.Filter.And(filterEmpresa, filterMostrarOnline, filterCardapio, filterAtivo);

            var lookup = Collection.Aggregate().Match(filter)
                .Lookup(AggregateEx.CollectionName<Impressora>(), "ImpressoraReferencia", "_id", "Impressora")
                .Unwind("Impressora", new AggregateUnwindOptions<Cardapio>() { PreserveNullAndEmptyArrays = true })
                .As<Cardapio>();
            var cardapios = lookup.ToList();

            // Price tables are fetched by each menu's Ifood TabelaPrecoReferencia in one query.
            // Menus without Ifood data contribute a null entry to the In list.
            var tabelasPreco =
                GetCollection<TabelaPreco>().Find(Builders<TabelaPreco>.Filter.In(x => x.Id, cardapios.Select(x => x.Ifood?.TabelaPrecoReferencia))).ToList();
            var idProdutos = cardapios.SelectMany(x => x.ItensCardapio.SelectMany(i => i.ObterProdutosEmpresaReferencia())).ToListEmptyWhenNull();

            // Products are loaded with a plain GetIn by Id rather than
            // AggregateInSyncSemTributacoesUf, which the other reads use.
            var produtosEmpresa = _produtoServicoEmpresaRepositoryRead.GetIn(x => x.Id, idProdutos).ToListEmptyWhenNull();
           
            foreach (var cardapio in cardapios)
            {
                cardapio.PreencherTabelasPreco(tabelasPreco);
                cardapio.PreencherProdutoEmpresa(produtosEmpresa);
                // Menus that have no Ifood configuration after filling get one initialized, so
                // callers receive a menu with that configuration set.
                if (cardapio.Ifood.IsNull())
                {
                    cardapio.InicializarConfiguracao();                   
                }
            }

            var ordemCardapio = GetCollection<OrdemCardapio>().Find(x => x.EmpresaReferencia.Equals(ObjectId.Parse(idEmpresa))).FirstOrDefault();            
            if (ordemCardapio == null) return cardapios;
            return ordemCardapio.Ordenar(cardapios).ToListEmptyWhenNull();
        }
    }
}
