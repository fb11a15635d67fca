namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The paper width of the printer a mobile device prints on, as the device sends it (0 when it
    /// sends none). The names the callers give the same width stand for one value.
    /// </summary>
    public enum LarguraImpressoMobile
    {
        Vazio = 0,
        Nenhum = Vazio,
        None = Vazio,
        m50mm = 1,
        _48mm = m50mm,
        m58mm = 2,
        _58mm = m58mm,
        _58cm = m58mm,
        Centimetros57 = m58mm,
        BobinaTermica58MM = m58mm,
        m80mm = 3,
        _80mm = m80mm,
        b80 = m80mm,
        Centimetros80 = m80mm,
        BobinaTermica80MM = m80mm,
        ImpressoraFiscal80MM = m80mm,
        Quatro = 4,
        Padrao = Quatro,
        ImpressoPadrao = Quatro,
        Velox = 5,
        Olivetti = 6
    }
}
