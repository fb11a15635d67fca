namespace MelriRa.Infrastructure.Crosscutting.Model.TiposViaTransporte
{
    /// <summary>
    /// Entrada / saída ficta (code 10).
    /// </summary>
    public class EntradaSaidaFicta : TipoViaTransporte
    {
        public EntradaSaidaFicta() : base(10, "Entrada / saída ficta")
        {
        }
    }
}
