using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Events.FinanceirosEv;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Domain.Main.Services;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class PagamentoRecebimentoHandler : IDomainEventHandler<EfetivouDocumentoFiscalEvent>,
        IDomainEventHandler<CancelouDocumentoFiscalEvent>,
        IDomainEventHandler<InutilizouDocumentoFiscalEletronicoEvent>,
        IDomainEventHandler<EfetivouConhecimentoTransporteEvent>,
        IDomainEventHandler<CancelouConhecimentoTransporteEvent>
    {

        #region Injeção de repositório

        //write
        private readonly IRepositoryWrite<ParcelaPagamento> parcelaPagamentoRepositoryWrite;
        /// <summary>
        /// This write repository also exposes UpdateAsync, which the background receipt path in
        /// EfetivouEvent uses.
        /// </summary>
        private readonly IParcelaRecebimentoRepositoryWrite parcelaRecebimentoRepositoryWrite;

        //read
        private readonly IRepositoryRead<ParcelaRecebimento> parcelaRecebimentoRepositoryRead;
        /// <summary>
        /// The read repositories are used only by CancelamentoEvent, to fetch each instalment's
        /// stored Versao before it is written back.
        /// </summary>
        private readonly IRepositoryRead<ParcelaPagamento> parcelaPagamentoRepositoryRead;
        #endregion

        /// <summary>
        /// The constructor stores the injected repositories as they are, with no null checks.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public PagamentoRecebimentoHandler(IRepositoryWrite<ParcelaPagamento> parcelaPagamentoRepositoryWrite, IParcelaRecebimentoRepositoryWrite parcelaRecebimentoRepositoryWrite, IRepositoryRead<ParcelaRecebimento> parcelaRecebimentoRepositoryRead,IRepositoryRead<ParcelaPagamento> parcelaPagamentoRepositoryRead)
        {

            this.parcelaPagamentoRepositoryWrite = parcelaPagamentoRepositoryWrite;
            this.parcelaRecebimentoRepositoryWrite = parcelaRecebimentoRepositoryWrite;
            this.parcelaRecebimentoRepositoryRead = parcelaRecebimentoRepositoryRead;
            this.parcelaPagamentoRepositoryRead = parcelaPagamentoRepositoryRead;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Handle(EfetivouDocumentoFiscalEvent domainEvent)
        {
            // Both casts are explicit, so an event whose Entity does not implement
            // IMovimentacaoPagamentoRecebimento throws InvalidCastException here.
            EfetivouEvent((IPagamentoRecebimento)((IMovimentacaoPagamentoRecebimento)domainEvent.Entity).PagamentoRecebimento);

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Handle(CancelouDocumentoFiscalEvent domainEvent)
        {
            // Cancellation, transport cancellation and inutilização all share CancelamentoEvent.
            CancelamentoEvent((IPagamentoRecebimento)((IMovimentacaoPagamentoRecebimento)domainEvent.Entity).PagamentoRecebimento);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Handle(EfetivouConhecimentoTransporteEvent domainEvent)
        {
            EfetivouEvent((IPagamentoRecebimento)((IMovimentacaoPagamentoRecebimento)domainEvent.Entity).PagamentoRecebimento);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Handle(CancelouConhecimentoTransporteEvent domainEvent)
        {
            CancelamentoEvent((IPagamentoRecebimento)((IMovimentacaoPagamentoRecebimento)domainEvent.Entity).PagamentoRecebimento);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void EfetivouEvent(IPagamentoRecebimento PagamentoRecebimento)
        {
            PagamentoRecebimento.ToDo<Pagamento>(pagamento => {

                var parcelasPag = pagamento.ObterParcelas();
                // An empty instalment list skips the Update call entirely.
                if (!parcelasPag.Any()) return;
                parcelaPagamentoRepositoryWrite.Update(parcelasPag);
            });

            PagamentoRecebimento.ToDo<Recebimento>(recebimento =>
            {
                // StartNew with an async lambda returns as soon as the lambda first awaits, and
                // nothing here waits on that task.
                Task.Factory.StartNew(async () =>
                {
                    // Instalments whose species code is 23 are never updated on this path.
                    var parcelasReceb = recebimento.ObterParcelas().Where(parcela => parcela.EspeciePagamento.Codigo != 23);

                    if (parcelasReceb.Any())
                    {
                        // The company of the first remaining instalment picks the configuration
                        // used for all of them.
                        var id = parcelasReceb.FirstOrDefault().Empresa.Id;

                        var configEmpresa = ConfiguracaoService.ObterConfiguracao(id.ToString());

                        if (configEmpresa?.Financeiro != null && configEmpresa.Financeiro.GerarMovimentacaoFinanceiraCreditoLoja.Valor)
                        {
                            await parcelaRecebimentoRepositoryWrite.UpdateAsync(parcelasReceb);
                        }
                        else
                        {
                            // When the flag is off or the configuration is missing, filtering
                            // starts again from all instalments and drops codes 22 and 5. For
                            // example, codes {1, 5, 22} leave only {1}.
                            parcelasReceb = recebimento.ObterParcelas().Where(parcela => parcela.EspeciePagamento.Codigo != 22
                            && parcela.EspeciePagamento.Codigo != 5);

                            if (parcelasReceb.Any())
                                await parcelaRecebimentoRepositoryWrite.UpdateAsync(parcelasReceb);
                        }
                    }

                    // The raised event carries the boleto instalments of whichever set
                    // parcelasReceb last held. If the first filter left nothing, that is an empty
                    // sequence, and the event is still raised.
                    DomainEvent.Raise(new EfetivouParcelasRecebimentoBoletoEvent(parcelasReceb.OfType<ParcelaRecebimentoBoleto>()));
                });
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CancelamentoEvent(IPagamentoRecebimento PagamentoRecebimento)
        {
            PagamentoRecebimento.ToDo<Pagamento>(pagamento => {

                var parcelasPag = pagamento.ObterParcelas();

                if (!parcelasPag.Any()) return;

                foreach (var item in parcelasPag)
                {
                    // Each instalment is looked up by Id so that it carries the stored Versao when
                    // it is updated.
                    var parcelaDoBanco = parcelaPagamentoRepositoryRead.GetById(item.Id);

                    // An instalment with no stored row keeps its own Versao and is still part of
                    // the Update below.
                    if (!parcelaDoBanco.IsNotNull()) continue;

                    item.AtualizarVersao(parcelaDoBanco.Versao);
                }

                parcelaPagamentoRepositoryWrite.Update(parcelasPag);

            });

            PagamentoRecebimento.ToDo<Recebimento>(recebimento =>
            {
                var parcelasReceb = recebimento.ObterParcelas().Where(parcela => parcela.EspeciePagamento.Codigo != 23);

                if (!parcelasReceb.Any()) return;

                foreach (var item in parcelasReceb)
                {
                    var parcelaDoBanco = parcelaRecebimentoRepositoryRead.GetById(item.Id);

                    if (!parcelaDoBanco.IsNotNull()) continue;

                    item.AtualizarVersao(parcelaDoBanco.Versao);
                }

                // The lookup uses the company of the first filtered instalment, which exists
                // because of the Any check above.
                var id = parcelasReceb.FirstOrDefault().Empresa.Id;

                var configEmpresa = ConfiguracaoService.ObterConfiguracao(id.ToString());

                // With the flag on, instalments of every code except 23 are written and the method
                // stops.
                if (configEmpresa?.Financeiro != null && configEmpresa.Financeiro.GerarMovimentacaoFinanceiraCreditoLoja.Valor)
                {
                    parcelaRecebimentoRepositoryWrite.Update(parcelasReceb);
                    return;
                }

                // This filter narrows the set that already excludes 23, so codes {1, 5, 22, 23}
                // end up as {1}.
                parcelasReceb = parcelasReceb.Where(parcela => parcela.EspeciePagamento.Codigo != 22
                    && parcela.EspeciePagamento.Codigo != 5);

                if (!parcelasReceb.Any()) return;

                parcelaRecebimentoRepositoryWrite.Update(parcelasReceb);
            });
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Handle(InutilizouDocumentoFiscalEletronicoEvent domainEvent)
        {
            // Inutilização reverses the instalments the same way a cancellation does.
            CancelamentoEvent((IPagamentoRecebimento)((IMovimentacaoPagamentoRecebimento)domainEvent.Entity).PagamentoRecebimento);
        }
    }
}
