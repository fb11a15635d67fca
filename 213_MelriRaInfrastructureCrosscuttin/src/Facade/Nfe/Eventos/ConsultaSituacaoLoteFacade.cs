/*
 * Pairs an environment type with a lot receipt number for a lot status query. Both properties are
 * get-only, so neither value can change after construction.
 */
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.Eventos
{
    public class ConsultaSituacaoLoteFacade : IConsultaSituacaoLoteFacade
    {
        public ConsultaSituacaoLoteFacade(int tipoAmbiente, long numeroReciboLote)
        {
            TipoAmbiente = tipoAmbiente;
            NumeroReciboLote = numeroReciboLote;
        }

        public int TipoAmbiente { get; }

        public long NumeroReciboLote { get; }
    }
}
