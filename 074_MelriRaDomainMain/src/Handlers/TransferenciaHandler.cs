/*
 * Turns transfer events into account movements. When a transfer is added, it writes a debit on the
 * origin account, coded from the origin company's configuration, then a credit of the same value
 * on the destination account, coded from the destination company's configuration. When a transfer
 * is reversed, it writes the same pair with the credit and debit sides swapped and a reversal note
 * added to the observation and description. Configuration is looked up by the string form of a
 * company reference. The handler keeps no state beyond its two injected repositories.
 */
using System;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Events.FinanceirosEv;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.CreditosDebitos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Transferencias;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualizeAttribute]
    public class TransferenciaHandler : IDomainEventHandler<AdicionouTransferenciaEvent>, IDomainEventHandler<EstornouTransferenciaEvent>
    {
        /// <summary>
        /// Target of every movement built here; each event leads to two Add calls, origin side
        /// first, then destination side.
        /// </summary>
        private readonly IMovimentoContaRepositoryWrite _movimentoContaRepositoryWrite;
        /// <summary>
        /// Get takes the company reference as a string, and its result is cast to Configuracao, so
        /// any other returned type throws InvalidCastException.
        /// </summary>
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;

        /// <summary>
        /// Dependencies are stored as given, with no checks.
        /// </summary>
        public TransferenciaHandler(IMovimentoContaRepositoryWrite movimentoContaRepositoryWrite, IConfiguracaoRepositoryRead configuracaoRepositoryRead)
        {
            _movimentoContaRepositoryWrite = movimentoContaRepositoryWrite;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
        }

        public void Handle(AdicionouTransferenciaEvent domainEvent)
        {
            var transferencia = domainEvent.Entity;
            // The origin company's financial settings supply the plan of accounts and cost center
            // codes for the origin side.
            var configuracaoOrigem = (Configuracao)_configuracaoRepositoryRead.Get(transferencia.EmpresaReferencia.ToString());

            // The origin leg carries the full transfer value as a debit; for a transfer of 100,
            // the origin account gets a debit of 100, with the same document, description and
            // competence date as the transfer.
            var movimentoDebitoConta = 
                                    FluentFactory<MovimentoContaTransferenciaFactory>.Init()
                                        .SetarObservacao(transferencia.Observacao)
                                        .SetarContaReferencia(transferencia.ContaOrigem.Id)
                                        .SetarPlanoContaCodigo(configuracaoOrigem.Financeiro.PlanoContaOrigemTransferencia.Referencia)
                                        .SetarCentroCustoCodigo(configuracaoOrigem.Financeiro.CentroCustoOrigemTransferencia.Referencia)
                                        .SetarDescricao(transferencia.Descricao)
                                        .SetarDocumento(transferencia.Documento)
                                        .SetarDataHoraCompetencia(transferencia.DataHoraCompetencia)
                                        .SetarEmpresaReferencia(transferencia.EmpresaReferencia)
                                        .SetarCreditoDebito(FluentFactory<DebitoFactory>.Init().SetarValor(transferencia.Valor).Criar())
                                    .Criar();

            // The debit is handed to the repository before the destination configuration is read,
            // so a failure in the destination step comes after this Add has already run.
            _movimentoContaRepositoryWrite.Add(movimentoDebitoConta);

            // The destination company can differ from the origin, so each side is coded with its
            // own company's destination-transfer settings.
            var configuracaoDestino = (Configuracao)_configuracaoRepositoryRead.Get(transferencia.EmpresaDestinoReferencia.ToString());

            // The destination leg mirrors the origin leg with the same value, but as a credit, on
            // the destination account, and under the destination company.
            var movimentoCreditoConta =
                                    FluentFactory<MovimentoContaTransferenciaFactory>.Init()
                                        .SetarObservacao(transferencia.Observacao)
                                        .SetarContaReferencia(transferencia.ContaDestino.Id)
                                        .SetarPlanoContaCodigo(configuracaoDestino.Financeiro.PlanoContaDestinoTransferencia.Referencia)
                                        .SetarCentroCustoCodigo(configuracaoDestino.Financeiro.CentroCustoDestinoTransferencia.Referencia)
                                        .SetarDescricao(transferencia.Descricao)
                                        .SetarDocumento(transferencia.Documento)
                                        .SetarDataHoraCompetencia(transferencia.DataHoraCompetencia)
                                        .SetarEmpresaReferencia(transferencia.EmpresaDestinoReferencia)
                                        .SetarCreditoDebito(FluentFactory<CreditoFactory>.Init().SetarValor(transferencia.Valor).Criar())
                                    .Criar();

            _movimentoContaRepositoryWrite.Add(movimentoCreditoConta);

        }

        public void Handle(EstornouTransferenciaEvent domainEvent)
        {
            // Only the origin company's setting decides the competence date for both reversal
            // movements, including the destination one.
            var financeiro = ((Configuracao)_configuracaoRepositoryRead.Get(domainEvent.Entity.EmpresaReferencia.ToString())).Financeiro;
            var transferencia = domainEvent.Entity;
            var configuracaoOrigem = (Configuracao)_configuracaoRepositoryRead.Get(transferencia.EmpresaReferencia.ToString());

            // Reversing the origin side uses a credit, which offsets the original debit. An
            // observation "Pagamento" with document 123 becomes "Pagamento [Estorno documento
            // 123]". If UtilizarDataQuitacaoAoEstornar is true, the original competence date is
            // kept; otherwise the local clock is used.
            var movimentoDebitoConta =
                                    FluentFactory<MovimentoContaTransferenciaFactory>.Init()
                                        .SetarObservacao(string.Format("{0} [Estorno documento {1}]", transferencia.Observacao, transferencia.Documento))
                                        .SetarContaReferencia(transferencia.ContaOrigem.Id)
                                        .SetarPlanoContaCodigo(configuracaoOrigem.Financeiro.PlanoContaOrigemTransferencia.Referencia)
                                        .SetarCentroCustoCodigo(configuracaoOrigem.Financeiro.CentroCustoOrigemTransferencia.Referencia)
                                        .SetarDescricao(string.Format("{0} [Estorno documento {1}]", transferencia.Descricao, transferencia.Documento))
                                        .SetarDocumento(transferencia.Documento)
                                        .SetarDataHoraCompetencia(financeiro.UtilizarDataQuitacaoAoEstornar.Valor ? transferencia.DataHoraCompetencia : DateTime.Now)
                                        .SetarEmpresaReferencia(transferencia.EmpresaReferencia)
                                        .SetarCreditoDebito(FluentFactory<CreditoFactory>.Init().SetarValor(transferencia.Valor).Criar())
                                    .Criar();

            // The two reversal movements are added in the same order as the original pair.
            _movimentoContaRepositoryWrite.Add(movimentoDebitoConta);

            // The destination configuration supplies only the plan and cost center codes here; the
            // date rule still comes from the origin settings.
            var configuracaoDestino = (Configuracao)_configuracaoRepositoryRead.Get(transferencia.EmpresaDestinoReferencia.ToString());

            // The destination side is reversed with a debit that takes back the original credit.
            // DateTime.Now is read again here, so the two movements can carry slightly different
            // times.
            var movimentoCreditoConta =
                                    FluentFactory<MovimentoContaTransferenciaFactory>.Init()
                                        .SetarObservacao(string.Format("{0} [Estorno documento {1}]", transferencia.Observacao, transferencia.Documento))
                                        .SetarContaReferencia(transferencia.ContaDestino.Id)
                                        .SetarPlanoContaCodigo(configuracaoDestino.Financeiro.PlanoContaDestinoTransferencia.Referencia)
                                        .SetarCentroCustoCodigo(configuracaoDestino.Financeiro.CentroCustoDestinoTransferencia.Referencia)
                                        .SetarDescricao(string.Format("{0} [Estorno documento {1}]", transferencia.Descricao, transferencia.Documento))
                                        .SetarDocumento(transferencia.Documento)
                                        .SetarDataHoraCompetencia(financeiro.UtilizarDataQuitacaoAoEstornar.Valor ? transferencia.DataHoraCompetencia : DateTime.Now)
                                        .SetarEmpresaReferencia(transferencia.EmpresaDestinoReferencia)
                                        .SetarCreditoDebito(FluentFactory<DebitoFactory>.Init().SetarValor(transferencia.Valor).Criar())
                                    .Criar();

            // After this call, the destination account holds the original credit and this
            // offsetting debit of equal value.
            _movimentoContaRepositoryWrite.Add(movimentoCreditoConta);
        }
    }
}
