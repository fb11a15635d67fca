using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Maker of the SAT or MF-e device; it selects the device library that the fiscal receipt
    /// code loads.
    /// </summary>
    public enum MarcaSat
    {
        [Descricao("Nenhum")]
        Nenhum = 0,
        [Descricao("Bematech")]
        Bematech = 1,
        [Descricao("Braratro")]
        Braratro = 2,
        [Descricao("Care")]
        Care = 3,
        [Descricao("Control iD")]
        ControlId = 4,
        [Descricao("Daruma")]
        Daruma = 5,
        [Descricao("Dimep")]
        Dimep = 6,
        [Descricao("Elgin")]
        Elgin = 7,
        [Descricao("Epson")]
        Epson = 8,
        [Descricao("Gertec")]
        Gertec = 9,
        [Descricao("Nitere")]
        Nitere = 10,
        [Descricao("Sweda")]
        Sweda = 11,
        [Descricao("Tanca")]
        Tanca = 12,
        [Descricao("Urano")]
        Urano = 13
    }
}
