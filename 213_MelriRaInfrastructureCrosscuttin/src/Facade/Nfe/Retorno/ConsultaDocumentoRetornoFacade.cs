/*
 * Bundles the last NSU of a query with a sequence of IResumoDocumentoFacade summaries, both
 * assigned only in the constructor.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentosResumidos;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Retorno
{
    public class ConsultaDocumentoRetornoFacade : IConsultaDocumentoRetornoFacade
    {
        public ConsultaDocumentoRetornoFacade(long ultimoNsu, IEnumerable<IResumoDocumentoFacade> documentos)
        {
            UltimoNsu = ultimoNsu;
            // Documentos keeps the caller's sequence reference as is, so mutations to the source
            // list remain visible and a deferred query is re-evaluated each time it is enumerated.
            Documentos = documentos;
        }

        public long UltimoNsu { get; protected set; }

        public IEnumerable<IResumoDocumentoFacade> Documentos { get; protected set; }
    }
}
