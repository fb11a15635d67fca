/*
 * Models a taxed ICMS percentage whose amounts are recomputed from the attached item on every
 * read. SetarItem stores the item, and ValorBaseCalculo takes the item's taxable value. Valor
 * applies PercentualIcms to that base through CalculoService. ValorFundoCombatePobrezaInterno
 * applies the internal poverty-fund rate to the same base.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Services.MovimentacoesSer;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais
{
    public class PercentualTributado : Percentual, IGrupoIcms00, IPercentualTributado, IPercentualDigitado, IPercentual, IPercentualIcms
    {
        protected MovimentacoesAgg.Itens.IItemDocumentoAuxiliarProduto Item;
        public virtual Infrastructure.Crosscutting.Model.ModalidadesBaseCalculo.ModalidadeBaseCalculo ModalidadeBaseCalculo { get; protected set; }
        public virtual decimal PercentualIcms { get; protected set; }


        public virtual decimal PercentualFundoCombatePobrezaInterno { get; protected set; }

        public virtual decimal ValorBaseCalculo
        {
            get {
                var item = Item;
                // With no item attached the base is zero, so Valor and the fund value are computed
                // on zero instead of throwing.
                if (item == null) return 0;

                return item.ValorParaCalculoBaseImposto;
            } }

        public virtual decimal Valor { get { return CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualIcms); } }
        /// <summary>
        /// The base is never reduced: the full item value is taxed.
        /// </summary>
        public virtual decimal PercentualBaseCalculo { get { return 100; } }
        public virtual decimal ValorFundoCombatePobrezaInterno { get { return CalculoService.CalcularValorImposto(ValorBaseCalculo, PercentualFundoCombatePobrezaInterno); } }

        public override string ToString()
        {
            // The rate is appended using the current culture's standard numeric format.
            return string.Format("{0}{1:N}", base.ToString(), PercentualIcms);
        }

        public override void SetarItem(MovimentacoesAgg.Itens.IItemDocumentoAuxiliarProduto item)
        {
            // The item is kept locally before passing it to the base class, so the calculated
            // properties here can read it.
            Item = item;
            base.SetarItem(item);
        }


        public PercentualTributado() : base()
        {
        }
    }
}
