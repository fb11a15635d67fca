/*
 * Works out the exempted ICMS amount for one item. It returns either a stored explicit value or a
 * value computed from the item's tax base and PercentualIcms, and returns zero when the exemption
 * reason code is 0. SetarItem must run first so the computed value can read the item's base. After
 * that, if the item is flagged to discount exempted ICMS, SetarItem adds the negated amount to the
 * item's taxes.
 */
using System;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Services.MovimentacoesSer;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais {
    public class PercentualNaoTributadoDesonerado : Percentual, IPercentualNaoTributado, IPercentualDesonerado {
        protected IItemDocumentoAuxiliarProduto Item;

        /// <summary>
        /// Explicit exempted amount. A value of zero or less counts as not set, and the getter then
        /// falls back to computation.
        /// </summary>
        private decimal valorIcmsDesonerado;

        public virtual MotivoDesoneracaoICMS MotivoDesoneracaoIcms { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public virtual int IndicadorDesoneracao { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public virtual TipoBaseCalculoDesonerado TipoBaseCalculoDesonerado { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public virtual decimal ValorICMSDesonerado {
            [MethodImpl(MethodImplOptions.NoInlining)] get {
                // With an explicit 10 and a computed 10 the result is 10. With an explicit 10 and
                // a computed 0 the result is 10. With an explicit 10 and a computed 8 it falls
                // through and returns 8.
                if (valorIcmsDesonerado > decimal.Zero && ObterValorIcmsPercentual() > decimal.Zero) {
                    if (valorIcmsDesonerado == ObterValorIcmsPercentual())
                        return valorIcmsDesonerado;
                } else if (valorIcmsDesonerado > decimal.Zero) {
                    return valorIcmsDesonerado;
                }

                // Reached when no explicit amount exists or when the explicit amount disagrees
                // with a positive computed one.
                if (MotivoDesoneracaoIcms.Codigo.Equals(0))
                    return decimal.Zero;

                return ObterValorIcmsPercentual();
            }
            [MethodImpl(MethodImplOptions.NoInlining)] protected set => valorIcmsDesonerado = value;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private decimal ObterValorIcmsPercentual() {
            // A reason code of 0 means there is no exemption, so nothing is computed.
            if (MotivoDesoneracaoIcms.Codigo.Equals(0))
                return decimal.Zero;

            // When no item is attached the base is zero, so the computed amount is zero.
            var valorBaseCalculo = Item != null ? Item.ValorParaCalculoBaseImposto : decimal.Zero;
            return CalculoService.CalcularValorImposto(valorBaseCalculo, PercentualIcms);
        }

        public virtual decimal PercentualIcms { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override void SetarItem(IItemDocumentoAuxiliarProduto item) {
            Item = item;
            base.SetarItem(item);

            // The item is dereferenced here, so a null item fails after Item has already been
            // assigned. ValorICMSDesonerado is read after Item is set, so the computed branch uses
            // this item's base.
            if (item.DescontarValorIcmsDesonerado)
                //Se o item for subtrair o icms desonerado do item, seta o valor negativo aqui, pois
                //a classe que calcula o icms desonerado não aplica esse valor, mas somente clases de redução
                //de base de calculo que passam esse parametro como true
                item.AdicionarImposto(ValorICMSDesonerado * -1);
        }

        #region IF NÃO FOR MAPEADO NÃO TENER CONSTRUTOR SEM PARAMETROS
        /// <summary>
        /// Leaves Item null and the exemption reason unset, so the exempted amount cannot be
        /// computed until these are populated.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PercentualNaoTributadoDesonerado() {
        }
        #endregion
    }
}
