/*
 * When a fiscal document is effected and its NotaFiscal is a purchase invoice, locates and moves
 * that invoice's XML through GeradorArquivos. The company CNPJ, the access key and the entry/exit
 * date identify the file.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class GeradorArquivosHandler : IDomainEventHandler<EfetivouDocumentoFiscalEvent>
    {
        public void Handle(EfetivouDocumentoFiscalEvent domainEvent)
        {
            // Events without a NotaFiscal are ignored, as are those whose NotaFiscal is not a
            // NotaFiscalCompra.
            if (HelperObject.IsNull(domainEvent.NotaFiscal))
                return;

            var notaFiscalCompra = domainEvent.NotaFiscal as NotaFiscalCompra;

            if (notaFiscalCompra == null)
                return;

            // Runs synchronously on the event's thread.
            new GeradorArquivos(notaFiscalCompra.Empresa.Cnpj).ProcurarEMoverXml(notaFiscalCompra.ChaveAcesso, notaFiscalCompra.DataHoraEntradaSaida);
        }
    }
}
