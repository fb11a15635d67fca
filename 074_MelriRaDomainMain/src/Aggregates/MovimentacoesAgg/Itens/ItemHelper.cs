/*
 * Spreads a money amount over a set of items. The items are grouped by tax rate and tax
 * description, and each group gets a share in proportion to its product value. Each group's share
 * is then split among its items the same way, and the cents lost to truncation or rounding go to
 * one item per group and to one item overall. The caller's getter and setter delegates choose
 * which field is read and written. Two smaller helpers number items in order and stamp one date
 * and time on every item.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Right;
using MoreLinq;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    public static class ItemHelper
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Ratear<T>(this IEnumerable<T> itens, Func<T, decimal> actionSomaValor, Action<T, decimal> actionSetar, decimal valor) where T : IItem
        {
            // A null sequence becomes an empty list, so the method returns without setting
            // anything.
            var itensEmLista = itens.ToListEmptyWhenNull();
            if (!itensEmLista.Any())
            {
                return;
            }

            // Items that are not IItemDocumentoAuxiliar all fall into one group with rate 0 and
            // the "SemTributacao" description.
            var gruposPorAliquota = itensEmLista.GroupBy(x => new { Aliquota = x.Is<IItemDocumentoAuxiliar>() ? x.To<IItemDocumentoAuxiliar>().Aliquota : 0, Tributacao = x.Is<IItemDocumentoAuxiliar>() ? x.To<IItemDocumentoAuxiliar>().Tributacao.RetornarDescricao() : "SemTributacao" });
            var totalBruto = itensEmLista.Sum(item => item.ObterValorProduto());
            // Returning here avoids dividing by zero when the percentage is computed.
            if (totalBruto == 0)
            {
                return;
            }

            // The percentage is truncated to two decimals. Example: valor 10 over a total of 300
            // gives 3.333…, which becomes 3.33. A group worth 200 then gets 200 × 0.0333 = 6.66.
            var percentualRateio = (valor * 100 / totalBruto).TruncarDuasCasasDecimais();

            var aliquotas = gruposPorAliquota.Select(itensPorAliquota =>
            {
                var subTotalBrutoAliquota = itensPorAliquota.Sum(item => item.ObterValorProduto());
                var valorRatear = (subTotalBrutoAliquota * (percentualRateio / 100)).TruncarDuasCasasDecimais();

                foreach (var item in itensPorAliquota)
                {
                    if (item.Quantidade != 0)
                    {
                        // A zero subtotal is replaced by 1 to avoid dividing by zero, so the
                        // proportion becomes valorRatear itself.
                        if (subTotalBrutoAliquota == 0)
                        {
                            subTotalBrutoAliquota = 1;
                        }

                        var valorBruto = item.ObterValorProduto();
                        // Example: with valorRatear 6.66 and a subtotal of 200, an item worth 150
                        // gets 150 × 0.0333 = 4.995, truncated to 4.99.
                        var proporcao = valorRatear / subTotalBrutoAliquota;
                        var valorItem = (valorBruto * proporcao).TruncarDuasCasasDecimais();
                        actionSetar(item, valorItem);
                    }
                }

                // The sum reads every item in the group through actionSomaValor, including items
                // with zero quantity that were not set above. The remainder goes to the item with
                // the largest TotalBruto so the group adds up to valorRatear.
                var diferenca = valorRatear - itensPorAliquota.Sum(actionSomaValor);
                var itemMaior = itensPorAliquota.MaxBy(item => item.TotalBruto);

                actionSetar(itemMaior, actionSomaValor(itemMaior) + diferenca);

                return new { Aliquota = itensPorAliquota.Key, Valor = valorRatear, Itens = itensPorAliquota.Select(x => x) };
            }).ToList();

            // Group shares were truncated, so they can add up to less than valor, for example 10 −
            // (6.66 + 3.33) = 0.01. That gap goes to the largest item of the group with the
            // largest share.
            var diferencaAliquotas = valor - aliquotas.Sum(aliquota => aliquota.Valor);
            var ultimaAliquota = aliquotas.MaxBy(aliquota => aliquota.Valor);

            var itenUltimaAliquota = ultimaAliquota.Itens.MaxBy(item => item.TotalBruto);
            actionSetar(itenUltimaAliquota, actionSomaValor(itenUltimaAliquota) + diferencaAliquotas);
        }

        /// <summary>
        /// Product value is the net total, minus the typed discount, plus the typed other expenses.
        /// Every proportion in this class is based on it.
        /// </summary>
        private static decimal ObterValorProduto<T>(this T item) where T : IItem => item.TotalLiquido - item.DescontoDigitado + item.OutrasDespesasDigitado;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RatearDesconto<T>(this IEnumerable<T> itens, Func<T, decimal> actionSomaValor, Action<T, decimal> actionSetar, decimal valor) where T : IItem
        {
            // Only items with a positive TotalBruto take part. Service output items take part only
            // when they allow a discount.
            var itensEmLista = itens.ToListEmptyWhenNull().Where(item => item.TotalBruto > 0 && (item.IsNot<IItemDocumentoFiscalServicoSaida>() || item.To<IItemDocumentoFiscalServicoSaida>().PermiteDesconto)).ToListEmptyWhenNull();
            if (!itensEmLista.Any())
            {
                return;
            }

            var gruposPorAliquota = itensEmLista.GroupBy(x => new { Aliquota = x.Is<IItemDocumentoAuxiliar>() ? x.To<IItemDocumentoAuxiliar>().Aliquota : 0, Tributacao = x.Is<IItemDocumentoAuxiliar>() ? x.To<IItemDocumentoAuxiliar>().Tributacao.RetornarDescricao() : "SemTributacao" });
            var totalBruto = itensEmLista.Sum(item => item.ObterValorProduto());
            if (totalBruto == 0)
            {
                return;
            }

            // Unlike Ratear, this percentage is not truncated, and each group's share is rounded
            // rather than truncated.
            var percentualDesconto = valor * 100 / totalBruto;

            var aliquotas = gruposPorAliquota.Select(itensPorAliquota =>
            {
                var subTotalBrutoAliquota = itensPorAliquota.Sum(item => item.ObterValorProduto());
                var valorRatear = (subTotalBrutoAliquota * (percentualDesconto / 100)).ArredondarParaDuasCasasDecimais();

                foreach (var item in itensPorAliquota)
                {
                    if (item.Quantidade != 0)
                    {
                        if (subTotalBrutoAliquota == 0)
                        {
                            subTotalBrutoAliquota = 1;
                        }

                        var valorBruto = item.ObterValorProduto();
                        var proporcao = valorRatear / subTotalBrutoAliquota;
                        var valorItem = (valorBruto * proporcao).TruncarDuasCasasDecimais();

                        var itemDocumentoAuxiliarSaida = item.To<IItemDocumentoAuxiliarSaida>();
                        // The discount limit checks run only when LimiteDesconto is positive.
                        if (itemDocumentoAuxiliarSaida?.LimiteDesconto > 0)
                        {
                            // An authorized item whose typed discount has already reached its
                            // limit is skipped and keeps its current value.
                            if (item.Autorizacoes.Any(x => x.Direito.Valor == Direitos.bPermitirVenderAcimaDoLimiteDeDesconto) && item.DescontoDigitado >= item.ValorLimiteDesconto)
                            {
                                continue;
                            }
                            else if (valorItem + item.DescontoDigitado >= item.ValorLimiteDesconto)
                            {
                                if (item.Autorizacoes.Any(x => x.Direito.Valor == Direitos.bPermitirVenderAcimaDoLimiteDeDesconto))
                                {
                                    actionSetar(item, valorItem.TruncarDuasCasasDecimais());
                                    continue;
                                }

                                var valorRestanteDesconto = item.ValorLimiteDesconto - item.DescontoDigitado;
                                actionSetar(item, valorRestanteDesconto.TruncarDuasCasasDecimais());
                                continue;
                            }
                        }

                        actionSetar(item, valorItem);
                    }
                }

                // The remainder is measured through DescontoProporcional, so the values written by
                // actionSetar have to show up there for the group to balance.
                var diferenca = valorRatear - itensPorAliquota.Sum(x => x.DescontoProporcional);
                var itemMaior = itensPorAliquota.MaxBy(item => item.ValorRestanteDesconto);

                // The item with the most remaining room takes the remainder, but never more than
                // its ValorRestanteDesconto.
                if (itemMaior.ValorRestanteDesconto >= diferenca)
                {
                    actionSetar(itemMaior, itemMaior.DescontoProporcional + diferenca);
                }
                else
                {
                    actionSetar(itemMaior, itemMaior.DescontoProporcional + itemMaior.ValorRestanteDesconto);
                }

                return new { AliquotaTributacao = itensPorAliquota.Key, Desconto = itensPorAliquota.Sum(x => x.DescontoProporcional), Itens = itensPorAliquota.Select(x => x) };
            }).ToList();

            // The last remainder, measured against the requested valor, goes to the item with the
            // most remaining room across all groups, with no cap.
            var diferencaAliquotas = valor - aliquotas.Sum(aliquota => aliquota.Desconto);

            var itemMaiorAliquota = aliquotas.SelectMany(aliquota => aliquota.Itens).MaxBy(item => item.ValorRestanteDesconto);
            actionSetar(itemMaiorAliquota, itemMaiorAliquota.DescontoProporcional + diferencaAliquotas);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Numerar<T>(this IEnumerable<T> itens) where T : IItem
        {
            // Numbers start at 1 and follow the order in which the items are enumerated.
            var contador = 1;
            foreach (var item in itens)
            {
                item.SetarNumero(contador++);
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Datar<T>(this IEnumerable<T> itens, DateTime dataHora) where T : IItem
        {
            // Every item receives the same dataHora value.
            foreach (var item in itens)
            {
                item.SetarDataHora(dataHora);
            }
        }
    }
}
