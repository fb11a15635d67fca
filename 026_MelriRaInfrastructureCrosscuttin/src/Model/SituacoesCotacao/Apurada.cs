namespace MelriRa.Infrastructure.Crosscutting.Model.SituacoesCotacao
{
    /// <summary>
    /// A quotation whose proposals have been compared.
    /// </summary>
    public class Apurada : SituacaoCotacao, ICotacaoEmAndamento
    {
        public Apurada() : base(3, "Apurada", "#FF8C00", "Apurar")
        {
        }
    }
}
