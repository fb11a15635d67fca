/*
 * Wraps the batch query results of an NFS-e submission and exposes the sequence exactly as it was
 * passed in.
 */
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica
{
    public class RetornoEnvio
    {
        public RetornoEnvio(IEnumerable<RetornoConsultaLote> retornosConsultaLote)
        {
            RetornosConsultaLote = retornosConsultaLote;
        }

        public IEnumerable<RetornoConsultaLote> RetornosConsultaLote { get; }
    }
}
