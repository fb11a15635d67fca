namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosSpedFiscal
{
    #region Imports

    using System;
    using System.Linq;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
    using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
    using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoC;
    using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

    using HBool = MelriRa.Infrastructure.Crosscutting.Helper.HelperBool;
    using HObject = MelriRa.Infrastructure.Crosscutting.Helper.HelperObject;

    #endregion

    public partial class ArquivoSpedFiscalBlocoC
    {
        private sealed partial class sm
        {
            #region Métodos Auxiliares

            /// <summary>
            /// Turns the tax situation code into an int so it can be matched against the configured
            /// CST/CSOSN exclusion list.
            /// </summary>
            private static int SituacaoTributariaIcms(IPercentual percentual)
            {
                return Convert.ToInt32(percentual.SituacaoTributaria);
            }

            private void PreencherValoresSt(IPercentual percentual, decimal baseCalculo, decimal valor)
            {
                var arquivo = this.ggq.ggm;
                var parametros = arquivo.parametros;
                var valorDaOperacao = parametros.ModalidadeDeDeterminacaoDaBc == ModalidadeSpedFiscal.ValorDaOperacao;

                bool escriturar;
                // Three cases decide escriturar. With a non-empty exclusion list on a third-party
                // document, all three must hold: the base comes from the operation value, the code
                // is not in the list, and EscriturarValoresIcms is set. On an own-issued document
                // only EscriturarValoresIcms counts. Otherwise only the base mode counts. Example:
                // list {60}, third-party document, code 60 gives false.
                if (parametros.CstCsosnNaoEscriturarIcms.Any() && !arquivo.emissaoPropria)
                {
                    escriturar = valorDaOperacao
                        && !HBool.In<int>(SituacaoTributariaIcms(percentual), parametros.CstCsosnNaoEscriturarIcms.ToArray())
                        && parametros.EscriturarValoresIcms;
                }
                else if (arquivo.emissaoPropria)
                {
                    escriturar = parametros.EscriturarValoresIcms;
                }
                else
                {
                    escriturar = valorDaOperacao;
                }

                // When escriturar is false both fields are written as zero, so any earlier value
                // on the record is overwritten rather than kept.
                this.registroC170.VL_BC_ICMS_ST = escriturar ? baseCalculo : decimal.Zero;
                this.registroC170.VL_ICMS_ST = escriturar ? valor : decimal.Zero;
            }

            #endregion

            internal void PreencherSubstituicaoTributaria(IPercentualSubstituicaoTributaria p)
            {
                // Ordinary substitution passes its own base and value through the same rule.
                this.PreencherValoresSt(p, p.BaseCalculo, p.Valor);
            }

            internal void PreencherGrupoIcmsSn500(IGrupoIcmsSn500 p)
            {
                // The Simples Nacional 500 group feeds the retained base and retained value into
                // the same rule.
                this.PreencherValoresSt(p, p.BaseCalculoRetido, p.ValorRetido);
            }

            internal void PreencherDesonerado(IPercentualDesonerado p)
            {
                // The exempted amount is recorded as the non-taxed discount of the item.
                this.registroC170.VL_ABAT_NT = p.Valor;
            }

            internal void PreencherAliquotaInterna(IPercentualInterno p)
            {
                var arquivo = this.ggq.ggm;

                // The rate is kept only for a substitute taxpayer or an own-issued document; in
                // every other case it is zero.
                this.registroC170.ALIQ_ICMS = arquivo.substituto || arquivo.emissaoPropria ? p.Percentual : decimal.Zero;

                // An own-issued document with EscriturarValoresIcms off ends with a zero rate even
                // though the line above set it. For example, emissaoPropria true and the flag
                // false gives 0.
                if (arquivo.emissaoPropria && !arquivo.parametros.EscriturarValoresIcms)
                {
                    this.registroC170.ALIQ_ICMS = decimal.Zero;
                }
            }

            internal void PreencherCobradoAnteriormentePorSubstituicaoTributaria(IPercentualCobradoAnteriormentePorSubstituicaoTributaria percentualCobradoAnteriormentePorST)
            {
                // Delegates to the shared helper, which also receives the C100 header and the note
                // of the current file.
                PreencherIcmsCobradoAnteriormentePorSubstituicao(this.registroC170, percentualCobradoAnteriormentePorST, this.ggq.ggm.registroC100, this.ggq.ggm.notaFiscal);
            }

            internal void PreencherServico(IItemDocumentoAuxiliarServico i)
            {
                // Only consumer electronic invoices are changed; any other movement returns and
                // leaves the record as it was.
                if (HObject.IsNot<NotaFiscalConsumidorEletronica>(this.ggq.ggm.movimentacao))
                {
                    return;
                }

                // Services on these invoices get CST 041, with every ICMS and ST base, rate and
                // value set to zero.
                this.registroC170.CST_ICMS = "041";
                this.registroC170.VL_BC_ICMS = decimal.Zero;
                this.registroC170.VL_ICMS = decimal.Zero;
                this.registroC170.ALIQ_ST = decimal.Zero;
                this.registroC170.VL_BC_ICMS_ST = decimal.Zero;
                this.registroC170.VL_ICMS_ST = decimal.Zero;
                this.registroC170.ALIQ_ICMS = decimal.Zero;
            }

            internal void PreencherIpiDoProduto(IItemDocumentoAuxiliarProduto i)
            {
                // Without the IPI contributor setting, no IPI fields are filled at all.
                if (!this.ggq.ggm.parametros.ContribuinteIpi)
                {
                    return;
                }

                this.registroC170.IND_APUR = PeriodoDeApuracaoDoIpi.Mensal;
                // The IPI CST depends on whether the note is an output movement.
                this.registroC170.CST_IPI = TributacaoArquivoFiscal.CodigoCstIpi(i.Ipi, HObject.Is<IMovimentacaoSaida>(this.ggq.ggm.notaFiscal));
                this.registroC170.COD_ENQ = string.Empty;

                HObject.ToDo<IIPITributado>(i.Ipi, this.ggx ?? (this.ggx = this.PreencherIpiTributado));
                HObject.ToDo<IIPITributadoPorUnidade>(i.Ipi, this.ggy ?? (this.ggy = this.PreencherIpiTributadoPorUnidade));
            }

            internal void PreencherIpiTributado(IIPITributado ipi)
            {
                this.registroC170.VL_BC_IPI = ipi.BaseCalculo;
                this.registroC170.ALIQ_IPI = ipi.Percentual;
                this.registroC170.VL_IPI = ipi.Valor;
            }

            internal void PreencherIpiTributadoPorUnidade(IIPITributadoPorUnidade ipi)
            {
                // A zero per-unit value, or a note that is not an output movement, leaves the
                // per-unit block unset.
                if (ipi.ValorPorUnidade == decimal.Zero)
                {
                    return;
                }

                if (!HObject.Is<IMovimentacaoSaida>(this.ggq.ggm.notaFiscal))
                {
                    return;
                }

                // The block must be initialized before writing; its quantity comes from the item
                // currently being processed.
                InicializarIpiPorUnidade(this.registroC170);
                this.registroC170.IpiPorUnidade.ValorPorUnidade = ipi.ValorPorUnidade;
                this.registroC170.IpiPorUnidade.Quantidade = this.ggq.item.Quantidade;
            }

            internal void PreencherPisCofins(IItemDocumentoFiscal i)
            {
                // PIS and COFINS follow the same steps: first the CST, computed with the
                // output-movement flag, then the typed handler for taxed values.
                this.registroC170.CST_PIS = TributacaoArquivoFiscal.CodigoCstPisCofins(i.Pis, HObject.Is<IMovimentacaoSaida>(this.ggq.ggm.notaFiscal));
                HObject.ToDo<IPISCOFINSTributado>(i.Pis, this.ggz ?? (this.ggz = this.PreencherPis));

                this.registroC170.CST_COFINS = TributacaoArquivoFiscal.CodigoCstPisCofins(i.Cofins, HObject.Is<IMovimentacaoSaida>(this.ggq.ggm.notaFiscal));
                HObject.ToDo<IPISCOFINSTributado>(i.Cofins, this.gha ?? (this.gha = this.PreencherCofins));
            }

            internal void PreencherPis(IPISCOFINSTributado pis)
            {
                this.registroC170.VL_BC_PIS = pis.BaseCalculo;
                this.registroC170.ALIQ_PIS = pis.Percentual;
                this.registroC170.VL_PIS = pis.Valor;
            }

            internal void PreencherCofins(IPISCOFINSTributado cofins)
            {
                this.registroC170.VL_BC_COFINS = cofins.BaseCalculo;
                this.registroC170.ALIQ_COFINS = cofins.Percentual;
                this.registroC170.VL_COFINS = cofins.Valor;
            }
        }
    }
}
