using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Tax situation of an item sold; SiglaPaf is the code that the PAF-ECF files write for it. Only
    /// these two carry a rate in those files.
    /// </summary>
    public enum Tributacao
    {
        [SiglaPaf("T")]
        Tributado,
        [SiglaPaf("F")]
        SubstituicaoTributaria
    }
}
