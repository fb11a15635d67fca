/*
 * Bundles the last NSU returned by a query with a sequence of IResumoDocumentoCteFacade summaries,
 * both fixed by the constructor.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentosResumidos;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Retorno;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Retorno
{
    public class ConsultaDocumentoRetornoCteFacade : IConsultaDocumentoRetornoCteFacade
    {
        public ConsultaDocumentoRetornoCteFacade(long ultimoNsu, IEnumerable<IResumoDocumentoCteFacade> documentos)
        {
            UltimoNsu = ultimoNsu;
            // The sequence is stored by reference, not copied, so later changes to the source show
            // through Documentos. A lazy query also runs again on each enumeration.
            Documentos = documentos;
        }

        public long UltimoNsu { get; protected set; }

        public IEnumerable<IResumoDocumentoCteFacade> Documentos { get; protected set; }
    }
}
