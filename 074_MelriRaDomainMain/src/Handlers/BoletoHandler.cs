/*
 * Keeps stored bank slips (Boleto) and DePagar records in step with receivable instalments as
 * instalment events arrive. Most handlers find the slip whose ParcelaReceberReferencia equals the
 * instalment id, then liquidate, flag, deactivate, move or replace it. Many paths also call
 * PreencherDePagar, which adds a Pago DePagar record when the instalment carries an IdDePagar. Two
 * handlers instead build a DePagar record directly, with situation Cancelado or
 * VencimentoAlterado. Slip changes go through the Boleto write repository, and DePagar records go
 * through AddAsync on their own repository.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.DePagar;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Boletos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Events.FinanceirosEv;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using System;
using System.Linq;
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Handlers
{
    /// <summary>
    /// Handles eleven event types, and several of them share private helpers. DepoisQuitarParcela
    /// and the card or digital-wallet settlement event both reach AtualizarBoleto. Reversal and
    /// cancellation both reach DesativarBoleto.
    /// </summary>
    [DoNotVirtualize]
    public class BoletoHandler : IDomainEventHandler<EfetivouParcelasRecebimentoBoletoEvent>,
                                 IDomainEventHandler<DepoisQuitarParcelaEvent>,
                                 IDomainEventHandler<DepoisQuitarParcelaComBoletoEvent>,
                                 IDomainEventHandler<DepoisQuitarParcelaComExtratoEvent>,
                                 IDomainEventHandler<DepoisEfetivarParcelaEvent>,
                                 IDomainEventHandler<DepoisEstornarParcelaEvent>,
                                 IDomainEventHandler<DepoisCancelarParcelaEvent>,
                                 IDomainEventHandler<DepoisQuitarParcelaComGeracaoParcelasCartaoECarteiraDigitalEvent>,
                                 IDomainEventHandler<BaixarBoletoDePagarEvent>,
                                 IDomainEventHandler<AlterarVencimentoBoletoDePagarEvent>,
                                 IDomainEventHandler<BaixarBoletoDePagarPorTrocaDeContaEvent>
    {
        private readonly IRepositoryWrite<Boleto> _boletoRepositoryWrite;
        private readonly IRepositoryWrite<DePagar> _dePagarRepositoryWrite;
        private readonly IRepositoryRead<Boleto> _boletoRepositoryRead;
        /// <summary>
        /// Store for slips whose instalment has been confirmed as something other than a boleto
        /// instalment. Only the DepoisEfetivarParcela handler writes to it.
        /// </summary>
        private readonly IRepositoryBaseWrite<BoletoSemParcelaRecebimentoBoleto> _boletoSemParcelaRecebimentoRepositoryWrite;
        /// <summary>
        /// Re-reads an instalment by id as a ParcelaRecebimento, so PreencherDePagar gets its
        /// IdDePagar and EmpresaReferencia when the event only holds a Parcela.
        /// </summary>
        private readonly IParcelaRepositoryRead<ParcelaRecebimento> _ParcelaRecebimentoRead;

        public BoletoHandler(IRepositoryWrite<Boleto> boletoRepositoryWrite,
                             IRepositoryRead<Boleto> boletoRepositoryRead,
                             IRepositoryBaseWrite<BoletoSemParcelaRecebimentoBoleto> boletoSemParcelaRecebimentoRepositoryWrite,
                             IRepositoryWrite<DePagar> dePagarRepositoryWrite,
                             IParcelaRepositoryRead<ParcelaRecebimento> ParcelaRecebimentoRead)
        {
            _boletoRepositoryWrite = boletoRepositoryWrite;
            _boletoRepositoryRead = boletoRepositoryRead;
            _boletoSemParcelaRecebimentoRepositoryWrite = boletoSemParcelaRecebimentoRepositoryWrite;
            _dePagarRepositoryWrite = dePagarRepositoryWrite;
            _ParcelaRecebimentoRead = ParcelaRecebimentoRead;
        }

        /// <summary>
        /// Replaces the stored slips for a batch of boleto instalments. Each instalment gets a
        /// freshly built slip that keeps the advance-payment data of its old one. Then the old
        /// slips are deleted and the new ones added.
        /// </summary>
        public void Handle(EfetivouParcelasRecebimentoBoletoEvent domainEvent)
        {
            var parcelasRecebimentoBoleto = domainEvent.Entity;

            // One query fetches every stored slip whose ParcelaReceberReferencia is among the
            // batch's instalment ids, so CriarBoleto can match each instalment in memory.
            var boletosDaBase = _boletoRepositoryRead.GetIn<ObjectId>(x => x.ParcelaReceberReferencia,
                                                                      parcelasRecebimentoBoleto.Select(x => x.Id));

            // Converting to a list runs CriarBoleto once per instalment here, including any
            // DePagar records it queues, before any slip is deleted.
            var boletosASeremSalvos = HelperIEnumerable.ToListEmptyWhenNull(parcelasRecebimentoBoleto.Select(x => CriarBoleto(x, boletosDaBase)));

            // An empty batch returns before the delete, so existing slips stay untouched.
            if (!boletosASeremSalvos.Any())
                return;

            // Old slips are removed before the new ones are added. The new slips reuse the same
            // ParcelaReceberReferencia values, so each instalment in the batch ends up with only
            // its newly built slip.
            _boletoRepositoryWrite.Delete(boletosDaBase);

            _boletoRepositoryWrite.Add(boletosASeremSalvos);
        }

        /// <summary>
        /// Builds one new slip from the instalment's current data. When a stored slip matches the
        /// instalment id, its Antecipado, DataAntecipacao and ParcelaPagamentoAntecipacaoReferencia
        /// are copied over; otherwise they get false, MinValue and null.
        /// </summary>
        private Boleto CriarBoleto(ParcelaRecebimentoBoleto parcelaRecebimentoBoleto, IEnumerable<Boleto> boletosDaBase)
        {
            var boletoDaBase = boletosDaBase.FirstOrDefault(x => x.ParcelaReceberReferencia.Equals(parcelaRecebimentoBoleto.Id));

            var alteracaoVencimento = false;

            // AlteracaoVencimento is true only when a stored slip exists, has a remittance date,
            // and is no longer Pendente. For example, a remitted slip in Registrado gives true,
            // while a slip never remitted gives false whatever its situation.
            if (HelperObject.IsNotNull(boletoDaBase) && boletoDaBase.DataRemessa != DateTime.MinValue)
                alteracaoVencimento = boletoDaBase.Situacao != SituacaoBoleto.Pendente;

            // An inactive instalment that has an IdDePagar queues a Pago DePagar record linked to
            // the stored slip's id.
            if (!HelperString.IsNullOrEmpty(parcelaRecebimentoBoleto.IdDePagar) && !parcelaRecebimentoBoleto.Ativo)
                PreencherDePagar(parcelaRecebimentoBoleto, boletoDaBase.Id);

            // Situacao is Registrado when the instalment has an IdDePagar and Pendente otherwise.
            // DataRemessa is reset to MinValue, so the new slip counts as not yet remitted. An
            // inactive instalment produces an inactive slip flagged with a write-off request.
            return FluentFactory<BoletoFactory>.Init()
                                               .SetarDataProcessamento(DateTime.Now)
                                               .SetarSituacao(HelperString.IsNullOrEmpty(parcelaRecebimentoBoleto.IdDePagar) ? SituacaoBoleto.Pendente : SituacaoBoleto.Registrado)
                                               .SetarDataRemessa(DateTime.MinValue)
                                               .SetarNossoNumero(parcelaRecebimentoBoleto.NossoNumero)
                                               .SetarDocumento(parcelaRecebimentoBoleto.Documento)
                                               .SetarParcelaReceberReferencia(parcelaRecebimentoBoleto.Id)
                                               .SetarEmpresaReferencia(parcelaRecebimentoBoleto.Empresa.Id)
                                               .SetarContaReferencia(parcelaRecebimentoBoleto.Conta.Id)
                                               .SetarNossoNumeroFormatado(parcelaRecebimentoBoleto.NossoNumeroFormatado)
                                               .SetarSolicitacaoDeBaixa(!parcelaRecebimentoBoleto.Ativo)
                                               .SetarAtivo(parcelaRecebimentoBoleto.Ativo)
                                               .SetarAlteracaoVencimento(alteracaoVencimento)
                                               .SetarAntecipado(boletoDaBase != null ? boletoDaBase.Antecipado : false)
                                               .SetarDataAntecipacao(boletoDaBase != null ? boletoDaBase.DataAntecipacao : DateTime.MinValue)
                                               .SetarParcelaPagamentoAntecipacaoReferencia(boletoDaBase != null ? boletoDaBase.ParcelaPagamentoAntecipacaoReferencia : null)
                                               .Criar();
        }

        /// <summary>
        /// On plain settlement, the stored slip gets a write-off request and a DePagar record may
        /// be queued.
        /// </summary>
        public void Handle(DepoisQuitarParcelaEvent domainEvent)
        {
            AtualizarBoleto((Parcela)domainEvent.Parcela);
        }

        /// <summary>
        /// Only queues a Pago DePagar record for the instalment's slip; the slip itself is not
        /// changed.
        /// </summary>
        public void Handle(BaixarBoletoDePagarEvent domainEvent)
        {
            GerarDePagar((Parcela)domainEvent.Parcela);
        }

        /// <summary>
        /// Records a Cancelado DePagar entry after an account change. The IdDePagar comes from the
        /// event rather than from the instalment.
        /// </summary>
        public void Handle(BaixarBoletoDePagarPorTrocaDeContaEvent domainEvent)
        {
            var parcelaRecebimentoBoleto = (ParcelaRecebimentoBoleto)domainEvent.Parcela;

            // Casting a null reference succeeds, so a missing instalment reaches this check and
            // ends the handler.
            if (HelperObject.IsNull(parcelaRecebimentoBoleto))
                return;

            if (HelperString.IsNullOrEmpty(domainEvent.IdDePagar))
                return;

            // No slip is looked up here, so the record points to ObjectId.Empty and is marked
            // Cancelado for the account change.
            var boleto = FluentFactory<DePagarFactory>.Init()
                                            .SetarAtivo(true)
                                            .SetarSincronizado(false)
                                            .SetarEmpresaReferencia(parcelaRecebimentoBoleto.EmpresaReferencia)
                                            .SetarParcelaReferencia(parcelaRecebimentoBoleto.Id)
                                            .SetarBoletoReferencia(ObjectId.Empty)
                                            .SetarIdDePagar(domainEvent.IdDePagar)
                                            .SetarSituacao(SituacaoBoletoDePagar.Cancelado)
                                            .Criar();

            _dePagarRepositoryWrite.AddAsync(boleto);
        }

        /// <summary>
        /// Queues a VencimentoAlterado record that carries the instalment's current Vencimento.
        /// </summary>
        public void Handle(AlterarVencimentoBoletoDePagarEvent domainEvent)
        {
            if (HelperObject.IsNull(domainEvent.Parcela))
                return;

            var parcelaRecebimentoBoleto = (ParcelaRecebimentoBoleto)domainEvent.Parcela;

            if (HelperString.IsNullOrEmpty(parcelaRecebimentoBoleto.IdDePagar))
                return;

            // The slip is optional here. Without one, the record references ObjectId.Empty instead
            // of the handler returning early.
            var boleto = _boletoRepositoryRead.GetOneBy<ObjectId>(x => x.ParcelaReceberReferencia, parcelaRecebimentoBoleto.Id);

            // A new Guid per call gives each due-date change its own idempotency key, so two
            // changes for the same instalment produce two records with different keys.
            var boletoDev = FluentFactory<DePagarFactory>.Init()
                                       .SetarAtivo(true)
                                       .SetarSincronizado(false)
                                       .SetarEmpresaReferencia(parcelaRecebimentoBoleto.EmpresaReferencia)
                                       .SetarParcelaReferencia(parcelaRecebimentoBoleto.Id)
                                       .SetarBoletoReferencia((!HelperObject.IsNull(boleto)) ? boleto.Id : ObjectId.Empty)
                                       .SetarDataVencimento(parcelaRecebimentoBoleto.Vencimento)
                                       .SetarIdDePagar(parcelaRecebimentoBoleto.IdDePagar)
                                       .SetarIdempotencyKey(Guid.NewGuid().ToString())
                                       .SetarSituacao(SituacaoBoletoDePagar.VencimentoAlterado)
                                       .Criar();

            _dePagarRepositoryWrite.AddAsync(boletoDev);
        }

        /// <summary>
        /// Requires both the instalment and its stored slip. If either is missing, nothing is
        /// queued.
        /// </summary>
        private void GerarDePagar(Parcela parcela)
        {
            if (HelperObject.IsNull(parcela))
                return;

            var boletoDaBase = _boletoRepositoryRead.GetOneBy<ObjectId>(x => x.ParcelaReceberReferencia, parcela.Id);

            if (HelperObject.IsNull(boletoDaBase))
                return;

            // Re-reads the instalment by id as a ParcelaRecebimento; PreencherDePagar then decides
            // from its IdDePagar whether a record is queued.
            var parcelaRecebimento = _ParcelaRecebimentoRead.GetById(parcela.Id);

            PreencherDePagar(parcelaRecebimento, boletoDaBase.Id);
        }

        /// <summary>
        /// Settlement through the slip itself: the slip is liquidated and saved, but no DePagar
        /// record is queued.
        /// </summary>
        public void Handle(DepoisQuitarParcelaComBoletoEvent domainEvent)
        {
            var parcela = (Parcela)domainEvent.Parcela;

            if (HelperObject.IsNull(parcela))
                return;

            var boleto = _boletoRepositoryRead.GetOneBy<ObjectId>(x => x.ParcelaReceberReferencia, parcela.Id);

            if (HelperObject.IsNull(boleto))
                return;

            boleto.Liquidar();

            _boletoRepositoryWrite.Update(boleto);
        }

        /// <summary>
        /// Settlement through a bank statement: a Pago DePagar record may be queued, then the slip
        /// is liquidated and saved.
        /// </summary>
        public void Handle(DepoisQuitarParcelaComExtratoEvent domainEvent)
        {
            var parcela = (Parcela)domainEvent.Parcela;

            if (HelperObject.IsNull(parcela))
                return;

            var boleto = _boletoRepositoryRead.GetOneBy<ObjectId>(x => x.ParcelaReceberReferencia, parcela.Id);

            if (HelperObject.IsNull(boleto))
                return;

            var parcelaRecebimento = _ParcelaRecebimentoRead.GetById(parcela.Id);

            PreencherDePagar(parcelaRecebimento, boleto.Id);

            boleto.Liquidar();

            _boletoRepositoryWrite.Update(boleto);
        }

        /// <summary>
        /// When a non-boleto instalment is confirmed, its stored slip is moved out of the Boleto
        /// store into the BoletoSemParcelaRecebimentoBoleto store.
        /// </summary>
        public void Handle(DepoisEfetivarParcelaEvent domainEvent)
        {
            // Boleto instalments are skipped here, because the EfetivouParcelasRecebimentoBoleto
            // handler rebuilds their slips.
            if (HelperObject.Is<ParcelaRecebimentoBoleto>(domainEvent.Parcela))
                return;

            var parcela = (Parcela)domainEvent.Parcela;

            var boletoDaBase = _boletoRepositoryRead.GetOneBy<ObjectId>(x => x.ParcelaReceberReferencia, parcela.Id);

            if (HelperObject.IsNull(boletoDaBase))
                return;

            // The replacement is built from the old slip before that slip is deleted below.
            var boleto = BoletoSemParcelaRecebimentoBoleto.Criar(parcela, boletoDaBase);

            var parcelaRecebimento = _ParcelaRecebimentoRead.GetById(parcela.Id);

            PreencherDePagar(parcelaRecebimento, boletoDaBase.Id);

            // Delete and add target different repositories, so the slip leaves the Boleto store
            // and reappears in the other store.
            _boletoRepositoryWrite.Delete(boletoDaBase);

            _boletoSemParcelaRecebimentoRepositoryWrite.Add(boleto);
        }

        /// <summary>
        /// Reversal and cancellation take the same path through DesativarBoleto.
        /// </summary>
        public void Handle(DepoisEstornarParcelaEvent domainEvent)
        {
            DesativarBoleto((Parcela)domainEvent.Parcela);
        }

        public void Handle(DepoisCancelarParcelaEvent domainEvent)
        {
            DesativarBoleto((Parcela)domainEvent.Parcela);
        }

        /// <summary>
        /// Flags a write-off request on the stored slip, queues any DePagar record, then saves the
        /// slip. Nothing happens without an instalment or a stored slip.
        /// </summary>
        private void AtualizarBoleto(Parcela parcela)
        {
            if (HelperObject.IsNull(parcela))
                return;

            var boletoDaBase = _boletoRepositoryRead.GetOneBy<ObjectId>(x => x.ParcelaReceberReferencia, parcela.Id);

            if (HelperObject.IsNull(boletoDaBase))
                return;

            boletoDaBase.EnviarSolicitacaoDeBaixa();

            var parcelaRecebimento = _ParcelaRecebimentoRead.GetById(parcela.Id);

            PreencherDePagar(parcelaRecebimento, boletoDaBase.Id);

            _boletoRepositoryWrite.Update(boletoDaBase);
        }

        /// <summary>
        /// Queues any DePagar record before deactivating the stored slip and saving it. Without a
        /// stored slip it returns early.
        /// </summary>
        private void DesativarBoleto(Parcela parcela)
        {
            var boletoDaBase = _boletoRepositoryRead.GetOneBy<ObjectId>(x => x.ParcelaReceberReferencia, parcela.Id);

            if (HelperObject.IsNull(boletoDaBase))
                return;

            var parcelaRecebimento = _ParcelaRecebimentoRead.GetById(parcela.Id);

            PreencherDePagar(parcelaRecebimento, boletoDaBase.Id);

            boletoDaBase.Desativar();

            _boletoRepositoryWrite.Update(boletoDaBase);
        }

        /// <summary>
        /// Queues a write-off (Pago) record linked to the given slip. This only happens when the
        /// instalment has an IdDePagar.
        /// </summary>
        private void PreencherDePagar(ParcelaRecebimento parcelaRecebimento, ObjectId boletoId)
        {
            // A null or empty IdDePagar means there is nothing to report. This lets every caller
            // invoke the method without checking first.
            if (HelperString.IsNullOrEmpty(parcelaRecebimento.IdDePagar))
                return;

            // Each record starts active and unsynchronised (Sincronizado false), with situation
            // Pago, and points to the instalment and to the given slip id.
            var dePagar = FluentFactory<DePagarFactory>.Init().SetarAtivo(true)
                                            .SetarSincronizado(false)
                                            .SetarEmpresaReferencia(parcelaRecebimento.EmpresaReferencia)
                                            .SetarParcelaReferencia(parcelaRecebimento.Id)
                                            .SetarBoletoReferencia(boletoId)
                                            .SetarIdDePagar(parcelaRecebimento.IdDePagar)
                                            .SetarSituacao(SituacaoBoletoDePagar.Pago)
                                            .Criar();

            _dePagarRepositoryWrite.AddAsync(dePagar);
        }

        /// <summary>
        /// Settlement that generates card or digital-wallet instalments is treated the same as a
        /// plain settlement.
        /// </summary>
        public void Handle(DepoisQuitarParcelaComGeracaoParcelasCartaoECarteiraDigitalEvent domainEvent)
        {
            AtualizarBoleto((Parcela)domainEvent.Parcela);
        }
    }
}
