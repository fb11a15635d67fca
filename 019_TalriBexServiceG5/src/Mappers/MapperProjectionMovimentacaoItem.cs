/*
 * Builds MovimentacaoItem objects from joined query rows, where position 0 of each Object[] row
 * holds a MovimentacaoItem and the other positions hold related data. Map first turns the whole
 * row set into lookups of child records keyed by id: DecImp entries with their additions, grades,
 * serials, lots, LMC sales with their Abastecimento, LMC purchases, and NaturezaReceita. It then
 * handles one row per distinct item in parallel. Each item gets its totals from MapTotalizacao and
 * its child lists from the lookups. Items under 0.01 in quantity or total, and items whose mapping
 * throws, are left out of the result.
 */
namespace TalriBex.ServiceG5.Mappers
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Threading.Tasks;
    using TalriBex.Dapper.Framework.Mapper;
    using TalriBex.Framework.Errors;
    using TalriBex.Framework.Helpers;
    using TalriBex.ServiceG5.Mappers.Base.MovimentacoesItens;
    using TalriBex.ServiceG5.Objects.Movimentacoes;
    using TalriBex.ServiceG5.Objects.Postos;
    using TalriBex.ServiceG5.Objects.Tributacoes.Federais.PisCofins;

    public class MapperProjectionMovimentacaoItem : MapperProjection<MovimentacaoItem>
    {
        /// <summary>
        /// Each child mapper is created once in the constructor and reused on every Map call, and
        /// each one reads its own entity type out of the same row set.
        /// </summary>
        private readonly MapperProjectionMovimentacaoItemDecImp _mapperProjectionMovimentacaoItemDecImp;
        private readonly MapperProjectionMovimentacaoItemDecImpAdicao _mapperProjectionMovimentacaoItemDecImpAdicao;
        private readonly MapperProjectionMovimentacaoItemGrade _mapperProjectionMovimentacaoItemGrade;
        private readonly MapperProjectionMovimentacaoItemSerial _mapperProjectionMovimentacaoItemSerial;
        private readonly MapperProjectionMovimentacaoItemLote _mapperProjectionMovimentacaoItemLote;
        private readonly MapperProjectionItemLmcVenda _mapperProjectionItemLmcVenda;
        private readonly MapperProjectionItemLmcCompra _mapperProjectionItemLmcCompra;
        private readonly MapperProjectionAbastecimento _mapperProjectionAbastecimento;
        private readonly MapperProjectionNaturezaReceita _mapperProjectionNaturezaReceita;

        public MapperProjectionMovimentacaoItem()
        {
            _mapperProjectionMovimentacaoItemDecImp = new MapperProjectionMovimentacaoItemDecImp();
            _mapperProjectionMovimentacaoItemDecImpAdicao = new MapperProjectionMovimentacaoItemDecImpAdicao();
            _mapperProjectionMovimentacaoItemGrade = new MapperProjectionMovimentacaoItemGrade();
            _mapperProjectionMovimentacaoItemSerial = new MapperProjectionMovimentacaoItemSerial();
            _mapperProjectionMovimentacaoItemLote = new MapperProjectionMovimentacaoItemLote();
            _mapperProjectionItemLmcVenda = new MapperProjectionItemLmcVenda();
            _mapperProjectionItemLmcCompra = new MapperProjectionItemLmcCompra();
            _mapperProjectionAbastecimento = new MapperProjectionAbastecimento();
            _mapperProjectionNaturezaReceita = new MapperProjectionNaturezaReceita();
        }

        /// <summary>
        /// Builds the totals block for one item from its row, adding IPI, PIS, COFINS, ICMS, ISSQN,
        /// import tax and destination-state ICMS parts. Only PIS and COFINS are null-checked, and
        /// only they are linked to a NaturezaReceita.
        /// </summary>
        private MovimentacaoItemTotalizacao MapTotalizacao(Object[] objs, ILookup<int, NaturezaReceita> naturezasReceita)
        {
            var movimentacaoItemTotalizacao = objs.To<MovimentacaoItemTotalizacao>();

            movimentacaoItemTotalizacao.MovimentacaoItemIpi = objs.To<MovimentacaoItemIpi>();

            movimentacaoItemTotalizacao.MovimentacaoItemPis = objs.To<MovimentacaoItemPis>();
            if (movimentacaoItemTotalizacao.MovimentacaoItemPis != null)
            {
                // A lookup returns an empty sequence for an id it does not hold, so an unknown
                // IdNaturezaReceita leaves NaturezaReceita null and does not throw.
                movimentacaoItemTotalizacao.MovimentacaoItemPis.NaturezaReceita = naturezasReceita[movimentacaoItemTotalizacao.MovimentacaoItemPis.IdNaturezaReceita].FirstOrDefault();
            }

            movimentacaoItemTotalizacao.MovimentacaoItemCofins = objs.To<MovimentacaoItemCofins>();
            if (movimentacaoItemTotalizacao.MovimentacaoItemCofins != null)
            {
                movimentacaoItemTotalizacao.MovimentacaoItemCofins.NaturezaReceita = naturezasReceita[movimentacaoItemTotalizacao.MovimentacaoItemCofins.IdNaturezaReceita].FirstOrDefault();
            }

            movimentacaoItemTotalizacao.MovimentacaoItemIcms = objs.To<MovimentacaoItemIcms>();

            movimentacaoItemTotalizacao.MovimentacaoItemIssqn = objs.To<MovimentacaoItemIssqn>();
            movimentacaoItemTotalizacao.MovimentacaoItemImpostoImp = objs.To<MovimentacaoItemImpostoImp>();
            movimentacaoItemTotalizacao.MovimentacaoItemIcmsUfDest = objs.To<MovimentacaoItemIcmsUfDest>();

            return movimentacaoItemTotalizacao;
        }

        /// <summary>
        /// Groups the additions by their parent DecImp id, passes each DecImp to its mapper's Map
        /// with its own additions, and then keys the results by item id. A DecImp with no additions
        /// gets an empty list.
        /// </summary>
        private ILookup<int, MovimentacaoItemDecImp> MapImportacoes(IEnumerable<Object[]> allObjs)
        {
            var itensImportacoesAdicao = _mapperProjectionMovimentacaoItemDecImpAdicao.Get(allObjs).ToLookup(i => i.MovimentacaoItemDecImpId);

            return _mapperProjectionMovimentacaoItemDecImp.Get(allObjs)
                .Select(itemImportacao => _mapperProjectionMovimentacaoItemDecImp.Map(itemImportacao, itensImportacoesAdicao[itemImportacao.Id].ToList())).ToLookup(i => i.MovimentacaoItemId);
        }

        private ILookup<int, MovimentacaoItemGrade> MapGrades(IEnumerable<Object[]> allObjs)
        {
            return _mapperProjectionMovimentacaoItemGrade.Get(allObjs).ToLookup(g => g.MovimentacaoItemId);
        }

        private ILookup<int, MovimentacaoItemSerial> MapSeriais(IEnumerable<Object[]> allObjs)
        {
            return _mapperProjectionMovimentacaoItemSerial.Get(allObjs).ToLookup(g => g.MovimentacaoItemId);
        }

        private ILookup<int, MovimentacaoItemLote> MapLotes(IEnumerable<Object[]> allObjs)
        {
            return _mapperProjectionMovimentacaoItemLote.Get(allObjs).ToLookup(g => g.MovimentacaoItemId);
        }

        /// <summary>
        /// Abastecimento records are keyed by their own Id so that each LMC sale can be given its
        /// Abastecimento through AbastecimentoId. When no Abastecimento matches, null is passed to
        /// Map.
        /// </summary>
        private ILookup<int, MovimentacaoItemLmcVenda> MapLcmsVendas(IEnumerable<Object[]> allObjs)
        {
            var abastecimentos = _mapperProjectionAbastecimento.Get(allObjs).ToLookup(a => a.Id);

            return _mapperProjectionItemLmcVenda.Get(allObjs)
                .Select(lmcVenda => _mapperProjectionItemLmcVenda.Map(lmcVenda, abastecimentos[lmcVenda.AbastecimentoId].FirstOrDefault()))
                .ToLookup(g => g.MovimentacaoItemId);
        }

        private ILookup<int, MovimentacaoItemLmcCompra> MapLcmsCompras(IEnumerable<Object[]> allObjs)
        {
            return _mapperProjectionItemLmcCompra.Get(allObjs).ToLookup(g => g.MovimentacaoItemId);
        }

        /// <summary>
        /// The order of the returned list follows thread completion, not the order of the input
        /// rows.
        /// </summary>
        public override IEnumerable<MovimentacaoItem> Map(IEnumerable<Object[]> allObjs)
        {
            var movimentacoesItens = new List<MovimentacaoItem>();

            // All lookups are built over the full row set before the parallel loop, so the loop
            // only reads them. Rows repeated by the joins still add every child record here.
            var naturezasReceita = _mapperProjectionNaturezaReceita.Get(allObjs).ToLookup(x => x.Id);
            var importacoes = MapImportacoes(allObjs);
            var grades = MapGrades(allObjs);
            var seriais = MapSeriais(allObjs);
            var lotes = MapLotes(allObjs);
            var lmcsVenda = MapLcmsVendas(allObjs);
            var lmcsCompra = MapLcmsCompras(allObjs);

            // Joins repeat an item once per child row, so the rows are grouped by item id and only
            // the first row of each group is mapped. The children come from the lookups, so none
            // are lost.
            Parallel.ForEach(allObjs.GroupBy(movimentacaoItem => ((MovimentacaoItem) movimentacaoItem[0]).Id).Select(x => x.FirstOrDefault()), (objs) =>
            {
                try
                {
                    var movimentacaoItem = objs.To<MovimentacaoItem>();

                    // An item with quantity below 0.01, including zero or negative quantities, is
                    // dropped before any further mapping.
                    if (movimentacaoItem.Quantidade < 0.01M) return;

                    movimentacaoItem.MovimentacaoItemHistorico = objs.To<MovimentacaoItemHistorico>();
                    movimentacaoItem.MovimentacaoItemTabelaPreco = objs.To<MovimentacaoItemTabelaPreco>();
                    movimentacaoItem.Cfop = objs.To<Objects.Cfops.Cfop>();
                    movimentacaoItem.MovimentacaoItemTotalizacao = MapTotalizacao(objs, naturezasReceita);

                    // A stored TotalBruto of zero is replaced by price times quantity. For
                    // example, Preco 2.50 and Quantidade 4 give a TotalBruto of 10.00.
                    if (movimentacaoItem.MovimentacaoItemTotalizacao.TotalBruto == decimal.Zero)
                        movimentacaoItem.MovimentacaoItemTotalizacao.TotalBruto = movimentacaoItem.Preco * movimentacaoItem.Quantidade;

                    movimentacaoItem.MovimentacoesItemDecImp = importacoes[movimentacaoItem.Id].ToList();
                    movimentacaoItem.MovimentacoesItemGrade = grades[movimentacaoItem.Id].ToList();
                    movimentacaoItem.MovimentacoesItemSerial = seriais[movimentacaoItem.Id].ToList();
                    movimentacaoItem.MovimentacoesItemLote = lotes[movimentacaoItem.Id].ToList();
                    movimentacaoItem.MovimentacoesItemLmcVenda = lmcsVenda[movimentacaoItem.Id].ToList();
                    movimentacaoItem.MovimentacoesItemLmcCompra = lmcsCompra[movimentacaoItem.Id].ToList();

                    // This check runs after the children have been attached, so an item with a
                    // Total below 0.01 is dropped even though its details were built.
                    if (movimentacaoItem.MovimentacaoItemTotalizacao.Total < 0.01M) return;

                    // List<T> is not thread-safe, so additions from the parallel workers are
                    // serialized on the list itself.
                    lock (movimentacoesItens)
                    {
                        movimentacoesItens.Add(movimentacaoItem);
                    }
                }
                catch (Exception ex)
                {
                    // A failing item is logged with its row and skipped. The loop carries on and
                    // the failure does not reach the caller.
                    ErrorInfo.AdicionarLog("Movimentacao", ex.GetBaseException().Message, objs);
                }
            });

            return movimentacoesItens;
        }
    }
}
