namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesCotacao
{
    /// <summary>
    /// A quotation closed with its winners, from which purchase orders are made.
    /// </summary>
    public class Fechada : SituacaoCotacao, ICotacaoConcluida
    {
        public Fechada() : base(4, "Fechada", "#008000", "Fechar")
        {
        }
    }
}
