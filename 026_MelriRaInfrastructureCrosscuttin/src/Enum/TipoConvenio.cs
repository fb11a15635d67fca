namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The kind of an agreement (pharmacy programmes, ...).
    /// </summary>
    public enum TipoConvenio
    {
        Nenhum = 0,
        FarmaciaPopular = 1,
        ConsigaAki = 2,
        Moderna = 3,
        Qualifarma = 4
    }
}
