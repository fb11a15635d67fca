/*
 * Builds the taxpayer complementary-information text of an electronic fiscal document from its
 * items and referenced documents. Each routine filters the data it needs, computes totals or
 * rates, and appends formatted text through AdicionarInformacoesComplementaresContribuinte. The
 * routines share only the document's items, referenced documents and product total. Each writes
 * nothing when no item or referenced document matches its filter.
 */
using System;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosFiscaisReferenciados;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Interfaces;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Extensoes;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public abstract partial class DocumentoFiscalEletronico : NotaFiscal, IDocumentoFiscalEletronico, IMovimentacaoIndicadorOperacaoConsumidorFinal, IMovimentacaoIndicadorPresencaComprador
    {
        #region Rotinas de preenchimento de campos para geração da nota

        private void PreencherInformacoesIcmsMonofasico()
        {
            // Only product items whose product carries monophasic percentages take part, in both
            // the quantity base and the ICMS sum.
            var itensMonofasico = this.Itens.OfType<IItemDocumentoFiscalProduto>().Where(x => x.Produto.PercentuaisMonofasico != null).ToList();

            if (!itensMonofasico.Any())
                return;

            // The sum uses only products that themselves implement IPercentualMonofasico; other
            // filtered products add to the quantity base but not to the ICMS value.
            var quantidadeTributada = this.ObterQuantidadeTributada(itensMonofasico);
            var informacoesIcmsMonofasico = itensMonofasico.Select(x => x.Produto)
                            .OfType<IPercentualMonofasico>()
                            .Sum(x => x.ValorIcmsMonofasico);
            // The rate is the ICMS total per unit of taxed quantity, e.g. 50 over 200 litres gives
            // 0.25, printed rounded to four places.
            var aliquotaMonofasica = informacoesIcmsMonofasico / quantidadeTributada;

            this.AdicionarInformacoesComplementaresContribuinte("ICMS monofásico próprio: BC {0} litros; Alíquota: {1}; ICMS mono: {2:c2};"
                                                                .format(quantidadeTributada.format(4),
                                                                        Math.Round(aliquotaMonofasica, 4),
                                                                        informacoesIcmsMonofasico));
        }

        private void PreencherInformacoesIcmsDesoneradoDesoneras()
        {
            // SUFRAMA exit notes get no relief text at all.
            if (this is NotaFiscalEletronicaSaidaSuframa) return;

            // OfType drops products with no relief percentage, so only relieved products are
            // grouped.
            var percentuaisDesonerados = this.Itens.OfType<IItemDocumentoAuxiliarProduto>().Select(x => x.Produto.PercentualDesonerado).OfType<IPercentualDesonerado>();
            // One line is written per distinct relief motive, not per item; a null motive is
            // printed as 0.
            if (percentuaisDesonerados.Any())
                foreach (var itensAgrupadosPorMotivoDesoneracao in percentuaisDesonerados.GroupBy(

                    x => x.MotivoDesoneracaoIcmsICMS60))
                    this.AdicionarInformacoesComplementaresContribuinte("Desoneração (ICMS Motivo Desoneração {0}) - de base de cálculo e base de cálculo da substituição tributária".fixWith(itensAgrupadosPorMotivoDesoneracao.Key ?? 0));

            // Relief that affects only the tax-substitution base is handled separately with its
            // own wording; here a null motive is passed through without a fallback.
            var percentuaisDesoneradosSubstituicao = this.Itens.OfType<IItemDocumentoAuxiliarProduto>().Select(x => x.Produto.PercentualDesoneradoSubstituicao).OfType<IPercentualDesoneradoSubstituicaoTributaria>();
            if (percentuaisDesoneradosSubstituicao.Any())
                foreach (var itensAgrupadosPorMotivoDesoneracaoSubstituicao in percentuaisDesoneradosSubstituicao.GroupBy(

                    x => x.MotivoDesoneracaoIcmsIcms60))
                    this.AdicionarInformacoesComplementaresContribuinte("Desoneração (ICMS Motivo Desoneração {0}) - somente base de cálculo da substituição tributária".fixWith(itensAgrupadosPorMotivoDesoneracaoSubstituicao.Key));
        }


        private void PreencherInformacoesFunrural()
        {
            // Documents with no referenced documents skip the Funrural text.
            if (this.DocumentosFiscaisReferenciados == null) return;

            // Only the first referenced rural-producer note supplies the percentage, even when
            // several are referenced.
            var funrural = this.DocumentosFiscaisReferenciados.OfType<NotaFiscalProdutorRuralReferenciada>().FirstOrDefault();

            // A zero or missing percentage writes nothing.
            if (funrural?.PercentualFunrural != null && funrural.PercentualFunrural > 0)
            {
                // The value is the product total times the percentage over 100, e.g. 1000 at 2.3%
                // gives 23; the leading newline starts the text on its own line.
                this.AdicionarInformacoesComplementaresContribuinte("\nFunrural {0}% R$ ".fixWith(funrural.PercentualFunrural)
                    + "{0}".fixWith((this.ValorTotalProdutos * (funrural.PercentualFunrural / 100)).format()));
            }
        }

        private void PreencherInformacoesFunruralGranel()
        {
            // Same filter and computation as the liquid monophasic routine, but the text states
            // the base in kilograms.
            var itensProduto = this.Itens.OfType<IItemDocumentoFiscalProduto>().Where(x => x.Produto.PercentuaisMonofasico != null).ToList();

            if (!itensProduto.Any()) return;

            var quantidadeTributada = this.ObterQuantidadeTributada(itensProduto);

            var informacoesIcmsMonofasico = itensProduto.Select(x => x.Produto)
                            .OfType<IPercentualMonofasico>()
                            .Sum(x => x.ValorIcmsMonofasico);

            var aliquotaMonofasico = informacoesIcmsMonofasico / quantidadeTributada;

            this.AdicionarInformacoesComplementaresContribuinte("ICMS monofásico próprio: BC {0} kg; Alíquota: {1}; ICMS mono: {2:c2};"
                    .format(quantidadeTributada.format(4), Math.Round(aliquotaMonofasico, 4), informacoesIcmsMonofasico));


        }
        private void PreencherInformacoesFunruralGranelRetencao()
        {
            // Items are selected by the retention percentages instead, so a product with only own
            // monophasic data is left out here.
            var itensProduto = this.Itens.OfType<IItemDocumentoFiscalProduto>().Where(x => x.Produto.PercentuaisMonofasicoRetencao != null).ToList();

            if (!itensProduto.Any()) return;

            // One quantity base serves both the own and the retained rate.
            var quantidadeTributada = this.ObterQuantidadeTributada(itensProduto);

            // Both sums take only products implementing IPercentualMonofasicoRetido, so each rate
            // is that total over the shared base.
            var informacoesIcmsMonofasicoRet = itensProduto.Select(x => x.Produto)
                            .OfType<IPercentualMonofasicoRetido>()
                            .Sum(x => x.ValorIcmsMonofasicoRetencao);

            var aliquotaMonofasicoRetencao = informacoesIcmsMonofasicoRet / quantidadeTributada;

            var informacoesIcmsMonofasico = itensProduto.Select(x => x.Produto)
                            .OfType<IPercentualMonofasicoRetido>()
                            .Sum(x => x.ValorIcmsMonofasico);

            var aliquotaMonofasico = informacoesIcmsMonofasico / quantidadeTributada;

            // The own and retained sentences are joined into a single appended entry, own first.
            this.AdicionarInformacoesComplementaresContribuinte("ICMS monofásico próprio: BC {0} litros; Alíquota: {1}; ICMS mono: {2:c2}; "
                                                                .format(quantidadeTributada.format(4), Math.Round(aliquotaMonofasico, 4), informacoesIcmsMonofasico) +
                                                                "ICMS monofásico sujeito a retenção: BC {0} litros; Alíquota: {1}; ICMS mono: {2:c2};"
                                                                .format(quantidadeTributada.format(4), Math.Round(aliquotaMonofasicoRetencao, 4), informacoesIcmsMonofasicoRet));
        }


        #endregion
    }
}
