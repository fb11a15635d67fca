/*
 * Two debit kinds built on the shared credit/debit item: a purchase debit whose Origem embeds its
 * movement type-number text, and a manual debit with fixed Origem and Tipo labels.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback
{
    using MongoDB.Bson;

    public class ItemDebitoCashback : ItemCreditoDebitoCashback
    {
        private string _tipoNumeroMovimentacao;

        public override string Origem { get { return string.Format("Compra efetuada descontando cashback - {0}", TipoNumeroMovimentacao); } }
        public override string Tipo { get { return "Débito"; } }
        /// <summary>
        /// Protected setter, so only this type or a derived type can assign it.
        /// </summary>
        public virtual string TipoNumeroMovimentacao
        {
            get { return _tipoNumeroMovimentacao; }
            protected set { _tipoNumeroMovimentacao = value; }
        }
    }

    public class ItemDebitoCashbackManual : ItemCreditoDebitoCashback
    {
        public override string Origem { get { return "Débito gerado manualmente"; } }
        public override string Tipo { get { return "Manual"; } }
    }
}
