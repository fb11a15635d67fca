namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The status of a listing on Mercado Livre.
    /// </summary>
    public enum StatusAnuncioMercadoLivre
    {
        Ativo = 0,
        Finalizado = 1,
        PausadoEncerrado = 2,
        PendenteIntegracaoMercadoLivre = 3,
        EmAndamento = 4,
        Inativo = 5,
        Pausado = 6
    }
}
