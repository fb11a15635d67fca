/*
 * Computes the ICMS figures with tax substitution (ST) for one document item: the own tax, the ST
 * base and value, and the poverty-fund (FCP) amounts. Every derived value is read on demand from
 * the stored percentages and the item given to SetarItem, with arithmetic delegated to
 * CalculoService. Until SetarItem runs, the item-based properties fall back to zero.
 */
using System;
using System.Linq.Expressions;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculo;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculoST;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoComSubstituicaoTributaria : Percentual, IGrupoIcms10
    {
        #region Itens

        protected IItemDocumentoAuxiliarProduto Item;
        public virtual ModalidadeBaseCalculo ModalidadeBaseCalculo { get; protected set; }
        public virtual decimal PercentualIcms { get; protected set; }
        public virtual ModalidadeBaseCalculoST ModalidadeBaseCalculoSt { get; protected set; }
        public virtual TipoBaseCalculoFcpSt TipoBaseCalculoFcpSt { get; protected set; }
        public virtual decimal PercentualFundoCombatePobrezaStInterno { get; protected set; }

        public virtual decimal ValorBaseCalculoFundoCombatePobrezaStInterno
        {
            get
            {
                // The FCP-ST base is zero when the ST base or the FCP-ST percentage is not
                // positive.
                if (ValorBaseCalculoSt <= decimal.Zero)
                    return decimal.Zero;

                if (PercentualFundoCombatePobrezaStInterno <= decimal.Zero)
                    return decimal.Zero;

                // For AdValorem only the ST increment counts: an ST base of 150 over an own base
                // of 100 gives 50.
                if (TipoBaseCalculoFcpSt == TipoBaseCalculoFcpSt.AdValorem)
                    return ValorBaseCalculoSt - ValorBaseCalculo;

                return ValorBaseCalculoSt;
            }
        }
        public virtual decimal ValorFundoCombatePobrezaStInterno
        {
            get
            {
                // The service is skipped when the percentage is not positive.
                if (PercentualFundoCombatePobrezaStInterno > decimal.Zero)
                {
                    return CalculoService.CalcularValorImposto(ValorBaseCalculoFundoCombatePobrezaStInterno,
                        PercentualFundoCombatePobrezaStInterno);
                }

                return decimal.Zero;
            }
        }
        public virtual decimal PercentualBaseCalculoSt { get; protected set; }
        public virtual decimal PercentualMva { get; protected set; }
        public virtual decimal PercentualMvaValido => new Func<decimal>(() =>
        {
            // The MVA percentage counts only when the ST modality code is 4; otherwise it is zero.
            if (ModalidadeBaseCalculoSt.Codigo == 4) return PercentualMva;
            return decimal.Zero;
        })();

        public virtual decimal PercentualInterno { get; protected set; }
        public virtual decimal ValorBaseCalculoSt
        {
            get
            {
                // The MVA modality scales the item's ST value by the sum of the base-calculation
                // percentage and the MVA percentage.
                if (ModalidadeBaseCalculoSt is MargemValorAgregado)
                {
                    var valorBaseCalculoSt = Item?.ValorParaCalculoBaseImpostoSt ?? decimal.Zero;
                    return CalculoService.CalcularBaseCalculoImposto(valorBaseCalculoSt, PercentualBaseCalculoSt + PercentualMva);
                }

                if (ModalidadeBaseCalculoSt is ValorOperacao)
                {
                    return Item?.ValorParaCalculoBaseImpostoSt ?? decimal.Zero;
                }

                // Other modalities pass the item quantity and the raw PercentualMva, not
                // PercentualMvaValido, to the per-unit calculation.
                var quantidade = Item?.Quantidade ?? decimal.Zero;
                return CalculoService.CalcularValorImpostoUnidade(quantidade, PercentualMva);
            }
        }
        public virtual decimal Valor => CalculoService.CalcularValorImposto((Item?.ValorParaCalculoBaseImposto ?? decimal.Zero), PercentualIcms);
        /// <summary>
        /// The ST value is the tax at the internal rate on the ST base, less the own tax. A
        /// negative result is clamped by Retornar: an ST tax of 10 against a Valor of 12 gives 0,
        /// not −2.
        /// </summary>
        public virtual decimal ValorSt => new Func<decimal>(()=> (CalculoService.CalcularValorImposto(ValorBaseCalculoSt, PercentualInterno) - Valor)
            ).Invoke().Retornar(t => t < 0, t=> 0);

        /// <summary>
        /// Fixed at 100, so the own base is the whole item value.
        /// </summary>
        public virtual decimal PercentualBaseCalculo => 100;
        public virtual decimal PercentualFundoCombatePobrezaInterno { get; protected set; }
        public virtual decimal ValorFundoCombatePobrezaInterno => CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualFundoCombatePobrezaInterno);
        public virtual decimal ValorBaseCalculo => Item?.ValorParaCalculoBaseImposto ?? decimal.Zero;

        #endregion

        public override void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            // Item is set first so that ValorSt and the FCP-ST value read the new item. Only those
            // two amounts are added to the item. item must not be null, since AdicionarImposto is
            // called on it directly.
            Item = item;
            base.SetarItem(item);
            item.AdicionarImposto(ValorSt + ValorFundoCombatePobrezaStInterno);
        }
    }
}
