/*
 * Turns events for effected and cancelled fiscal documents into GalsazaPro sale synchronization
 * records. Both handlers pass the event's entity to one private method, which first reads the
 * company configuration and stops unless GalsazaPro is enabled there. The record is built and
 * added on a separate thread, so Handle returns before the write happens and the caller gets
 * nothing back from it.
 */
using System;
using System.Threading;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.GalsazaPro;
using MelriRa.Domain.Main.Events;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.HelpersInfra;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Data.Core.Interfaces;


namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class DocumentosFiscaisEletronicosGalsazaProHandler :
        IDomainEventHandler<EfetivouDocumentoFiscalEvent>,
        IDomainEventHandler<CancelouDocumentoFiscalEvent>
    {
        /// <summary>
        /// Receives one VendaSincronizacaoGalsazaPro for each movement that passes the checks
        /// below.
        /// </summary>
        private readonly IRepositoryBaseWrite<VendaSincronizacaoGalsazaPro> _repositoryWrite;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;

        public DocumentosFiscaisEletronicosGalsazaProHandler(IRepositoryBaseWrite<VendaSincronizacaoGalsazaPro> repositoryWrite, IConfiguracaoRepositoryRead configuracaoRepositoryRead)
        {
            _repositoryWrite = repositoryWrite;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
        }
        
        public void Handle(EfetivouDocumentoFiscalEvent domainEvent)
        {
            GerarNoSincronizacaoArquivoGalsazaPro(domainEvent.Entity);
        }

        public void Handle(CancelouDocumentoFiscalEvent domainEvent)
        {
            GerarNoSincronizacaoArquivoGalsazaPro(domainEvent.Entity);
        }

        private void GerarNoSincronizacaoArquivoGalsazaPro(IMovimentacaoEfetivacao entity)
        {
            // Configuration is looked up by the company reference as a string; when the GalsazaPro
            // flag is false, nothing is queued and no thread starts.
            if (!_configuracaoRepositoryRead.Get(entity.EmpresaReferencia.ToString()).Geral.GalsazaProValido)
                return;

            // The lambda captures entity and the repository field, so both are used after Handle
            // has returned.
            new Thread(() =>
            {
                try
                {
                    // No caso de saídas de CF ele NÃO pode gerar o arquivo pois não existe a relação de itens e pagamentos no mesmo registro.
                    // A venda de pagameno CF está no E-CF e na Venda está a "Venda do balcao" para usar o item de pagamento + massa
                    if (entity.IsNot<IMovimentacaoPagamento>())
                    {
                        // Payment movements were excluded above; of the rest, only Movimentacao
                        // instances carry the fields the record needs, and others are dropped.
                        var movimentacao = entity as Movimentacao;

                        if (movimentacao == null)
                            return;

                        // The cancelled flag comes from the movement's current situation, so one
                        // method serves both events: a movement whose situation is Cancelado
                        // yields true, any other situation false.
                        _repositoryWrite.Add(FluentFactory<VendaSincronizacaoGalsazaProFactory>.Init()
                            .SetarReferencia(movimentacao.Id)
                                .SetarEmpresaReferencia(movimentacao.EmpresaReferencia) 
                                    .SetarNumero(movimentacao.Numero) 
                                        .SetarData(movimentacao.DataHoraEmissao)
                                            .SetarCancelada(movimentacao.Situacao.Is<Cancelado>()) 
                                                .SetarTotal(movimentacao.Total) 
                                                     .SetarTipo(movimentacao.Tipo)
                                                        .Criar());
                    }
                }
                catch (Exception)
                {
                }
            }).Start();
        }
    }
}
