/*
 * Keeps a contract's billing history in step with service-invoice events. When an invoice becomes
 * effective, a history entry with its issue date, number and id is appended to the contract it
 * references. When an invoice is cancelled, the entry pointing at its id is removed. Each handler
 * loads the contract through the read repository, changes it in memory, then saves it through the
 * write repository.
 */
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.GestaoContratos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class GestaoContratoHandler : IDomainEventHandler<EfetivouDocumentoFiscalEvent>,
                                         IDomainEventHandler<CancelouDocumentoFiscalEvent>
    {
        private readonly IGestaoContratoRepositoryRead _gestaoContratoRepositoryRead;
        private readonly IRepositoryWrite<GestaoContrato> _gestaoContratoRepositoryWrite;
        
        public GestaoContratoHandler(IGestaoContratoRepositoryRead gestaoContratoRepositoryRead,
                                     IRepositoryWrite<GestaoContrato> gestaoContratoRepositoryWrite)
        {
            _gestaoContratoRepositoryRead = gestaoContratoRepositoryRead;
            _gestaoContratoRepositoryWrite = gestaoContratoRepositoryWrite;
        }

        public void Handle(EfetivouDocumentoFiscalEvent domainEvent)
        {
			HelperObject.ToDo<NotaFiscalServico>(domainEvent.Entity, a =>
			{
                // An invoice with no contract reference reads and writes nothing.
                if (HelperObjectId.IsDefaultOrEmpty(a.GestaoContratoReferencia)) return;
		
                var contrato = _gestaoContratoRepositoryRead.GetById(a.GestaoContratoReferencia);

                var dataEmissao = a.DataHoraEmissao;
                var numero = a.Numero;
                var movimentacaoReferencia = a.Id;
                var historicoFaturamento = HistoricoFaturamento.Criar()
                    .ComDataEmissao(dataEmissao)
                    .ComNumero(numero)
                    .ComMovimentacaoReferencia(movimentacaoReferencia).Build();

                // There is no check for an existing entry with the same invoice id, so handling
                // the same event twice adds two entries.
                contrato.AdicionarHistoricoFaturamento(historicoFaturamento);

                _gestaoContratoRepositoryWrite.Update(contrato);
			});
        }

        public void Handle(CancelouDocumentoFiscalEvent domainEvent)
        {
            HelperObject.ToDo<NotaFiscalServico>(domainEvent.Entity, a =>
            {
                if (HelperObjectId.IsDefaultOrEmpty(a.GestaoContratoReferencia)) return;

                var movimentacao = a;
                var contrato = _gestaoContratoRepositoryRead.GetById(movimentacao.GestaoContratoReferencia);

                // Only the first entry whose reference equals the invoice id is removed; further
                // matches stay.
                if (contrato.HistoricosFaturamento.Any(x => x.MovimentacaoReferencia.Equals(movimentacao.Id)))
                {
                    var obj = contrato.HistoricosFaturamento.FirstOrDefault(x => x.MovimentacaoReferencia.Equals(movimentacao.Id));
                    contrato.HistoricosFaturamento.Remove(obj);
                }
                // The update runs even when no entry matched, saving the contract unchanged.
                _gestaoContratoRepositoryWrite.Update(contrato);
            });
        }
    }
}
