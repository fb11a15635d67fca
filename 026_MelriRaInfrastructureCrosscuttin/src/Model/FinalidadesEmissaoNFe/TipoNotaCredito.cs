namespace MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe
{
    /// <summary>
    /// Kind of credit note (tpNFCredito), written only for finNFe 5.
    /// </summary>
    public enum TipoNotaCredito
    {
        NaoSeAplica = 0,
        MultaJuros = 1,
        ApropriacaoCreditoPresumido = 2,
        Retorno = 3,
        TransferenciaCreditoSucessao = 4,
        Nenhum = NaoSeAplica
    }
}
