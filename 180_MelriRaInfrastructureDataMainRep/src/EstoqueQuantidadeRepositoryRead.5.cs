/*
 * Computes a stock balance summary for one stock reference by loading every quantity document
 * linked to it from MongoDB once and then totalling subsets of that list in memory. Each figure is
 * selected by the runtime type of the document and, for some types, by a flag or by the sign of
 * the quantity. The totals are passed positionally into an EstoqueQuantidadeMovimentadaSaldo, so
 * the argument order must follow that constructor.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques.Quantidades;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core;
using MongoDB.Bson;
using MongoDB.Driver;
using System;
using System.Linq;

namespace MelriRa.Infrastructure.Data.Main.Repositories
{
    public partial class EstoqueQuantidadeRepositoryRead : RepositoryRead<EstoqueQuantidade>, IEstoqueQuantidadeRepositoryRead
    {
        public EstoqueQuantidadeMovimentadaSaldo ObterQuantidadeMovimentadaSaldo(string estoqueReferencia)
        {
            // An empty or whitespace reference returns the zero balance without querying the
            // database.
            if (String.IsNullOrWhiteSpace(estoqueReferencia))
                return new EstoqueQuantidadeMovimentadaSaldoZero();

            // ObjectId.Parse throws a FormatException when the text is not a valid ObjectId, so a
            // malformed non-blank reference fails here.
            var idEstoqueReferencia = ObjectId.Parse(estoqueReferencia);

            // This is the only database read; every total below works on this in-memory list.
            var quantidadesEstoqueReferencia = Collection
                .OfType<EstoqueQuantidade>()
                .AsQueryable()
                .Where(x => x.EstoqueReferenciaParent.Equals(idEstoqueReferencia))
                .ToListEmptyWhenNull();

            // Movimentado -> Entrada
            var movimentadoEntrada = (from quantidade in quantidadesEstoqueReferencia.OfType<EstoqueQuantidadeMovimentacaoEntrada>().Where(x => !x.Conversao)
                                      group quantidade by quantidade.EstoqueReferenciaParent into quantidades
                                      select new
                                      {
                                          // Every document already shares the same parent, so the
                                          // grouping yields at most one group. FirstOrDefault is
                                          // null when there are no non-conversion entries, which
                                          // the null-coalescing in the return turns into 0.
                                          Total = quantidades.Sum(x => x.TotalLiquido),
                                          Quantidade = quantidades.Sum(x => x.Quantidade)
                                      }).FirstOrDefault();

            // Movimentado -> Saída
            var movimentadoSaida = (from quantidade in quantidadesEstoqueReferencia.OfType<EstoqueQuantidadeMovimentacaoSaida>().Where(x => !x.Conversao)
                                    group quantidade by quantidade.EstoqueReferenciaParent into quantidades
                                    select new
                                    {
                                        Total = quantidades.Sum(x => x.TotalLiquido),
                                        Quantidade = quantidades.Sum(x => x.Quantidade)
                                    }).FirstOrDefault();

            // Removes these types before the exactness check on the next line, so their presence
            // cannot zero that total.
            var quantidadesFiltradas = quantidadesEstoqueReferencia.Where(x => !(x is EstoqueQuantidadeTipo) && !(x is EstoqueQuantidadeComposicao) && !(x is EstoqueQuantidadeCombustivel) && !(x is EstoqueQuantidadeAjusteVasilhame)).OrderBy(x => x.Id).ToListEmptyWhenNull();
            // Counts only when every remaining item is exactly the base type. For example, base
            // quantities 5 and 3 give 8, but adding one subclass item gives 0. An empty list gives
            // 0 because All is true and the sum is 0.
            var retornoConcluido = quantidadesFiltradas.All(x => x.IsExactlyObject<EstoqueQuantidade>()) ? quantidadesFiltradas.Sum(x => x.Quantidade) : 0;
            // Uses an exact type match here, unlike the `is` checks below, which also match
            // derived types.
            var reservas = quantidadesEstoqueReferencia.Where(x => x.IsExactlyObject<EstoqueQuantidadeReserva>()).Select(x => x.Quantidade).Sum();
            var reservaProducao = quantidadesEstoqueReferencia.Where(x => x is EstoqueQuantidadeReservaProducao).Select(x => x.Quantidade).Sum();
            var saidasCombustiveis = quantidadesEstoqueReferencia.Where(x => x is EstoqueQuantidadeCombustivelSaida).Select(x => x.Quantidade).Sum();
            var retornosCombustiveis = quantidadesEstoqueReferencia.Where(x => x is EstoqueQuantidadeCombustivpelriNorno).Select(x => x.Quantidade).Sum();
            var composicoes = quantidadesEstoqueReferencia.Where(x => x is EstoqueQuantidadeComposicao).Select(x => x.Quantidade).Sum();

            var quantidadesOrdemProducao = quantidadesEstoqueReferencia.OfType<EstoqueQuantidadeOrdemProducao>().ToListEmptyWhenNull();
            // Order-production documents are split four ways by entry or exit and by the
            // Desmontado flag.
            var producoesEmAberto = quantidadesOrdemProducao.Where(x => x is EstoqueQuantidadeOrdemProducaoEntrada && !x.Desmontado).Sum(x => x.Quantidade);
            var consumosOrdemProducao = quantidadesOrdemProducao.Where(x => x is EstoqueQuantidadeOrdemProducaoSaida && !x.Desmontado).Sum(x => x.Quantidade);
            var consumosDesmontados = quantidadesOrdemProducao.Where(x => x is EstoqueQuantidadeOrdemProducaoSaida && x.Desmontado).Sum(x => x.Quantidade);
            var desmontesOrdemProducao = quantidadesOrdemProducao.Where(x => x is EstoqueQuantidadeOrdemProducaoEntrada && x.Desmontado).Sum(x => x.Quantidade);

            // Manual adjustments are split by sign. Zero quantities fall in neither total, and the
            // exit total keeps its negative sign.
            var entradasManuais = quantidadesEstoqueReferencia.OfType<EstoqueQuantidadeAjusteManual>().Where(x => x.Quantidade > 0).Sum(x => x.Quantidade);
            var saidasManuais = quantidadesEstoqueReferencia.OfType<EstoqueQuantidadeAjusteManual>().Where(x => x.Quantidade < 0).Sum(x => x.Quantidade);
            var ajustesVasilhame = quantidadesEstoqueReferencia.OfType<EstoqueQuantidadeAjusteVasilhame>().Sum(x => x.Quantidade);

            // The entry quantity adds the vessel adjustments to the non-conversion entries, while
            // the entry total value does not.
            return new EstoqueQuantidadeMovimentadaSaldo(
                movimentadoEntrada?.Total ?? 0,
                movimentadoSaida?.Total ?? 0,
                reservas,
                reservaProducao,
                saidasCombustiveis,
                retornosCombustiveis,
                composicoes,
                idEstoqueReferencia,
                (movimentadoEntrada?.Quantidade ?? 0) + ajustesVasilhame,
                movimentadoSaida?.Quantidade ?? 0,
                retornoConcluido,
                producoesEmAberto,
                consumosOrdemProducao,
                consumosDesmontados,
                desmontesOrdemProducao,
                entradasManuais,
                saidasManuais);
        }
    }
}
