/*
 * Splits payment-type totals of outgoing movements among sellers. ObterNomesVendedores resolves
 * seller names for every movement in one repository read. ObterRateiosPorVendedor turns one
 * movement's non-cancelled items into per-seller fractions, naming each seller through
 * ObterNomeVendedor with that dictionary. RatearPorVendedor applies those fractions to one
 * payment-type total, producing one copy per seller.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    /// <summary>
    /// Classe de Application para Movimentacao Saida Relatorio (Resumo por Movimentaçao)
    /// </summary>
    public partial class MovimentacaoSaidaRelatorioAppService : IMovimentacaoSaidaRelatorioAppService
    {
        /// <summary>
        /// Gathers distinct non-empty seller references from all items of all movements, cancelled
        /// ones included. Grouping by Id keeps the first person if the repository returns
        /// duplicates, so ToDictionary cannot fail on a repeated key.
        /// </summary>
        private Dictionary<MongoDB.Bson.ObjectId, string> ObterNomesVendedores(IEnumerable<Movimentacao> movimentacoes)
        {
            var vendedoresReferencias = movimentacoes
                .SelectMany(x => x.Itens.ToListEmptyWhenNull())
                .Select(x => x.VendedorReferencia)
                .Where(x => !x.IsDefaultOrEmpty())
                .Distinct()
                .ToListEmptyWhenNull();

            // With no references the repository is not queried and an empty dictionary is
            // returned.
            if (vendedoresReferencias.Any())
            {
                return _pessoaRepositoryRead.GetIn(x => x.Id, vendedoresReferencias)
                    .GroupBy(x => x.Id)
                    .ToDictionary(x => x.Key, x => x.First().Nome.ToStringEmptyWhenNull());
            }

            return new Dictionary<MongoDB.Bson.ObjectId, string>();
        }

        private static IList<RateioVendedorEspecie> ObterRateiosPorVendedor(
            Movimentacao movimentacao,
            Dictionary<MongoDB.Bson.ObjectId, string> nomesVendedores,
            string vendedorReferencia)
        {
            // Only non-cancelled items take part in the split; items with an empty reference form
            // their own group, named VendedorNaoInformado.
            var itensSemCancelamento = movimentacao.Itens.ToListEmptyWhenNull()
                .Where(x => !x.Cancelado).ToListEmptyWhenNull();

            var vendedores = itensSemCancelamento
                .GroupBy(x => x.VendedorReferencia)
                .Select(x => new
                {
                    Referencia = x.Key,
                    NomeVendedor = ObterNomeVendedor(
                        nomesVendedores,
                        x.Key,
                        x.Select(y => y.To<IItemSaidaProduto>()?.Vendedor?.Nome)
                            .FirstOrDefault(y => !string.IsNullOrEmpty(y))),
                    Total = x.Sum(y => y.TotalLiquido)
                })
                .ToListEmptyWhenNull();

            // Counted before the filter so the equal-share fallback divides by every seller of the
            // movement: with 3 sellers, a filter to one and a zero total, that seller gets 1/3.
            var quantidadeVendedores = vendedores.Count;

            // Keeps only the requested seller; its factor is still relative to the whole movement
            // total.
            if (!string.IsNullOrEmpty(vendedorReferencia))
            {
                vendedores = vendedores.Where(x => x.Referencia.Equals(vendedorReferencia.TryParseReferencia()))
                    .ToListEmptyWhenNull();
            }

            if (!vendedores.Any())
            {
                // The filter matched no seller, so this movement contributes nothing.
                if (!string.IsNullOrEmpty(vendedorReferencia))
                {
                    return new List<RateioVendedorEspecie>();
                }

                // No non-cancelled items: the whole value goes to the not-informed seller.
                return new List<RateioVendedorEspecie>
                {
                    new RateioVendedorEspecie
                    {
                        Vendedor = VendedorNaoInformado,
                        Fator = 1m
                    }
                };
            }

            var totalItens = itensSemCancelamento.Sum(x => x.TotalLiquido);

            // Proportional split: seller A with 60 and seller B with 40 out of 100 get 0.6 and
            // 0.4.
            if (totalItens > 0)
            {
                return vendedores.Select(x => new RateioVendedorEspecie
                {
                    Vendedor = x.NomeVendedor,
                    Fator = x.Total / totalItens
                })
                    .ToListEmptyWhenNull();
            }

            // A zero or negative total falls back to equal shares.
            return vendedores.Select(x => new RateioVendedorEspecie
            {
                Vendedor = x.NomeVendedor,
                Fator = 1m / quantidadeVendedores
            })
                .ToListEmptyWhenNull();
        }

        /// <summary>
        /// Name priority: empty reference gives VendedorNaoInformado, then the repository name,
        /// then the name recorded on the item, then VendedorNaoInformado.
        /// </summary>
        private static string ObterNomeVendedor(
            Dictionary<MongoDB.Bson.ObjectId, string> nomesVendedores,
            MongoDB.Bson.ObjectId vendedorReferencia,
            string nomeHistorico)
        {
            if (vendedorReferencia.IsDefaultOrEmpty())
            {
                return VendedorNaoInformado;
            }

            string nome;
            if (nomesVendedores.TryGetValue(vendedorReferencia, out nome) &&
                !string.IsNullOrEmpty(nome))
            {
                return nome;
            }

            if (!string.IsNullOrEmpty(nomeHistorico))
            {
                return nomeHistorico;
            }

            return VendedorNaoInformado;
        }

        private static IEnumerable<TotalizacaoEspecieDto> RatearPorVendedor(
            TotalizacaoEspecieDto especie,
            IList<RateioVendedorEspecie> rateios)
        {
            var especiesRateadas = new List<TotalizacaoEspecieDto>();
            decimal totalRateado = 0;

            for (int i = 0; i < rateios.Count; i++)
            {
                // Each share is rounded to two decimals, and with more than one rateio the last
                // takes the remainder so the parts sum to especie.Valor: 100 at 1/3 each gives
                // 33.33, 33.33, 33.34. A single rateio is only rounded, so a filtered seller with
                // factor 0.6 of 100 gets 60.00.
                var valorRateado = rateios.Count > 1 && i == rateios.Count - 1
                    ? especie.Valor - totalRateado
                    : HelperDecimal.ArredondarParaDuasCasasDecimais(especie.Valor * rateios[i].Fator);

                totalRateado += valorRateado;

                // Copies every other field of the original total and sets only the value and
                // seller.
                especiesRateadas.Add(new TotalizacaoEspecieDto
                {
                    Codigo = especie.Codigo,
                    Descricao = especie.Descricao,
                    DescricaoBandeira = especie.DescricaoBandeira,
                    Valor = valorRateado,
                    Vendedor = rateios[i].Vendedor,
                    Data = especie.Data,
                    Debito = especie.Debito,
                    NumeroParcelas = especie.NumeroParcelas
                });
            }

            return especiesRateadas;
        }
    }
}
