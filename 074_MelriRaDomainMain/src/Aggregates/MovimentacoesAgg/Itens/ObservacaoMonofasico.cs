using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    public static class ObservacaoMonofasico
    {
        public static string ObterObservacaoMonofasico(this IItemDocumentoFiscalProduto item)
        {
            // The quantity defaults to 0 when the item is null, and it is the base (BC) printed in
            // the first two texts.
            var quantidadeTributadaItem = item?.Quantidade ?? 0;
            // The unit factor is applied only when positive: Quantidade 10 with factor 2 gives BC
            // 20, while a factor of 0 or a missing product leaves BC at 10.
            var quantidadeTributada = item?.ProdutoServico?.FatorUnidadeMedidaTributavel ?? 0;
            if (quantidadeTributada > 0)
                quantidadeTributadaItem *= quantidadeTributada;

            // This is returned empty when no block below writes to it.
            var observacao = string.Empty;

            HelperObject.ToDo<IPercentualMonofasico>(item.Percentual,
                percentualSt =>
                {
                    // This block needs a positive ad rem rate and situation code 2, otherwise it
                    // leaves the text unchanged.
                    if (!(percentualSt.PercentualAdRem > 0)) return;
                    if (!percentualSt.SituacaoTributaria.Codigo.Equals(2)) return;
                    observacao = $"ICMS monofásico próprio: BC {HelperDecimal.FormatarCampoValor(quantidadeTributadaItem, 4, 0, false)}; Alíquota: {HelperDecimal.TruncarValor(percentualSt.PercentualAdRem, 4)}; ICMS mono: {percentualSt.ValorAdRem:c2};";
                });

            HelperObject.ToDo<IPercentualMonofasicoRetido>(item.Percentual,
                percentualSt =>
                {
                    // This block goes on when either the own or the retained ad rem rate is
                    // positive, and only for situation code 15. Both parts of its text use the
                    // same base.
                    if (!(percentualSt.PercentualAdRem > 0) && !(percentualSt.PercentualAdRemRetido > 0)) return;
                    if (!percentualSt.SituacaoTributaria.Codigo.Equals(15)) return;
                    observacao =
                        $"ICMS monofásico próprio: BC {HelperDecimal.FormatarCampoValor(quantidadeTributadaItem, 4, 0, false)}; Alíquota: {HelperDecimal.TruncarValor(percentualSt.PercentualAdRem, 4)}; ICMS mono: {percentualSt.ValorAdRem:c2}; " +
                        $"ICMS monofásico sujeito a retenção: BC {HelperDecimal.FormatarCampoValor(quantidadeTributadaItem, 4, 0, false)}; Alíquota: {HelperDecimal.TruncarValor(percentualSt.PercentualAdRemRetido, 4)}; ICMS mono: {percentualSt.ValorAdRemRetido:c2};";
                });

            HelperObject.ToDo<IPercentualMonofasicoDiferido>(item.Percentual,
                percentualSt =>
                {
                    // This block has no conditions, so whenever it runs it sets the fixed deferral
                    // text.
                    observacao =
                        "ICMS monofásico sobre combustíveis diferido conforme Convênio ICMS 199/2022;";
                });

            HelperObject.ToDo<IPercentualMonofasicoRetidoAnteriormente>(item.Percentual,
                percentualSt =>
                {
                    // Only a positive previously retained rate sets this text.
                    if (!(percentualSt.PercentualAdRemRetidoAnteriormente > 0)) return;
                    observacao =
                        "ICMS monofásico sobre combustíveis cobrado anteriormente conforme Convênio ICMS 199/2022;";
                });

            return observacao;
        }
    }
}
