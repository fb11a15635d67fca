/*
 * Reads quick menus (MenuRapido) from MongoDB and returns them filled in with their printer,
 * company products, active menu groups and price tables. Each read matches menus, joins the
 * Impressora collection with a lookup and unwind, and loads the referenced products in one batch
 * through the injected product repository. It then loads the price tables and the active groups,
 * fills each menu in memory, and reorders the list by the company's OrdemMenuRapido document when
 * one exists. The public methods differ only in the filter they apply and in the work they do on
 * each menu after the fills.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.GruposMenu;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MenusRapido;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TabelasPreco;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using MongoDB.Driver;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public class MenuRapidoRepositoryRead : RepositoryRead<MenuRapido>, IMenuRapidoRepositoryRead
    {
        /// <summary>
        /// Resolves the product references gathered from menu items and menu groups, using one
        /// AggregateInSyncSemTributacoesUf call per read.
        /// </summary>
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;

        public MenuRapidoRepositoryRead(IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead)
        {
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
        }

        /// <summary>
        /// Paged read with printer data. Sorting uses pOrderBy in the direction given by pSort, and
        /// falls back to ascending Id whenever pOrderBy is null. The skip is tamanho * (pagina -
        /// 1): pagina 3 with tamanho 20 skips 40 and returns up to 20. The defaults (pagina 1,
        /// int.MaxValue) skip nothing and return every match.
        /// </summary>
        public override async System.Threading.Tasks.Task<IPage<MenuRapido>> Find(
            ISpecification<MenuRapido> specification, string informacao, short pagina = 1, int tamanho = int.MaxValue,
            SortType pSort = SortType.Ascending, System.Linq.Expressions.Expression<System.Func<MenuRapido, object>>
                pOrderBy = null)
        {
            // The lookup joins ImpressoraReferencia to the printer's _id, and the unwind turns the
            // resulting array into the single Impressora field. PreserveNullAndEmptyArrays keeps
            // menus that have no matching printer, which would otherwise drop out of the result.
            var lista = await Collection.Aggregate()
                .Match(GetFilter(specification, informacao))
                .Lookup(AggregateEx.CollectionName<Impressora>(),
                    "ImpressoraReferencia", "_id",
                    "Impressora")
                .Unwind("Impressora",
                    new AggregateUnwindOptions<MenuRapido>
                        { PreserveNullAndEmptyArrays = true })
                .As<MenuRapido>()
                .Sort(pSort == SortType.Ascending && HelperObject.IsNotNull(pOrderBy)
                    ? Builders<MenuRapido>.Sort.Ascending(pOrderBy)
                    : pSort == SortType.Descending && HelperObject.IsNotNull(pOrderBy)
                        ? Builders<MenuRapido>.Sort.Descending(pOrderBy)
                        : Builders<MenuRapido>.Sort.Ascending(x => x.Id))
                .Skip(tamanho * (pagina - 1))
                .Limit(tamanho)
                .ToListAsync();


            // The page is built from the requested pagina and tamanho plus the fetched items. No
            // total count is queried here.
            return new Page<MenuRapido>(pagina, tamanho, lista);
        }

        /// <summary>
        /// Shared loader for the restaurant and site reads. idEmpresa must be a valid ObjectId
        /// string, or ObjectId.Parse throws. A versao above zero limits the result to active menus
        /// whose Versao is strictly greater. Zero or a negative value returns every active menu of
        /// the company.
        /// </summary>
        private IEnumerable<MenuRapido> ObterMenus(string idEmpresa, TimeSpan versao, string[] menusReferencia = null)
        {
            var filterReferenciaEmpresa =
                Builders<MenuRapido>.Filter.Eq(x => x.EmpresaReferencia, ObjectId.Parse(idEmpresa));
            var filterAtivo = Builders<MenuRapido>.Filter.Where(x => x.Ativo);
            var filter = Builders<MenuRapido>.Filter.And(filterReferenciaEmpresa, filterAtivo);
            var empty = Builders<MenuRapido>.Filter.Empty;
            if (versao > TimeSpan.Zero)
            {
                var filterVersao = Builders<MenuRapido>.Filter.Gt(x => x.Versao, versao);
                // Adding the Empty filter to the And adds no condition. The result is company,
                // active and version.
                filter = Builders<MenuRapido>.Filter.And(filterReferenciaEmpresa, filterAtivo, filterVersao,
                    empty);
            }

            var listaMenu = Collection.Aggregate()
                .Match(filter)
                .Lookup(AggregateEx.CollectionName<Impressora>(),
                    "ImpressoraReferencia", "_id",
                    "Impressora")
                .Unwind("Impressora",
                    new AggregateUnwindOptions<MenuRapido>
                        { PreserveNullAndEmptyArrays = true })
                .As<MenuRapido>()
                .ToList();

            // The copy keeps listaMenu holding every matched menu, while listaMenus may be
            // narrowed by menusReferencia.
            var listaMenus = new List<MenuRapido>(listaMenu);

            // A null menusReferencia means no narrowing. A non-null array keeps only menus whose
            // Id, as a string, is in it, so an empty array yields no menus.
            if (HelperObject.IsNotNull(menusReferencia))
            {
                listaMenus.Clear();
                listaMenus.AddRange(listaMenu.Where(x => menusReferencia.Contains(x.Id.ToString())));
            }

            // Product references come from two places: the items themselves and the menu groups
            // attached to each item.
            var produtosReferencia = listaMenus.SelectMany(x => x.ItensMenuRapido.Select(y => y.ProdutoEmpresaReferencia))
                .ToListEmptyWhenNull();
            var produtosReferenciaGrupoMenu =
                listaMenus.SelectMany(x =>
                    x.ItensMenuRapido.SelectMany(y => y.GruposMenu).SelectMany(i => i.ObterProdutosEmpresaReferencia())).ToListEmptyWhenNull();

            // Both reference lists are merged and deduplicated, so a product used by an item and
            // by a group is requested once.
            var produtosEmpresaLista = _produtoServicoEmpresaRepositoryRead
                .AggregateInSyncSemTributacoesUf(produtosReferenciaGrupoMenu.Concat(produtosReferencia).Distinct()).ToListEmptyWhenNull();

            // The only filter here is Ativo, so active groups of every company are loaded and
            // handed to each menu.
            var grupos = GetCollection<GrupoMenu>().Find(x => x.Ativo).ToList();

            // Price table ids are taken from listaMenu, not from the narrowed list. A menu with no
            // Ifood contributes a null id to the In filter.
            var tabelasPrecos = GetCollection<TabelaPreco>()
                .Find(Builders<TabelaPreco>.Filter.In(x => x.Id,
                    listaMenu.Select(x => x.Ifood?.TabelaPrecoReferencia))).ToList();

            var tabelasPrecosGrupoMenu = GetCollection<TabelaPreco>().Find(
                    Builders<TabelaPreco>.Filter.In(x => x.Id,
                        listaMenu.SelectMany(x => x.ItensMenuRapido).SelectMany(t => t.GruposMenu)
                            .Select(y => y.TabelaPrecoReferencia)))
                .ToList();

            // Union already removes duplicates by the tables' equality, and Distinct runs the same
            // check again.
            var tabelas = tabelasPrecos.Union(tabelasPrecosGrupoMenu).Distinct();

            foreach (var menu in listaMenus)
            {
                menu.PreencherTabelasPreco(tabelas);
                menu.PreencherProdutoEmpresa(produtosEmpresaLista);
                menu.PreencherGrupos(grupos);
                // Runs after the three fills, so the visibility filter acts on items that already
                // carry their products, groups and price tables.
                menu.FiltrarSomenteItensVisiveis();
            }

            // Only the first ordering document for the company is used.
            var ordemProdutos = GetCollection<OrdemMenuRapido>()
                .Find(x => x.EmpresaReferencia.Equals(ObjectId.Parse(idEmpresa))).FirstOrDefault();

            if (ordemProdutos == null)
            {
                // With no ordering document, menus come back in the order the aggregation returned
                // them, since no sort stage is applied.
                return listaMenus;
            }

            return ordemProdutos.Ordenar(listaMenus).ToListEmptyWhenNull();
        }

        /// <summary>
        /// Passes its arguments straight to ObterMenus, so it keeps the active-only filter and the
        /// visibility filtering.
        /// </summary>
        public virtual IEnumerable<MenuRapido> ObterParaRestaurante(string idEmpresa, TimeSpan versao,
            string[] menusReferencia = null)
        {
            return ObterMenus(idEmpresa, versao, menusReferencia);
        }

        /// <summary>
        /// Unlike ObterParaRestaurante, this goes through ObterMenusPedirMenu, which neither
        /// requires Ativo nor drops hidden items.
        /// </summary>
        public virtual IEnumerable<MenuRapido> ObterParaPedirMenu(string idEmpresa, TimeSpan versao,
            string[] menusReferencia = null)
        {
            return ObterMenusPedirMenu(idEmpresa, versao, menusReferencia);
        }

        /// <summary>
        /// Same pipeline as ObterMenus, except that inactive menus are included and
        /// FiltrarSomenteItensVisiveis is not called.
        /// </summary>
        private IEnumerable<MenuRapido> ObterMenusPedirMenu(string idEmpresa, TimeSpan versao,
            string[] menusReferencia = null)
        {
            var filterReferenciaEmpresa =
                Builders<MenuRapido>.Filter.Eq(x => x.EmpresaReferencia, ObjectId.Parse(idEmpresa));

            // A single-condition And, which is equivalent to the company filter alone.
            var filter = Builders<MenuRapido>.Filter.And(filterReferenciaEmpresa);

            if (versao > TimeSpan.Zero)
            {
                var filterVersao = Builders<MenuRapido>.Filter.Gt(x => x.Versao, versao);
                filter = Builders<MenuRapido>.Filter.And(filterReferenciaEmpresa, filterVersao);
            }

            var listaMenu = Collection.Aggregate()
                .Match(filter)
                .Lookup(AggregateEx.CollectionName<Impressora>(),
                    "ImpressoraReferencia", "_id",
                    "Impressora")
                .Unwind("Impressora",
                    new AggregateUnwindOptions<MenuRapido> { PreserveNullAndEmptyArrays = true })
                .As<MenuRapido>()
                .ToList();

            var listaMenus = new List<MenuRapido>(listaMenu);

            if (HelperObject.IsNotNull(menusReferencia))
            {
                listaMenus.Clear();
                listaMenus.AddRange(listaMenu.Where(x => menusReferencia.Contains(x.Id.ToString())));
            }


            var produtosReferencia = listaMenus.SelectMany(x => x.ItensMenuRapido.Select(y => y.ProdutoEmpresaReferencia))
                .ToListEmptyWhenNull();
            var produtosReferenciaGrupoMenu =
                listaMenus.SelectMany(x =>
                    x.ItensMenuRapido.SelectMany(y => y.GruposMenu).SelectMany(i => i.ObterProdutosEmpresaReferencia())).ToListEmptyWhenNull();

            var produtosEmpresaLista = _produtoServicoEmpresaRepositoryRead
                .AggregateInSyncSemTributacoesUf(produtosReferenciaGrupoMenu.Concat(produtosReferencia).Distinct()).ToListEmptyWhenNull();

            var grupos = GetCollection<GrupoMenu>().Find(x => x.Ativo).ToList();

            var tabelasPrecos = GetCollection<TabelaPreco>()
                .Find(Builders<TabelaPreco>.Filter.In(x => x.Id,
                    listaMenu.Select(x => x.Ifood?.TabelaPrecoReferencia))).ToList();

            var tabelasPrecosGrupoMenu = GetCollection<TabelaPreco>().Find(
                    Builders<TabelaPreco>.Filter.In(x => x.Id,
                        listaMenu.SelectMany(x => x.ItensMenuRapido).SelectMany(t => t.GruposMenu)
                            .Select(y => y.TabelaPrecoReferencia)))
                .ToList();

            var tabelas = tabelasPrecos.Union(tabelasPrecosGrupoMenu).Distinct();

            // No visibility filtering here, so hidden items remain in each menu.
            foreach (var menu in listaMenus)
            {
                menu.PreencherTabelasPreco(tabelas);
                menu.PreencherProdutoEmpresa(produtosEmpresaLista);
                menu.PreencherGrupos(grupos);
            }

            var ordemProdutos = GetCollection<OrdemMenuRapido>()
                .Find(x => x.EmpresaReferencia.Equals(ObjectId.Parse(idEmpresa))).FirstOrDefault();

            if (ordemProdutos == null)
            {
                return listaMenus;
            }

            return ordemProdutos.Ordenar(listaMenus).ToListEmptyWhenNull();
        }


        /// <summary>
        /// Full load for the site: versao is TimeSpan.Zero, so there is no version cut, and null
        /// menusReferencia keeps every active menu.
        /// </summary>
        public virtual IEnumerable<MenuRapido> ObterParaSite(string idEmpresa)
        {
            return ObterMenus(idEmpresa, TimeSpan.Zero, null);
        }

        /// <summary>
        /// Delivery read. It keeps the company's menus that are active and marked
        /// MostrarDeliveryOnline. When idMenu is given, it also narrows to that menu's Id.
        /// </summary>
        public IEnumerable<MenuRapido> ObterMenusDeliveryOnline(string idEmpresa, string idMenu = null)
        {
            // filterId is always built, but it only joins the filter when idMenu is non-empty.
            var filterId = Builders<MenuRapido>.Filter.Where(x => x.Id.Equals(HelperObjectId.TryParseReferencia(idMenu)));
            var filterAtivo = Builders<MenuRapido>.Filter.Where(x => x.Ativo);
            var filterReferenciaEmpresa =
                Builders<MenuRapido>.Filter.Eq(x => x.EmpresaReferencia, ObjectId.Parse(idEmpresa));
            var filterMenuVisivelDelivery =
                Builders<MenuRapido>.Filter.Where(x => x.MostrarDeliveryOnline);
            var filter = string.IsNullOrEmpty(idMenu)
                ? Builders<MenuRapido>.Filter.And(filterReferenciaEmpresa, filterMenuVisivelDelivery, filterAtivo)
                : Builders<MenuRapido>.Filter.And(filterReferenciaEmpresa, filterMenuVisivelDelivery, filterId,
                    filterAtivo);

            // The same printer lookup and unwind as the other reads, so menus without a printer
            // still come back.
            var listaMenu = Collection.Aggregate()
                .Match(filter)
                .Lookup(AggregateEx.CollectionName<Impressora>(),
                    "ImpressoraReferencia", "_id",
                    "Impressora")
                .Unwind("Impressora",
                    new AggregateUnwindOptions<MenuRapido> { PreserveNullAndEmptyArrays = true })
                .As<MenuRapido>()
                .ToList();


            var tabelasPrecos = GetCollection<TabelaPreco>()
                .Find(Builders<TabelaPreco>.Filter.In(x => x.Id,
                    listaMenu.Select(x => x.Ifood?.TabelaPrecoReferencia))).ToList();

            var tabelasPrecosGrupoMenu = GetCollection<TabelaPreco>().Find(
                    Builders<TabelaPreco>.Filter.In(x => x.Id,
                        listaMenu.SelectMany(x => x.ItensMenuRapido).SelectMany(t => t.GruposMenu)
                            .Select(y => y.TabelaPrecoReferencia)))
                .ToList();

            var tabelas = tabelasPrecos.Union(tabelasPrecosGrupoMenu).Distinct();

            // Here every matched menu takes part, because there is no menusReferencia narrowing
            // step.
            var produtosReferencia = listaMenu.SelectMany(x => x.ItensMenuRapido.Select(y => y.ProdutoEmpresaReferencia))
                .ToListEmptyWhenNull();
            var produtosReferenciaGrupoMenu =
                listaMenu.SelectMany(x =>
                    x.ItensMenuRapido.SelectMany(y => y.GruposMenu).SelectMany(i => i.ObterProdutosEmpresaReferencia())).ToListEmptyWhenNull();

            var produtosEmpresaLista = _produtoServicoEmpresaRepositoryRead
                .AggregateInSyncSemTributacoesUf(produtosReferenciaGrupoMenu.Concat(produtosReferencia).Distinct()).ToListEmptyWhenNull();

            var grupos = GetCollection<GrupoMenu>().Find(x => x.Ativo).ToList();

            foreach (var menu in listaMenu)
            {
                // The fills run in a different order from the other reads: price tables, then
                // groups, then products.
                menu.PreencherTabelasPreco(tabelas);
                menu.PreencherGrupos(grupos);
                menu.PreencherProdutoEmpresa(produtosEmpresaLista);

                // InicializarConfiguracao runs only for menus with no Ifood. It comes after the
                // fills, so those menus were filled while Ifood was still null.
                if (HelperObject.IsNull(menu.Ifood))
                {
                    menu.InicializarConfiguracao();
                }
            }

            var ordemProdutos = GetCollection<OrdemMenuRapido>()
                .Find(x => x.EmpresaReferencia.Equals(ObjectId.Parse(idEmpresa))).FirstOrDefault();

            if (ordemProdutos == null)
            {
                return listaMenu;
            }

            // The ordered result goes through ToListEmptyWhenNull, in the same way as the other
            // two readers.
            return ordemProdutos.Ordenar(listaMenu).ToListEmptyWhenNull();
        }
    }
}
