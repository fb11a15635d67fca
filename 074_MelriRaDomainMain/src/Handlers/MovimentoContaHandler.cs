/*
 * Turns parcel domain events into account movement records. A reversal writes a reversed movement.
 * A settlement, plain or by boleto, goes through one shared routine that adds a new movement or
 * updates the entries already stored for that parcel and credit/debit type. Handlers read the
 * company's financial configuration, keyed by the parcel's company reference, where a setting is
 * needed. The boleto path first checks the parcel's boletos and, when it records, conciliates the
 * movement automatically under the event's user name.
 */
using MongoDB.Bson;
using MoreLinq;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Financeiros;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Boletos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.MovimentosConta;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Events.FinanceirosEv;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Linq;

namespace MelriRa.Domain.Main.Handlers
{
    [DoNotVirtualize]
    public class MovimentoContaHandler :
        IDomainEventHandler<DepoisEstornarParcelaEvent>,
        IDomainEventHandler<DepoisQuitarParcelaEvent>,
        IDomainEventHandler<DepoisQuitarParcelaComBoletoEvent>
    {
        private readonly IMovimentoContaRepositoryWrite _movimentoContaWriteRepository;
        private readonly IMovimentoContaRepositoryRead _movimentoContaReadRepository;
        private readonly IConfiguracaoRepositoryRead _configuracaoReadRepository;
        private readonly IBoletoRepositoryRead _boletoReadRepository;

        public MovimentoContaHandler(IMovimentoContaRepositoryWrite movimentoContaRepositoryWrite,
                                     IConfiguracaoRepositoryRead configuracaoRepositoryRead,
                                     IMovimentoContaRepositoryRead movimentoContaRepositoryRead,
                                     IBoletoRepositoryRead boletoRepositoryRead)
        {
            _movimentoContaWriteRepository = movimentoContaRepositoryWrite;
            _configuracaoReadRepository = configuracaoRepositoryRead;
            _movimentoContaReadRepository = movimentoContaRepositoryRead;
            _boletoReadRepository = boletoRepositoryRead;
        }

        public void Handle(DepoisEstornarParcelaEvent domainEvent)
        {
            // The configuration is looked up by the parcel's company reference as a string, so
            // each company's own financial settings apply.
            Financeiro financeiro = _configuracaoReadRepository.Get(domainEvent.Parcela.EmpresaReferencia.ToString()).Financeiro;

            // The configured flag's value is passed straight to the parcel, which builds the
            // reversed movement; it is stored first and Adicionar is called on it afterwards.
            var movimentoConta = (domainEvent.Parcela.ObterMovimentoContaEstornada(financeiro.UtilizarDataQuitacaoAoEstornar.Valor));
            _movimentoContaWriteRepository.Add(movimentoConta);
            movimentoConta.Adicionar();
        }

        public void Handle(DepoisQuitarParcelaEvent domainEvent)
        {
            // Plain settlements carry no user, so an empty login is passed and the movement is
            // never conciliated here.
            AdicionarMovimentoConta(domainEvent.Parcela, "", false);
        }

        private void AdicionarMovimentoConta(Parcela parcela, string login, bool cancelado)
        {
            GerarLog gerarLog = new GerarLog();
            gerarLog.GravarLog("Chegou no adicionar movimento conta");
            MovimentoConta movimentoConta = parcela.ObterMovimentoContaQuitada();
            // Existing entries are matched on both the parcel reference taken from the new
            // movement and its credit/debit type, so a debit and a credit for the same parcel
            // count as separate entries.
            var lancamentosParcela = _movimentoContaReadRepository.Find(MovimentoContaSpecificationEx.PorTipoCreditoDebito(MovimentoContaSpecification.PorParcelaReferencia(movimentoConta.To<IMovimentoContaParcelaReferencia>().ParcelaReferencia), movimentoConta.CreditoDebito));
            if (!lancamentosParcela.Any())
            {
                gerarLog.GravarLog("Não encontrou lançamento e vai adicionar");
                _movimentoContaWriteRepository.Add(movimentoConta);
            }
            else
            {
                gerarLog.GravarLog("Encontrou lançamento e vai atualizar");
                // In this branch the entries already found are updated, and the freshly built
                // movement is not itself stored.
                _movimentoContaWriteRepository.Update(lancamentosParcela);
            }
            // Adicionar runs in both branches, after the repository call.
            movimentoConta.Adicionar();
            // Only the boleto handler passes true, so only boleto settlements are conciliated,
            // using the event's user name and a fixed note, then saved again.
            if (cancelado)
            {
                movimentoConta.Conciliar(login, "Conciliado automaticamente");
                _movimentoContaWriteRepository.Update(movimentoConta);
            }
        }

        public void Handle(DepoisQuitarParcelaComBoletoEvent domainEvent)
        {
            Financeiro financeiro = _configuracaoReadRepository.Get(domainEvent.Parcela.EmpresaReferencia.ToString()).Financeiro;
            var boleto = _boletoReadRepository.Find(BoletoSpecification.PorParcelaReferencia(domainEvent.Parcela.Id));

            // All is true on an empty result, so a parcel with no boletos found records a movement
            // only when the configuration flag is set. Example: boletos [antecipado, not
            // antecipado] means All is false, so the movement is recorded whatever the flag says.
            if (!boleto.All(x => x.Antecipado) || financeiro.EfetuarLancamentoEmMovimentacoesDaContaAoQuitarBoletoAntecipado.Valor)
            {
                AdicionarMovimentoConta(domainEvent.Parcela, domainEvent.NomeUsuario, true);
            }
        }
    }
}
