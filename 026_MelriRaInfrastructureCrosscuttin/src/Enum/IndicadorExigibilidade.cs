namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Whether the service tax is due (indISS of the invoice): 1 due, 2 not levied, 3 exempt, 4 export, 5 immune, 6 and 7 suspended.
    /// </summary>
    public enum IndicadorExigibilidade
    {
        Exigivel = 1,
        NaoIncidencia = 2,
        Isencao = 3,
        Exportacao = 4,
        ExigibilidadeSuspendedaporImunidade = 5,
        ExigibilidadeSuspensaDecisaoJudicial = 6,
        ExigibilidadeSuspensaProcessoAdministrativo = 7,
        ExigivelNaoJudiciariamente = Exigivel
    }
}
