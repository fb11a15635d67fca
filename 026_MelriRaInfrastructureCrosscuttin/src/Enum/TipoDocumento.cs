using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// Kind of electronic fiscal document; its Descricao names the document's folder. The
    /// spellings the callers use for one kind share its value.
    /// </summary>
    public enum TipoDocumento
    {
        [Descricao("NFe")]
        Nfe = 0,
        [Descricao("NFe")]
        NFe = Nfe,
        [Descricao("NFe")]
        NFE = Nfe,
        [Descricao("NFCe")]
        Nfce = 1,
        [Descricao("NFCe")]
        NFCe = Nfce,
        [Descricao("NFCe")]
        NFCE = Nfce,
        [Descricao("CTe")]
        CTe = 2,
        [Descricao("MDFe")]
        MDFe = 3,
        [Descricao("SAT")]
        SAT = 4
    }
}
