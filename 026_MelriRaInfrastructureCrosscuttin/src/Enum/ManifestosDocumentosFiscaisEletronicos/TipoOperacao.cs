namespace MelriRa.Infrastructure.Crosscutting.Enum.ManifestosDocumentosFiscaisEletronicos
{
    /// <summary>
    /// The kind of operation of an MDF-e or a transport operation code (CIOT).
    /// </summary>
    public enum TipoOperacao
    {
        OperacaoTransporteLocalCarregamentoMesmoCodigoIntegracao = 0,
        Saida = 1,
        Entrada = 2,
        TransporteProprio = 3
    }
}
