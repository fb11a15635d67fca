namespace MelriRa.Infrastructure.Crosscutting.Model.TiposViaTransporte
{
    /// <summary>
    /// Conduto / rede de transmissão (code 8).
    /// </summary>
    public class CondutoRedeTransmissao : TipoViaTransporte
    {
        public CondutoRedeTransmissao() : base(8, "Conduto / rede de transmissão")
        {
        }
    }
}
