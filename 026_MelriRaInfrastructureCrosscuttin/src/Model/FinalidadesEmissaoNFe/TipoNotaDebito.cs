namespace MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe
{
    /// <summary>
    /// Kind of debit note (tpNFDebito), written only for finNFe 6.
    /// </summary>
    public enum TipoNotaDebito
    {
        NaoSeAplica = 0,
        VinculadaOperacaoCredito = 1,
        Nenhum = NaoSeAplica
    }
}
