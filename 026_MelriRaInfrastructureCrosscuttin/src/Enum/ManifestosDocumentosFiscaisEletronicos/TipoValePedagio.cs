namespace MelriRa.Infrastructure.Crosscutting.Enum.ManifestosDocumentosFiscaisEletronicos
{
    /// <summary>
    /// The kind of a toll voucher of an MDF-e.
    /// </summary>
    public enum TipoValePedagio
    {
        ModalRodoviario = 0,
        ModalAquaviarioOuFerroviario = 1
    }
}
