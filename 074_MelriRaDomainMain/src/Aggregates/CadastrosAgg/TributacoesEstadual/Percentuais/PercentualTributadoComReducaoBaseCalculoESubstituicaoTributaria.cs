/*
 * Computes the ICMS amounts for a product item taxed with a reduced calculation base plus tax
 * substitution (ST), including the poverty-fund (FCP) portions. Every amount is derived on read
 * from the stored percentages, the base modalities and the item held in Item. Nothing is cached,
 * so any change to the item's values changes the results. SetarItem ties it together: it stores
 * the item, runs the base setup, and then adds the ST tax plus FCP-ST to the item. Before an item
 * is set, each amount is computed from zero item values.
 */
using MelriRa.Domain.Main.Resources;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculo;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculoST;
using MelriRa.Infrastructure.Crosscutting.Validation;
using System.Linq.Expressions;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoComReducaoBaseCalculoESubstituicaoTributaria : Percentual, IGrupoIcms70, IPercentualSubstituicaoTributaria, IPercentualDigitado, IPercentual, IPercentualIcms, IPercentualTributado, IPercentualInterno, IPercentualReducaoBaseCalculo, IPercentualReducaoBaseCalculoSubstituicaoTributaria, BaseCalculoFcpSt
    {
        /// <summary>
        /// Null until SetarItem runs. Every getter falls back to zero through the null-conditional
        /// and ?? operators instead of throwing.
        /// </summary>
        protected IItemDocumentoAuxiliarProduto Item;

        public virtual ModalidadeBaseCalculo ModalidadeBaseCalculo { get; protected set; }
        public virtual decimal PercentualIcms { get; protected set; }
        public virtual ModalidadeBaseCalculoST ModalidadeBaseCalculoSt { get; protected set; }
        public virtual TipoBaseCalculoFcpSt TipoBaseCalculoFcpSt { get; protected set; }

        public virtual decimal PercentualBaseCalculoSt { get; protected set; }
        public virtual decimal PercentualMva { get; protected set; }

        /// <summary>
        /// Exposes the MVA only when the ST modality code is 4. For example, with PercentualMva 40
        /// and any other code, the result is 0.
        /// </summary>
        public virtual decimal PercentualMvaValido => (ModalidadeBaseCalculoSt.Codigo == 4) ? PercentualMva : decimal.Zero;

        public virtual decimal PercentualInterno { get; protected set; }
        public virtual decimal PercentualBaseCalculo { get; protected set; }
        public virtual decimal PercentualFundoCombatePobrezaInterno { get; protected set; }
        /// <summary>
        /// Applies the internal FCP rate to the reduced own-operation base, not to the item's full
        /// value.
        /// </summary>
        public virtual decimal ValorFundoCombatePobrezaInterno
        {
            get
            {
                return CalculoService.CalcularValorImposto(ValorBaseCalculo,
                                                           PercentualFundoCombatePobrezaInterno);
            }
        }

        public virtual decimal PercentualFundoCombatePobrezaStInterno { get; protected set; }

        /// <summary>
        /// Chooses the FCP-ST base. It is zero when there is no ST base or no FCP-ST rate.
        /// BaseCalculoStPercentual uses the reduced ST base, and BaseCalculoStValor uses the
        /// unreduced ValorBaseCalculoStIntegral. Any other type uses the ST base minus the item's
        /// own-operation value.
        /// </summary>
        public virtual decimal ValorBaseCalculoFundoCombatePobrezaStInterno
        {
            get
            {
                if (ValorBaseCalculoSt <= decimal.Zero)
                {
                    return decimal.Zero;
                }

                if (PercentualFundoCombatePobrezaStInterno <= decimal.Zero)
                {
                    return decimal.Zero;
                }

                if (TipoBaseCalculoFcpSt == TipoBaseCalculoFcpSt.BaseCalculoStPercentual)
                {
                    return ValorBaseCalculoSt;
                }

                if (TipoBaseCalculoFcpSt == TipoBaseCalculoFcpSt.BaseCalculoStValor)
                {
                    return ValorBaseCalculoStIntegral;
                }

                decimal valorParaCalculo = (Item?.ValorParaCalculoBaseImposto ?? decimal.Zero);

                return (ValorBaseCalculoSt - valorParaCalculo);
            }
        }

        /// <summary>
        /// Gives the ST base without the ST base reduction. For MVA it grows the item's ST value by
        /// the factor 100 + PercentualMva. For operation value it returns the item's ST value
        /// unchanged. Other modalities pass quantity and PercentualMva to
        /// CalcularValorImpostoUnidade.
        /// </summary>
        public virtual decimal ValorBaseCalculoStIntegral
        {
            get
            {
                if (HelperObject.Is<MargemValorAgregado>(ModalidadeBaseCalculoSt))
                {
                    var valor = (Item?.ValorParaCalculoBaseImpostoSt ?? decimal.Zero);

                    return CalculoService.CalcularBaseCalculoImposto(valor, (100 + PercentualMva));
                }

                if (HelperObject.Is<ValorOperacao>(ModalidadeBaseCalculoSt))
                {
                    return (Item?.ValorParaCalculoBaseImpostoSt ?? decimal.Zero);
                }

                decimal quantidade = (Item?.Quantidade ?? decimal.Zero);

                return CalculoService.CalcularValorImpostoUnidade(quantidade, PercentualMva);
            }
        }

        /// <summary>
        /// Subtracts the own-operation FCP from the FCP computed on the FCP-ST base. Unlike
        /// ValorSt, the result has no zero floor.
        /// </summary>
        public virtual decimal ValorFundoCombatePobrezaStInterno
        {
            get
            {
                if (PercentualFundoCombatePobrezaStInterno <= decimal.Zero)
                {
                    return decimal.Zero;
                }

                return CalculoService.CalcularValorImposto(ValorBaseCalculoFundoCombatePobrezaStInterno,
                                                           PercentualFundoCombatePobrezaStInterno) - ValorFundoCombatePobrezaInterno;
            }
        }

        /// <summary>
        /// PercentualBaseCalculo is the share of the item value that is kept. The reduction is its
        /// complement.
        /// </summary>
        public virtual decimal ValorBaseCalculo
        {
            get
            {
                decimal valorParaCalculo = (Item?.ValorParaCalculoBaseImposto ?? decimal.Zero);

                return CalculoService.CalcularBaseCalculoImposto(valorParaCalculo, PercentualBaseCalculo);
            }
        }

        /// <summary>
        /// Example: PercentualBaseCalculo 60 gives a reduction of 40.
        /// </summary>
        public virtual decimal PercentualReducaoBaseCalculo => (100 - PercentualBaseCalculo);

        public virtual decimal PercentualReducaoBaseCalculoSt => (100 - PercentualBaseCalculoSt);

        public virtual decimal Valor => CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualIcms);

        /// <summary>
        /// ST tax is ICMS at the internal rate on the ST base, minus the own-operation ICMS,
        /// floored at zero.
        /// </summary>
        public virtual decimal ValorSt
        {
            get
            {
                if (HelperObject.Is<MargemValorAgregado>(ModalidadeBaseCalculoSt) &&
                    PercentualBaseCalculoSt < new decimal(100))
                {
                    // In the MVA path with a reduced ST base, own ICMS is rebuilt from full ICMS
                    // on the item value minus its reduction share, instead of reading Valor.
                    decimal percentualReducao = (100 - PercentualBaseCalculo);

                    decimal valorIcmsSt = CalculoService.CalcularValorImposto(ValorBaseCalculoSt, PercentualInterno);

                    decimal valorIcmsProprio = CalculoService.CalcularValorImposto((Item?.ValorParaCalculoBaseImposto ?? decimal.Zero), PercentualIcms);

                    decimal valorReducao = CalculoService.CalcularValorImposto(valorIcmsProprio, percentualReducao);

                    decimal valorIcms = (valorIcmsProprio - valorReducao);

                    decimal valorComReducao = (valorIcmsSt - valorIcms);

                    // A negative difference means own ICMS already covers the ST tax, so zero is
                    // returned.
                    if (valorComReducao >= decimal.Zero)
                    {
                        return valorComReducao;
                    }

                    return decimal.Zero;
                }

                // All other cases subtract Valor, which is the own ICMS on the reduced base.
                var valor = CalculoService.CalcularValorImposto(ValorBaseCalculoSt, PercentualInterno) - Valor;

                if (valor >= decimal.Zero)
                {
                    return valor;
                }

                return decimal.Zero;
            }
        }

        public virtual decimal ValorBaseCalculoSt
        {
            get
            {
                if (HelperObject.Is<MargemValorAgregado>(ModalidadeBaseCalculoSt))
                {
                    // At 100 or above there is no ST reduction. A single call uses the combined
                    // factor, for example 100 + MVA 40 = 140.
                    if (PercentualBaseCalculoSt >= new decimal(100))
                    {
                        return CalculoService.CalcularBaseCalculoImposto((Item?.ValorParaCalculoBaseImpostoSt ?? decimal.Zero), (PercentualBaseCalculoSt + PercentualMva));
                    }

                    // Below 100, the MVA amount is first added to the item's ST value. The
                    // PercentualReducaoBaseCalculoSt share is then removed; for example,
                    // PercentualBaseCalculoSt 80 removes 20.
                    var valorMva = CalculoService.CalcularValorImposto((Item?.ValorParaCalculoBaseImpostoSt ?? decimal.Zero), PercentualMva);

                    var mvaProdutoComValorAdicionado = (Item?.ValorParaCalculoBaseImpostoSt ?? decimal.Zero) + valorMva;

                    var valorReducao = CalculoService.CalcularValorImposto(mvaProdutoComValorAdicionado, PercentualReducaoBaseCalculoSt);

                    return (mvaProdutoComValorAdicionado - valorReducao);
                }

                if (HelperObject.Is<ValorOperacao>(ModalidadeBaseCalculoSt))
                {
                    return (Item?.ValorParaCalculoBaseImpostoSt ?? decimal.Zero);
                }

                decimal quantidade = (Item?.Quantidade ?? decimal.Zero);

                // Pauta applies PercentualBaseCalculoSt to the unit-based amount. Any remaining
                // modality returns that amount without reduction.
                if (HelperObject.Is<Pauta>(ModalidadeBaseCalculoSt))
                {
                    return CalculoService.CalcularBaseCalculoImposto(CalculoService.CalcularValorImpostoUnidade(quantidade, PercentualMva), PercentualBaseCalculoSt);
                }

                return CalculoService.CalcularValorImpostoUnidade(quantidade, PercentualMva);
            }
        }

        /// <summary>
        /// Item must be assigned before the final line, because ValorSt and
        /// ValorFundoCombatePobrezaStInterno read it. The combined ST tax and FCP-ST are added to
        /// the item only after base.SetarItem has run.
        /// </summary>
        public override void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            Item = item;

            base.SetarItem(item);

            item.AdicionarImposto(ValorSt + ValorFundoCombatePobrezaStInterno);
        }
    }
}
