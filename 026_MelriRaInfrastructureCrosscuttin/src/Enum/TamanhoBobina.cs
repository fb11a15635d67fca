using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Width of the paper roll of the receipt printer, which picks the 40-column layout of prints.
    /// </summary>
    public enum TamanhoBobina
    {
        [Descricao("79/80 mm")]
        Bobina80Mm = 0,
        [Descricao("56/57/58 mm")]
        Bobina56Mm57Mm58Mm = 1
    }
}
