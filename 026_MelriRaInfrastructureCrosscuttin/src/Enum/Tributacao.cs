using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Taxation of an item in a fiscal printer (ECF): by rate, exempt, not taxed, tax substitution,
    /// reduced base, services (ISS), and the ISS and special cases the accounting exports tell
    /// apart. SiglaPaf is the code that the PAF-ECF files write for it.
    /// </summary>
    public enum Tributacao
    {
        Nenhum = 0,
        [SiglaPaf("T")]
        Aliquota,
        [SiglaPaf("I")]
        Isencao,
        [SiglaPaf("N")]
        NaoTributada,
        [SiglaPaf("F")]
        SubstituicaoTributaria,
        ICMSRetidoST,
        ReducaoBase,
        Servicos,
        [SiglaPaf("S")]
        AliquotaIss,
        NaoIncidenciaIss,
        Importacao,
        RegimeCaixa,
        RetencaoIss,
        IssqnSubstituicaoTributaria
    }
}
