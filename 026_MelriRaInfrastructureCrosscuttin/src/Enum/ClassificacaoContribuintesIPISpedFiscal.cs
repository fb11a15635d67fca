namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// CLAS_ESTAB_IND of record 0002, the IPI classification of the establishment, written with two
    /// digits.
    /// </summary>
    public enum ClassificacaoContribuintesIPISpedFiscal
    {
        IndustrialOuEquiparadoAIndustrial = 0,
        Atacadista = 1,
        Importador = 2,
        IndustrialQueTambemExerceAtividadeDeComerciante = 3,
        IndustrialQueExerceExclusivamenteAtividadeDeComercianteSemEncomenda = 4,
        Outros = 99
    }
}
