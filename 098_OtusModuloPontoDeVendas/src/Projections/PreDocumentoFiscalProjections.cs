/*
 * Converts a PreDocumentoFiscal into a paused copy by passing it unchanged to
 * PreDocumentoFiscalPausado.Criar.
 */
using Otus.Modulo.PontoDeVendas.Aggregates;

namespace Otus.Modulo.PontoDeVendas.Projections
{
    public static class PreDocumentoFiscalProjections
    {
        public static PreDocumentoFiscalPausado ProjectedPreDocumentoFiscalAsPreDocumentoFiscalPausado(this PreDocumentoFiscal preDocumentoFiscal)
        {
            return PreDocumentoFiscalPausado.Criar(preDocumentoFiscal);
        }
    }
}
