/*
 * Works out the ICMS amounts for one document item under a percentage setup that combines a
 * reduced own base, tax substitution (ST), deferral and poverty-fund (FCP) shares. Almost every
 * value is computed on read from the stored percentages and the item passed to SetarItem. Before
 * that call the item is null, so every item-based base falls back to zero. SetarItem stores the
 * item, calls the base handling, then adds the ST amount plus the FCP-ST amount to the item's
 * taxes.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Resources;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculoST;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson.Serialization.Attributes;
using ModalidadeBaseCalculo = MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculo.ModalidadeBaseCalculo;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaEDiferimento :
        Percentual, IGrupoIcms90, IPercentualSubstituicaoTributaria, IPercentualDigitado, IPercentual,
        IPercentualIcms, IPercentualTributado, IPercentualInterno, IPercentualReducaoBaseCalculoSubstituicaoTributaria,
        IPercentualComDiferimento, IPercentualReducaoBaseCalculo, IPercentualFundoCombatePobrezaDiferimento, 
        BaseCalculoFcpSt, BaseCalculoDiferimento
    {
        /// <summary>
        /// Assigned only in SetarItem; while it is null, the ?? 0 fallbacks make all item-based
        /// bases zero.
        /// </summary>
        protected IItemDocumentoAuxiliarProduto Item;

        public virtual ModalidadeBaseCalculo ModalidadeBaseCalculo { get; protected set; }
        public virtual decimal PercentualIcms { get; protected set; }

        public virtual ModalidadeBaseCalculoST ModalidadeBaseCalculoSt { get; protected set; }
        public virtual TipoBaseCalculoFcpSt TipoBaseCalculoFcpSt { get; protected set; }
        public virtual decimal PercentualBaseCalculoSt { get; protected set; }
        public virtual decimal PercentualMva { get; protected set; }

        public virtual decimal PercentualMvaValido
        {
            get
            {
                // The MVA share counts only when the ST modality code is 4; any other code yields
                // 0, whatever PercentualMva holds.
                return ModalidadeBaseCalculoSt.Codigo == 4 ? PercentualMva : 0;
            }
        }

        public virtual decimal PercentualInterno { get; protected set; }
        public virtual decimal PercentualBaseCalculo { get; protected set; }

        public virtual decimal PercentualFundoCombatePobrezaInterno { get; protected set; }

        public virtual decimal ValorFundoCombatePobrezaInterno => ValorBaseCalculo.CalcularValorImposto(PercentualFundoCombatePobrezaInterno);

        public virtual decimal PercentualFundoCombatePobrezaStInterno { get; protected set; }

        public virtual decimal ValorBaseCalculoFundoCombatePobrezaStInterno
        {
            get
            {
                // With no ST base or no FCP-ST percentage there is nothing to charge, so the
                // FCP-ST base is zero.
                if (ValorBaseCalculoSt <= 0 || PercentualFundoCombatePobrezaStInterno <= 0)
                    return 0;

                // The default type charges FCP-ST only on the part of the ST base above the own
                // base, e.g. an ST base of 150 and an own base of 100 give 50; any other type uses
                // the whole ST base.
                if (TipoBaseCalculoFcpSt == default(TipoBaseCalculoFcpSt))
                    return ValorBaseCalculoSt - ValorBaseCalculo;

                return ValorBaseCalculoSt;
            }
        }


        public virtual decimal ValorFundoCombatePobrezaStInterno
        {
            get
            {
                if (PercentualFundoCombatePobrezaStInterno <= 0)
                    return 0;

                // The internal FCP on the own base is taken off the FCP-ST computed on the FCP-ST
                // base.
                return ValorBaseCalculoFundoCombatePobrezaStInterno
                    .CalcularValorImposto(PercentualFundoCombatePobrezaStInterno) - ValorFundoCombatePobrezaInterno;
            }
        }


        public virtual decimal ValorBaseCalculo
        {
            get
            {
                var valorParaCalculoBaseImposto = Item?.ValorParaCalculoBaseImposto ?? 0;
                return valorParaCalculoBaseImposto.CalcularBaseCalculoImposto(PercentualBaseCalculo);
            }
        }

        /// <summary>
        /// The stored percentages are the share of the base kept, so the reduction is the
        /// complement, e.g. 70 gives 30.
        /// </summary>
        public virtual decimal PercentualReducaoBaseCalculo => 100 - PercentualBaseCalculo;
        public virtual decimal PercentualReducaoBaseCalculoSt => 100 - PercentualBaseCalculoSt;

        /// <summary>
        /// The own ICMS due is the operation ICMS minus its deferred part.
        /// </summary>
        public virtual decimal Valor => ValorOperacao - ValorDiferido;
        public virtual decimal ValorSt
        {
            get
            {
                // With MVA and a reduced ST base, the amount credited is the own ICMS on the full
                // item value, cut by the own-base reduction. It is not Valor, so deferral plays no
                // part here.
                if (ModalidadeBaseCalculoSt is MargemValorAgregado && PercentualBaseCalculoSt < 100)
                {
                    decimal percentualReducaoBaseCalculo = 100 - PercentualBaseCalculo;
                    var valorIcmsProprio = (Item?.ValorParaCalculoBaseImposto ?? 0).CalcularValorImposto(PercentualIcms);
                    var valorIcmsProprioReduzido = valorIcmsProprio - valorIcmsProprio.CalcularValorImposto(percentualReducaoBaseCalculo);
                    var valorStComReducao = ValorBaseCalculoSt.CalcularValorImposto(PercentualInterno) - valorIcmsProprioReduzido;

                    return valorStComReducao >= 0 ? valorStComReducao : 0;
                }

                // Otherwise Valor, which already has the deferral taken off, is subtracted, and a
                // negative result is clamped, e.g. 18 minus 20 gives 0.
                var valorSt = ValorBaseCalculoSt.CalcularValorImposto(PercentualInterno) - Valor;
                return valorSt >= 0 ? valorSt : 0;
            }
        }

        public virtual decimal ValorBaseCalculoSt
        {
            get
            {
                if (ModalidadeBaseCalculoSt is MargemValorAgregado)
                {
                    // An unreduced ST base applies the base share and the MVA in one step, e.g.
                    // 100 plus 40 gives 140.
                    if (PercentualBaseCalculoSt >= 100)
                    {
                        return (Item?.ValorParaCalculoBaseImpostoSt ?? 0)
                            .CalcularBaseCalculoImposto(PercentualBaseCalculoSt + PercentualMva);
                    }

                    // A reduced ST base first adds the MVA amount to the value, then removes the
                    // ST reduction percentage from that larger value.
                    var valorMva = (Item?.ValorParaCalculoBaseImpostoSt ?? 0).CalcularValorImposto(PercentualMva);
                    var valorComMva = (Item?.ValorParaCalculoBaseImpostoSt ?? 0) + valorMva;
                    return valorComMva - valorComMva.CalcularValorImposto(PercentualReducaoBaseCalculoSt);
                }

                // The type is fully qualified because ValorOperacao is also a property of this
                // class.
                if (ModalidadeBaseCalculoSt is MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculoST.ValorOperacao)
                    return Item?.ValorParaCalculoBaseImpostoSt ?? 0;

                // For Pauta, the quantity is combined with PercentualMva as a per-unit amount, and
                // then the ST base share is applied; the final fallback skips that share.
                if (ModalidadeBaseCalculoSt is Pauta)
                {
                    return (Item?.Quantidade ?? 0).CalcularValorImpostoUnidade(PercentualMva)
                        .CalcularBaseCalculoImposto(PercentualBaseCalculoSt);
                }

                return (Item?.Quantidade ?? 0).CalcularValorImpostoUnidade(PercentualMva);
            }
        }

        public override void SetarItem(IItemDocumentoAuxiliarProduto item)
        {
            // The item is stored before anything else, because ValorSt and the FCP-ST amount read
            // it; otherwise both would be computed on zero bases.
            Item = item;
            base.SetarItem(item);

            item.AdicionarImposto(ValorSt + ValorFundoCombatePobrezaStInterno);
        }

        //IPercentualComDiferimento
        public virtual TipoBaseCalculoDiferimento TipoBaseCalculoDiferimento { get; protected set; }
        public virtual decimal PercentualDiferimento { get; protected set; }

        public virtual decimal ValorOperacao => ValorBaseCalculo.CalcularValorImposto(PercentualIcms);
        /// <summary>
        /// The deferral percentage is applied to the operation ICMS, which already sits on the
        /// reduced own base.
        /// </summary>
        public virtual decimal ValorDiferido => ValorOperacao.CalcularValorImposto(PercentualDiferimento);
        public virtual string CodigoBeneficioFiscal { get; protected set; }

        public virtual decimal PercentualFundoCombatePobrezaDiferimento { get; protected set; }
        public virtual decimal ValorFundoCombatePobrezaDiferimento => ValorBaseCalculo.CalcularValorImposto(PercentualFundoCombatePobrezaDiferimento);

        /// <summary>
        /// Both FCP amounts use the same reduced own base, so the effective FCP is the internal
        /// share minus the deferred share.
        /// </summary>
        public virtual decimal ValorFundoCombatePobrezaEfetivo => ValorFundoCombatePobrezaInterno - ValorFundoCombatePobrezaDiferimento;
    }
}
