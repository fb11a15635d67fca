/*
 * Models a Simples Nacional ICMS percentage whose own base and tax-substitution (ST) base can both
 * be reduced, with FCP ST computed on top. No amounts are stored: every value is derived on read
 * from the percentages, the ST base modality and the item attached through SetarItem, and a
 * missing item counts as zero. ValorSt and the FCP ST value build on ValorBaseCalculo,
 * ValorBaseCalculoSt and ValorBaseCalculoStIntegral. SetarItem must come after the percentages are
 * set, because it immediately pushes the computed ST and FCP ST values onto the item.
 */
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Resources;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculo;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculoST;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacional : Percentual, IGrupoIcmsSn900, IPercentualInterno, IPercentualSubstituicaoTributaria, IPercentualDigitado, IPercentual, IPercentualIcms, IPercentualTributado, IPercentualSimplesNacional, IPercentualReducaoBaseCalculo, IPercentualReducaoBaseCalculoSubstituicaoTributaria, BaseCalculoFcpSt
    {
        /// <summary>
        /// Null until SetarItem runs; every getter that reads it substitutes 0 when it is null.
        /// </summary>
        protected IItemDocumentoAuxiliarProduto Item;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacional()
        {
            // Each new instance starts with the Simples Nacional "Outros" situation code.
            SetarSituacaoTributaria(CodigoSituacaoTributariaIcmsSimplesNacional.Outros);
        }

        #region Gets and Sets

        public virtual ModalidadeBaseCalculo ModalidadeBaseCalculo { get; protected set; }
        public virtual decimal PercentualIcms { get; protected set; }
        public virtual ModalidadeBaseCalculoST ModalidadeBaseCalculoSt { get; protected set; }
        public virtual TipoBaseCalculoFcpSt TipoBaseCalculoFcpSt { get; protected set; }
        public virtual decimal PercentualFundoCombatePobrezaStInterno { get; protected set; }

        public virtual decimal ValorBaseCalculoFundoCombatePobrezaStInterno
        {
            get
            {
                // The FCP ST base is 0 unless both the ST base and the FCP ST percentage are
                // positive.
                if (ValorBaseCalculoSt <= 0)
                    return 0;

                if (PercentualFundoCombatePobrezaStInterno <= 0)
                    return 0;

                // The base is chosen by TipoBaseCalculoFcpSt. Any type other than the two tested
                // falls through to the ST base minus the own base, e.g. an ST base of 150 and an
                // own base of 100 give 50.
                if (TipoBaseCalculoFcpSt == TipoBaseCalculoFcpSt.MesmaBaseCalculo)
                {
                    return ValorBaseCalculoSt;
                }
                else if (TipoBaseCalculoFcpSt == TipoBaseCalculoFcpSt.PorPercentualIcms)
                {
                    return ValorBaseCalculoStIntegral;
                }
                else
                {
                    return ValorBaseCalculoSt - ValorBaseCalculo;
                }
            }
        }

        public virtual decimal ValorFundoCombatePobrezaStInterno
        {
            get
            {
                return ValorBaseCalculoFundoCombatePobrezaStInterno.CalcularValorImposto(PercentualFundoCombatePobrezaStInterno);
            }
        }

        public virtual decimal PercentualBaseCalculoSt { get; protected set; }

        public virtual decimal PercentualMva { get; protected set; }
        public virtual decimal PercentualMvaValido
        {
            get
            {
                // The stored MVA is reported only when the ST modality code is 4; for any other
                // code this property gives 0 while PercentualMva keeps its value.
                if (ModalidadeBaseCalculoSt.Codigo == 4)
                {
                    return PercentualMva;
                }
                else
                {
                    return 0;
                }
            }
        }

        public virtual decimal PercentualInterno { get; protected set; }
        public virtual decimal PercentualBaseCalculo { get; protected set; }

        public virtual decimal PercentualFundoCombatePobrezaInterno { get; protected set; }

        /// <summary>
        /// Always zero, whatever PercentualFundoCombatePobrezaInterno holds.
        /// </summary>
        public virtual decimal ValorFundoCombatePobrezaInterno => 0;

        public virtual decimal PercentualSimplesNacional { get; protected set; }

        public virtual decimal ValorBaseCalculo
        {
            get
            {
                // Reads the item's base value afresh on each access, so results follow changes to
                // the item.
                var valorTotal = (Item == null) ? 0 : Item.ValorParaCalculoBaseImposto;
                return valorTotal.CalcularBaseCalculoImposto(PercentualBaseCalculo);
            }
        }
        /// <summary>
        /// Complement of the base percentage, e.g. a base of 60 gives a reduction of 40;
        /// PercentualReducaoBaseCalculoSt does the same for the ST base.
        /// </summary>
        public virtual decimal PercentualReducaoBaseCalculo => (100m) - PercentualBaseCalculo;
        public virtual decimal PercentualReducaoBaseCalculoSt => (100m) - PercentualBaseCalculoSt;
        public virtual decimal Valor => ValorBaseCalculo.CalcularValorImposto(PercentualIcms);
        public virtual decimal ValorCreditoSimplesNacional => ValorBaseCalculo.CalcularValorImposto(PercentualSimplesNacional);
        public virtual decimal ValorBaseCalculoCreditoSimplesNacional => ValorBaseCalculo.CalcularBaseCalculoImposto(PercentualBaseCalculo);
        public virtual decimal ValorSt
        {
            get
            {
                // The MVA modality with a reduced ST base takes its own path: the own ICMS is
                // computed on the full item value and then cut by the own reduction percentage,
                // instead of being taken from Valor.
                if (HelperObject.Is<MargemValorAgregado>(ModalidadeBaseCalculoSt) && PercentualBaseCalculoSt < 100)
                {
                    var percentualReducao = (100m) - PercentualBaseCalculo;

                    var valorIcmsSt = ValorBaseCalculoSt.CalcularValorImposto(PercentualInterno);
                    var valorTotal = Item == null ? 0 : Item.ValorParaCalculoBaseImposto;
                    var valorIcms = valorTotal.CalcularValorImposto(PercentualIcms);
                    var valorReducao = valorIcms.CalcularValorImposto(percentualReducao);
                    var valorIcmsReduzido = valorIcms - valorReducao;

                    var diferencaIcmsSt = valorIcmsSt - valorIcmsReduzido;

                    // A negative difference, meaning the own ICMS exceeds the ST ICMS, is clamped
                    // to 0.
                    if (diferencaIcmsSt >= 0)
                        return diferencaIcmsSt;

                    return 0;
                }

                // All other cases take the ST ICMS minus the own ICMS (Valor) and also never
                // return a negative amount.
                var valorSt = ValorBaseCalculoSt.CalcularValorImposto(PercentualInterno) - Valor;
                if (valorSt >= 0)
                    return valorSt;

                return 0;
            }
        }
        public virtual decimal ValorBaseCalculoSt
        {
            get
            {
                // The branches are picked by the runtime type of ModalidadeBaseCalculoSt, tested
                // in order: margin, operation value, then Pauta.
                if (HelperObject.Is<MargemValorAgregado>(ModalidadeBaseCalculoSt))
                {
                    // With no ST reduction, the MVA is folded into one call, e.g. 100 plus an MVA
                    // of 40 gives 140.
                    if (PercentualBaseCalculoSt >= 100)
                    {
                        var valor = Item == null ? 0 : Item.ValorParaCalculoBaseImpostoSt;
                        return valor.CalcularBaseCalculoImposto(PercentualBaseCalculoSt + PercentualMva);
                    }

                    // With an ST reduction, the MVA amount is added to the item value first and
                    // the ST reduction percentage is then taken off that total.
                    var valorBcst = Item == null ? 0 : Item.ValorParaCalculoBaseImpostoSt;
                    var valorMva = valorBcst.CalcularValorImposto(PercentualMva);
                    var valorAgregado = valorBcst + valorMva;
                    var valorReducao = valorAgregado.CalcularValorImposto(PercentualReducaoBaseCalculoSt);
                    return valorAgregado - valorReducao;
                }

                if (HelperObject.Is<ValorOperacao>(ModalidadeBaseCalculoSt))
                {
                    return Item == null ? 0 : Item.ValorParaCalculoBaseImpostoSt;
                }

                if (HelperObject.Is<Pauta>(ModalidadeBaseCalculoSt))
                {
                    // Pauta works from quantity, with PercentualMva passed as the per-unit value,
                    // and then applies the ST base percentage.
                    var quantidadePauta = Item == null ? 0 : Item.Quantidade;
                    var valorConvertidoPauta = quantidadePauta.CalcularValorImpostoUnidade(PercentualMva);
                    return valorConvertidoPauta.CalcularBaseCalculoImposto(PercentualBaseCalculoSt);
                }

                // Any other modality uses quantity and PercentualMva only, with no ST reduction.
                var quantidade = Item == null ? 0 : Item.Quantidade;
                return quantidade.CalcularValorImpostoUnidade(PercentualMva);
            }
        }
        public virtual decimal ValorBaseCalculoStIntegral
        {
            get
            {
                // Same as ValorBaseCalculoSt, except that the MVA branch always uses 100 plus MVA
                // and ignores the ST reduction. The Pauta branch still applies
                // PercentualBaseCalculoSt.
                if (HelperObject.Is<MargemValorAgregado>(ModalidadeBaseCalculoSt))
                {
                    var valorBcst = Item == null ? 0 : Item.ValorParaCalculoBaseImpostoSt;
                    return valorBcst.CalcularBaseCalculoImposto(100 + PercentualMva);
                }

                if (HelperObject.Is<ValorOperacao>(ModalidadeBaseCalculoSt))
                {
                    return Item == null ? 0 : Item.ValorParaCalculoBaseImpostoSt;
                }

                if (HelperObject.Is<Pauta>(ModalidadeBaseCalculoSt))
                {
                    var quantidadePauta = Item == null ? 0 : Item.Quantidade;
                    return quantidadePauta.CalcularValorImpostoUnidade(PercentualMva).CalcularBaseCalculoImposto(PercentualBaseCalculoSt);
                }

                var valorUnitarioBcst = Item == null ? 0 : Item.Quantidade;
                return valorUnitarioBcst.CalcularValorImpostoUnidade(PercentualMva);
            }
        }

        #endregion

        #region Methods

        public override void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            // Item is assigned before anything else because ValorSt and the FCP ST value both read
            // it.
            Item = item;
            base.SetarItem(item);
            // Adds the ST and FCP ST values to the item, computed with the current percentages and
            // with the item just attached.
            item.AdicionarImposto(ValorSt + ValorFundoCombatePobrezaStInterno);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void AplicarPercentualSimplesNacional(decimal percentual)
        {
            // The assertion fails for zero or negative input, with a message built from the
            // property name and the runtime type name. The percentage is assigned only after that
            // check.
            AssertionConcern.AssertArgumentFalse(percentual <= 0, string.Format(Messages.exception_Invalido, nameof(PercentualSimplesNacional), GetType().Name));
            PercentualSimplesNacional = percentual;
        }

        #endregion
    }
}
