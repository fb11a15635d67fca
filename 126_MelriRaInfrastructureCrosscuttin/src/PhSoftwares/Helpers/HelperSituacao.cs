/*
 * Combines the system's document status with the documentoExtemporaneo and documentoComplementar
 * flags to pick a PhSoftwares status. The result is the underlying integer of the
 * SituacaoDocumentoPhSoftware enum.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Helpers
{
    public static class HelperSituacao
    {
        public static int ObterCodigo(int codigoSituacaoSistema, bool documentoExtemporaneo, bool documentoComplementar)
        {
            switch (codigoSituacaoSistema)
            {
                // For authorised documents the checks run from most to least specific, so both
                // flags together win over either one alone. For example, Autorizado with only
                // documentoExtemporaneo true yields AutorizadoExtemporaneo.
                case (int)Enum.SituacaoDocumentoFiscal.Autorizado:
                    if(documentoComplementar && documentoExtemporaneo)
                        return (int)Enum.SituacaoDocumentoPhSoftware.AutorizadoExtemporaneoComplementar;
                    if(documentoComplementar)
                        return (int)Enum.SituacaoDocumentoPhSoftware.AutorizadoComplementar;
                    if (documentoExtemporaneo)
                        return (int)Enum.SituacaoDocumentoPhSoftware.AutorizadoExtemporaneo;
                    return (int)Enum.SituacaoDocumentoPhSoftware.Autorizado;
                // Cancelled documents look only at documentoExtemporaneo, and
                // documentoComplementar has no effect. Denegado, Inutilizada and unknown statuses
                // ignore both flags.
                case (int)Enum.SituacaoDocumentoFiscal.Cancelado:
                    if (documentoExtemporaneo)
                        return (int)Enum.SituacaoDocumentoPhSoftware.CanceladoExtemporaneo;
                    return (int)Enum.SituacaoDocumentoPhSoftware.Cancelado;
                case (int)Enum.SituacaoDocumentoFiscal.Denegado:
                    return (int)Enum.SituacaoDocumentoPhSoftware.Denegado;
                case (int)Enum.SituacaoDocumentoFiscal.Inutilizada:
                    return (int)Enum.SituacaoDocumentoPhSoftware.Inutilizado;
                default:
                    return (int)Enum.SituacaoDocumentoPhSoftware.Outros;
            }
        }
    }
}
