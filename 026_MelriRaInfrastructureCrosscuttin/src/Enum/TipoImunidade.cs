namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Kind of tax immunity of a service, written as its code when the tax is not due by immunity.
    /// </summary>
    public enum TipoImunidade
    {
        NaoTemImunidade = 0,
        ImunidadeIPI = 1,
        ImunidadeICMS = 2,
        ImunidadeISS = 3,
        ImunidadeRendasServicosFuncoesDelegadasSenacSescCOFINS = 4,
        Nenhum = NaoTemImunidade
    }
}
