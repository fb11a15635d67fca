/*
 * Wraps a single long, the last NSU, fixed at construction and exposed only for reading outside
 * subclasses.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Eventos;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Eventos
{
    public class ConsultaDocumentoFacade : IConsultaDocumentoFacade
    {
        public ConsultaDocumentoFacade(long ultimoNsu)
        {
            UltimoNsu = ultimoNsu;
        }

        public long UltimoNsu { get; protected set; }
    }
}
