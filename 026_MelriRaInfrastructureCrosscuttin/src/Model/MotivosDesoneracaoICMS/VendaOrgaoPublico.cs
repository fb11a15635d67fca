namespace MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS
{
    /// <summary>
    /// Relief reason 8: Venda a órgão público.
    /// </summary>
    public class VendaOrgaoPublico : MotivoDesoneracaoICMS
    {
        public VendaOrgaoPublico() : base(8, "Venda a órgão público")
        {
        }
    }
}
