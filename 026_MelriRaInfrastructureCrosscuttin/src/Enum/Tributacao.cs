namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Taxation of an item in a fiscal printer (ECF): by rate, exempt, not taxed, tax substitution,
    /// reduced base, services (ISS), and the ISS and special cases the accounting exports tell
    /// apart.
    /// </summary>
    public enum Tributacao
    {
        Nenhum = 0,
        Aliquota,
        Isencao,
        NaoTributada,
        SubstituicaoTributaria,
        ICMSRetidoST,
        ReducaoBase,
        Servicos,
        AliquotaIss,
        NaoIncidenciaIss,
        Importacao,
        RegimeCaixa,
        RetencaoIss,
        IssqnSubstituicaoTributaria
    }
}
