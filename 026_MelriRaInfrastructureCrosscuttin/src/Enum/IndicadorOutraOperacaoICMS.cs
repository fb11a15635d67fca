namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// IND_APUR_ICMS of record 1900, the sub-ledger of other ICMS operations: codes 3 to 8.
    /// </summary>
    public enum IndicadorOutraOperacaoICMS
    {
        Apuracao1 = 3,
        Apuracao2 = 4,
        Apuracao3 = 5,
        Apuracao4 = 6,
        Apuracao5 = 7,
        Apuracao6 = 8,
        ConsolidacaoRegistro1900 = 0,
        Outros = 9
    }
}
