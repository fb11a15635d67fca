/*
 * Keeps shift ledger entries (TurnoLancamento) in step with fiscal documents and their
 * installments by reacting to domain events about efetivation, settlement, cancellation and
 * reversal. Each public Handle overload routes its event to a private routine that builds an entry
 * with TurnoLancamentoBuilder and adds or updates it through the write repository. Entries are
 * found again by company plus origin reference, which is the document Id for document entries and
 * the installment Id for installment entries, and sometimes also by origin code. The handler holds
 * no state of its own beyond the four injected repositories, so calls can arrive in any order.
 */
namespace MelriRa.Domain.Main.Handlers
{
    using System;
    using System.Linq;
    using Aggregates.AuxiliaresAgg.Turnos;
    using Aggregates.CadastrosAgg;
    using Aggregates.CadastrosAgg.Usuarios;
    using Aggregates.FinanceirosAgg.PagamentosRecebimentos;
    using Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
    using Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
    using Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
    using Aggregates.MovimentacoesAgg;
    using Aggregates.MovimentacoesAgg.Saidas;
    using Core;
    using Core.Events;
    using Events.FinanceirosEv;
    using Events.MovimentacoesEv;
    using Infrastructure.Crosscutting;
    using Infrastructure.Crosscutting.Attribute;
    using Infrastructure.Crosscutting.Function;
    using Infrastructure.Crosscutting.Helper;
    using Infrastructure.Crosscutting.Model.NaturezasOperacao;
    using Infrastructure.Crosscutting.Model.OrigensLancamentosTurno;
    using Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
    using Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Situacoes;
    using Infrastructure.Data.Core.Interfaces;
    using MongoDB.Bson;

    /// <summary>
    /// Handles nine event types. Installment handlers cast the event's Parcela to the concrete
    /// Parcela class, so an event carrying another implementation fails at the cast.
    /// </summary>
    [DoNotVirtualize]
    public class TurnoHandler : IDomainEventHandler<EfetivouDocumentoFiscalEvent>,
                                IDomainEventHandler<CancelouDocumentoFiscalEvent>,
                                IDomainEventHandler<DepoisQuitarParcelaEvent>,
                                IDomainEventHandler<DepoisQuitarParcelaComExtratoEvent>,
                                IDomainEventHandler<DepoisQuitarParcelaComBoletoEvent>,
                                IDomainEventHandler<DepoisCancelarParcelaEvent>,
                                IDomainEventHandler<DepoisEstornarParcelaEvent>,
                                IDomainEventHandler<DepoisEfetivarParcelaEvent>,
                                IDomainEventHandler<DepoisQuitarParcelaComGeracaoParcelasCartaoECarteiraDigitalEvent>
    {
        /// <summary>
        /// Used for every Add and Update of entries. Reads go through the separate read repository,
        /// so a lookup sees only what that repository returns.
        /// </summary>
        private readonly IRepositoryWrite<TurnoLancamento> _turnoLancamentoRepositoryWrite;
        private readonly IRepositoryRead<TurnoLancamento> _turnoLancamentoRepositoryRead;
        /// <summary>
        /// Resolves the user Id from the user name stored on the document history or the
        /// installment. Every builder call dereferences the result, so the name must match a user.
        /// </summary>
        private readonly IUsuarioRepositoryRead _usuarioRepositoryRead;
        /// <summary>
        /// Used to find the fiscal document that owns an installment, so returns and one particular
        /// NF-e purpose can be skipped.
        /// </summary>
        private readonly IMovimentacaoRepositoryRead _movimentacaoRepositoryRead;

        public TurnoHandler(IRepositoryWrite<TurnoLancamento> turnoLancamentoRepositoryWrite,
                            IRepositoryRead<TurnoLancamento> turnoLancamentoRepositoryRead,
                            IUsuarioRepositoryRead usuarioRepositoryRead,
                            IMovimentacaoRepositoryRead movimentacaoRepositoryRead)
        {
            this._turnoLancamentoRepositoryWrite = turnoLancamentoRepositoryWrite;
            this._turnoLancamentoRepositoryRead = turnoLancamentoRepositoryRead;
            this._usuarioRepositoryRead = usuarioRepositoryRead;
            this._movimentacaoRepositoryRead = movimentacaoRepositoryRead;
        }

        /// <summary>
        /// Writes one entry for the whole document, then one per installment whose receipt species
        /// code is 20. Documents that are consumer NF-e flagged as financial-item movements,
        /// returns, returns to the distributor supplier, or outgoing NF-e with purpose code 4
        /// produce no entries.
        /// </summary>
        private void EfetivarDocumentoFiscal(IMovimentacaoEfetivacao entity)
        {
            if (entity.IsNull())
                return;

            // The null-conditional and the == true comparison make a null result count as not
            // matching, so other document types fall through to the next check.
            if (entity.To<NotaFiscalConsumidorEletronica>()?.MovimentacaoItemFinanceiro == true)
                return;

            if (entity.To<IMovimentacaoNaturezaOperacao>()?.NaturezaOperacao.Is<Devolucao>() == true)
                return;

            if (entity.To<IMovimentacaoNaturezaOperacao>()?.NaturezaOperacao.Is<DevolucaoAoFornecedorDistribuidora>() == true)
                return;

            if (entity.To<NotaFiscalEletronicaSaida>()?.FinalidadeEmissaoNfe?.Codigo == 4)
                return;

            // Sale records carry no series. For example, document 120 with series 1 gives the
            // observation "Documento 120 série 1 " followed by the lowercased situation
            // description, while a sale record gives "Documento 120 " and then the description.
            string descricaoSerie = entity is RegistroVenda ? " " : " série " + entity.To<DocumentoFiscal>().Serie + " ";

            // Stamped with the current clock time, not a document date. The cancelled flag mirrors
            // the document's own situation, so a document that is already cancelled is recorded as
            // a cancelled entry.
            var turnoLancamento = FluentFactory<TurnoLancamentoBuilder>.Init()
                .SetarDataHora(DateTime.Now)
                .SetarDocumento(entity.Numero.ToString())
                .SetarValor(entity.Total)
                .SetarEmpresaReferencia(entity.EmpresaReferencia)
                .SetarOrigemReferencia(entity.Id)
                .SetarUsuarioReferencia(this._usuarioRepositoryRead.PorNome(entity.Historico.NomeUsuario).Id)
                .SetarOrigemLancamento(new OrigemLancamentoMovimentacao())
                .SetarTipoMovimentacao(entity.Tipo)
                .SetarCancelado(entity.Situacao is Cancelado)
                .SetarObservacao("Documento " + entity.Numero + descricaoSerie + entity.Situacao.Descricao.ToLower())
                .Criar();

            this._turnoLancamentoRepositoryWrite.Add(turnoLancamento);

            // The document must also implement IMovimentacaoPagamentoRecebimento, or the cast
            // throws after the document entry has already been added.
            foreach (var p in ((IMovimentacaoPagamentoRecebimento)entity).PagamentoRecebimento.Parcelas.Where(x => x.EspeciePagamento.EspecieRecebimento.Codigo == 20))
            {
                this.EfetivarParcelaRecebimentoOuPagamento(entity, p);
            }
        }

        /// <summary>
        /// Builds a settled entry for an installment of a document being efetivated. It always uses
        /// origin code 3, even for payment installments, takes the document number rather than the
        /// installment's Documento, and uses Valor and DataEfetivacao for the settlement value and
        /// time.
        /// </summary>
        private void EfetivarParcelaRecebimentoOuPagamento(IMovimentacaoEfetivacao entity, Parcela p)
        {
            if (p.IsNull())
                return;

            var turnoLancamento = FluentFactory<TurnoLancamentoBuilder>.Init()
                .SetarQuitado(true)
                .SetarAVista(p.AVista)
                .SetarOrigemLancamento(OrigensLancamentosTurno.ObterOrigemLancamentoTurnoPorCodigo(3))
                .SetarEmpresaReferencia(p.EmpresaReferencia)
                .SetarUsuarioReferencia(this._usuarioRepositoryRead.PorNome(p.NomeUsuario).Id)
                .SetarOrigemReferencia(p.Id)
                .SetarDocumento(entity.Numero.ToString())
                .SetarOrdem(p.Ordem)
                .SetarDataHora(p.DataEfetivacao)
                .SetarValor(p.Valor)
                .SetarObservacao("Parcela " + p.Documento + " ordem " + p.Ordem + " " + p.Situacao.Descricao.ToLower())
                .SetarEspeciePagamento(p.EspeciePagamento)
                .SetarEspecieRecebimento(p.EspeciePagamento.EspecieRecebimento)
                .SetarCancelado(p.Situacao is Cancelada || p.Situacao is Estornada)
                .SetarValorQuitacao(p.Valor)
                .SetarDataHoraQuitacao(p.DataEfetivacao)
                .SetarVencimento(p.Vencimento)
                .Criar();

            // An installment with an empty ObjectId is added as new. Any other Id goes through
            // Update with an entry built without SetarId.
            if (p.Id == ObjectId.Empty)
                this._turnoLancamentoRepositoryWrite.Add(turnoLancamento);
            else
                this._turnoLancamentoRepositoryWrite.Update(turnoLancamento);
        }

        /// <summary>
        /// General builder for an installment's entry. The settled flag follows the installment's
        /// situation instead of being forced. It uses origin code 2 for ParcelaPagamento and 3 for
        /// any other installment, and records the settlement value, fee and date as the installment
        /// holds them.
        /// </summary>
        private void QuitarParcelaRecebimentoOuPagamento(Parcela p)
        {
            if (p.IsNull())
                return;

            var origem = OrigensLancamentosTurno.ObterOrigemLancamentoTurnoPorCodigo(p.Is<ParcelaPagamento>() ? 2 : 3);
            var turnoLancamento = FluentFactory<TurnoLancamentoBuilder>.Init()
                .SetarQuitado(p.Situacao is Quitada)
                .SetarAVista(p.AVista)
                .SetarOrigemLancamento(origem)
                .SetarEmpresaReferencia(p.EmpresaReferencia)
                .SetarUsuarioReferencia(this._usuarioRepositoryRead.PorNome(p.NomeUsuario).Id)
                .SetarOrigemReferencia(p.Id)
                .SetarDocumento(p.Documento)
                .SetarOrdem(p.Ordem)
                .SetarDataHora(p.DataQuitacao.Equals(DateTime.MinValue) ? p.DataEfetivacao : p.DataQuitacao)
                .SetarValor(p.Valor)
                .SetarObservacao("Parcela " + p.Documento + " ordem " + p.Ordem + " " + p.Situacao.Descricao.ToLower())
                .SetarEspeciePagamento(p.EspeciePagamento)
                .SetarEspecieRecebimento(p.EspeciePagamento.EspecieRecebimento)
                .SetarCancelado(p.Situacao is Cancelada || p.Situacao is Estornada)
                .SetarValorQuitacao(p.ValorQuitacao)
                .SetarValorTaxa(p.To<IParcelaRecebimentoTaxa>()?.ValorTaxa ?? 0)
                .SetarDataHoraQuitacao(p.DataQuitacao)
                .SetarVencimento(p.Vencimento)
                .Criar();

            if (p.Id == ObjectId.Empty)
                this._turnoLancamentoRepositoryWrite.Add(turnoLancamento);
            else
                this._turnoLancamentoRepositoryWrite.Update(turnoLancamento);
        }

        /// <summary>
        /// Variant for immediate card or digital-wallet receipts. It forces both settled and cash
        /// flags to true and takes Valor and DataEfetivacao as settlement value and time, because
        /// at this point the installment may not carry its own settlement data.
        /// </summary>
        private void GerarLancamentoParcelaAVista(Parcela p)
        {
            if (p.IsNull())
                return;

            var origem = OrigensLancamentosTurno.ObterOrigemLancamentoTurnoPorCodigo(p.Is<ParcelaPagamento>() ? 2 : 3);
            var turnoLancamento = FluentFactory<TurnoLancamentoBuilder>.Init()
                .SetarQuitado(true)
                .SetarAVista(true)
                .SetarOrigemLancamento(origem)
                .SetarEmpresaReferencia(p.EmpresaReferencia)
                .SetarUsuarioReferencia(this._usuarioRepositoryRead.PorNome(p.NomeUsuario).Id)
                .SetarOrigemReferencia(p.Id)
                .SetarDocumento(p.Documento)
                .SetarOrdem(p.Ordem)
                .SetarDataHora(p.DataEfetivacao)
                .SetarValor(p.Valor)
                .SetarObservacao("Parcela " + p.Documento + " ordem " + p.Ordem + " " + p.Situacao.Descricao.ToLower())
                .SetarEspeciePagamento(p.EspeciePagamento)
                .SetarEspecieRecebimento(p.EspeciePagamento.EspecieRecebimento)
                .SetarCancelado(p.Situacao is Cancelada || p.Situacao is Estornada)
                .SetarValorQuitacao(p.Valor)
                .SetarDataHoraQuitacao(p.DataEfetivacao)
                .SetarVencimento(p.Vencimento)
                .Criar();

            if (p.Id == ObjectId.Empty)
                this._turnoLancamentoRepositoryWrite.Add(turnoLancamento);
            else
                this._turnoLancamentoRepositoryWrite.Update(turnoLancamento);
        }

        /// <summary>
        /// Cancels every entry pointing at the installment, whatever its origin code, so both
        /// document-level and installment-level entries with that reference are marked cancelled.
        /// </summary>
        public void Handle(DepoisCancelarParcelaEvent domainEvent)
        {
            var turnoLancamentosGerados = this._turnoLancamentoRepositoryRead.Find(TurnoLancamentoSpecification.PorOrigemReferencia(EntityBaseEmpresaSpecification<TurnoLancamento>.PorEmpresa(domainEvent.Parcela.EmpresaReferencia), domainEvent.Parcela.Id));

            if (turnoLancamentosGerados.IsNull())
                return;

            foreach (var turnoLancamento in turnoLancamentosGerados)
            {
                turnoLancamento.Cancelar();
                this._turnoLancamentoRepositoryWrite.Update(turnoLancamento);
            }
        }

        /// <summary>
        /// Unlike the cancel handler, the lookup here also filters by origin code, so only entries
        /// of the installment's own kind (2 for payments, 3 otherwise) are cancelled on reversal.
        /// </summary>
        public void Handle(DepoisEstornarParcelaEvent domainEvent)
        {
            var parcela = (Parcela)domainEvent.Parcela;

            if (parcela.IsNull())
                return;

            var origem = OrigensLancamentosTurno.ObterOrigemLancamentoTurnoPorCodigo(parcela.Is<ParcelaPagamento>() ? 2 : 3);
            var turnoLancamentosGerados = this._turnoLancamentoRepositoryRead.Find(TurnoLancamentoSpecification.PorOrigemReferencia(
                                                                                   TurnoLancamentoSpecification.PorOrigem(
                                                                                       EntityBaseEmpresaSpecification<TurnoLancamento>
                                                                                           .PorEmpresa(parcela.EmpresaReferencia),
                                                                                       origem), parcela.Id));

            if (turnoLancamentosGerados.IsNull())
                return;

            foreach (var turnoLancamento in turnoLancamentosGerados)
            {
                turnoLancamento.Cancelar();
                this._turnoLancamentoRepositoryWrite.Update(turnoLancamento);
            }
        }

        /// <summary>
        /// Looks for the fiscal document of the same person and number that contains this
        /// installment, and skips returns and purpose code 4 as efetivation does. It then updates
        /// the existing entry, or creates one when none exists.
        /// </summary>
        public void Handle(DepoisEfetivarParcelaEvent domainEvent)
        {
            var parcela = (Parcela)domainEvent.Parcela;

            if (parcela.IsNull())
                return;

            // The person and number narrow the search. The FirstOrDefault predicate then keeps
            // only fiscal documents whose installment list holds this exact Id, because numbers
            // alone can repeat across document types.
            var documento = this._movimentacaoRepositoryRead.Find(MovimentacaoSpecification.PorNumero(MovimentacaoSpecification.PorPessoa(parcela.PessoaReferencia.ToString()), parcela.Documento.ToLong()))
                                .FirstOrDefault(x => x is DocumentoFiscal && ((DocumentoFiscal)x).PagamentoRecebimento.Parcelas.Any(y => y.Id.Equals(parcela.Id)));

            if (documento.To<IMovimentacaoNaturezaOperacao>()?.NaturezaOperacao.Is<Devolucao>() == true)
                return;

            if (documento.To<IMovimentacaoNaturezaOperacao>()?.NaturezaOperacao.Is<DevolucaoAoFornecedorDistribuidora>() == true)
                return;

            if (documento.To<NotaFiscalEletronicaSaida>()?.FinalidadeEmissaoNfe?.Codigo == 4)
                return;

            var origem = OrigensLancamentosTurno.ObterOrigemLancamentoTurnoPorCodigo(parcela.Is<ParcelaPagamento>() ? 2 : 3);
            var turnoLancamento = this._turnoLancamentoRepositoryRead.FindOne(TurnoLancamentoSpecification
                                                                                  .PorOrigemReferencia(
                                                                                      TurnoLancamentoSpecification
                                                                                         .PorOrigem(EntityBaseEmpresaSpecification<TurnoLancamento>.PorEmpresa(parcela.EmpresaReferencia), origem),
                                                                                      parcela.Id));

            if (turnoLancamento.IsNull())
            {
                // Creates an immediate, already-settled entry when this is a card receipt and the
                // event does not flag card or wallet installment generation. It does the same for
                // a digital-wallet receipt whose species is exactly card, exactly digital wallet,
                // or one of codes 24, 7, 25 or 26. Every other installment goes through the
                // general builder, which follows the installment's own situation.
                if ((!domainEvent.ParcelaCartaoCarteiraDigital && parcela.Is<ParcelaRecebimentoCartao>())
                    || (parcela.Is<ParcelaRecebimentoCarteiraDigital>()
                        && (parcela.EspeciePagamento.IsExactlyObject<EspeciePagamentoCartao>()
                            || parcela.EspeciePagamento.IsExactlyObject<EspeciePagamentoCarteiraDigital>()
                            || parcela.EspeciePagamento.Codigo == 24
                            || parcela.EspeciePagamento.Codigo == 7
                            || parcela.EspeciePagamento.Codigo == 25
                            || parcela.EspeciePagamento.Codigo == 26)))
                    this.GerarLancamentoParcelaAVista(parcela);
                else
                    this.QuitarParcelaRecebimentoOuPagamento(parcela);

                return;
            }

            // The existing entry must be a TurnoFinanceiro for this call. It refreshes the entry
            // from the installment and the resolved user, and the Update then persists it.
            turnoLancamento.To<TurnoFinanceiro>().Atualizar(parcela, this._usuarioRepositoryRead.PorNome(parcela.NomeUsuario));
            this._turnoLancamentoRepositoryWrite.Update(turnoLancamento);
        }

        public void Handle(DepoisQuitarParcelaEvent domainEvent)
        {
            this.QuitarParcela((Parcela)domainEvent.Parcela);
        }

        /// <summary>
        /// Shared by the plain settle event and the card-and-wallet generation event. It applies
        /// the same document filters as efetivation, then creates a new entry or rebuilds the
        /// existing one in place.
        /// </summary>
        private void QuitarParcela(Parcela p)
        {
            // Runs before the null check, so a log line is written for every call, including one
            // with a null installment.
            new GerarLog().GravarLog("Passou turno");

            if (p.IsNull())
                return;

            var documento = this._movimentacaoRepositoryRead.Find(MovimentacaoSpecification.PorNumero(MovimentacaoSpecification.PorPessoa(p.PessoaReferencia.ToString()), p.Documento.ToLong()))
                                .FirstOrDefault(x => x is DocumentoFiscal && ((DocumentoFiscal)x).PagamentoRecebimento.Parcelas.Any(y => y.Id.Equals(p.Id)));

            if (documento.To<IMovimentacaoNaturezaOperacao>()?.NaturezaOperacao.Is<Devolucao>() == true)
                return;

            if (documento.To<IMovimentacaoNaturezaOperacao>()?.NaturezaOperacao.Is<DevolucaoAoFornecedorDistribuidora>() == true)
                return;

            if (documento.To<NotaFiscalEletronicaSaida>()?.FinalidadeEmissaoNfe?.Codigo == 4)
                return;

            var origem = OrigensLancamentosTurno.ObterOrigemLancamentoTurnoPorCodigo(p.Is<ParcelaPagamento>() ? 2 : 3);
            var turnoLancamento = this._turnoLancamentoRepositoryRead.FindOne(TurnoLancamentoSpecification
                                                                                  .PorOrigemReferencia(
                                                                                      TurnoLancamentoSpecification
                                                                                         .PorOrigem(
                                                                                              EntityBaseEmpresaSpecification<TurnoLancamento>
                                                                                                 .PorEmpresa(p.EmpresaReferencia),
                                                                                              origem), p.Id));

            if (turnoLancamento.IsNull())
            {
                this.QuitarParcelaRecebimentoOuPagamento(p);
                return;
            }

            // An immediate card, digital-wallet or code 24, 7, 25 or 26 installment whose entry is
            // already a TurnoFinanceiroQuitado is left untouched. This keeps the time and values
            // from the efetivation step.
            if (p.AVista
                && (p.EspeciePagamento.IsExactlyObject<EspeciePagamentoCartao>()
                    || p.EspeciePagamento.IsExactlyObject<EspeciePagamentoCarteiraDigital>()
                    || p.EspeciePagamento.Codigo == 24
                    || p.EspeciePagamento.Codigo == 7
                    || p.EspeciePagamento.Codigo == 25
                    || p.EspeciePagamento.Codigo == 26)
                && turnoLancamento.Is<TurnoFinanceiroQuitado>())
                return;

            // Immediate installments keep the settlement day but take the current clock time. For
            // example, a settlement dated at midnight and handled at 14:30:05 is recorded on that
            // day at 14:30:05. Installments that are not immediate keep DataQuitacao as it is.
            var dataHora = p.AVista
                ? new DateTime(p.DataQuitacao.Year, p.DataQuitacao.Month, p.DataQuitacao.Day, DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second)
                : p.DataQuitacao;

            // Carrying over the stored entry's Id, Ativo and Versao makes the Update replace that
            // entry instead of creating a second one for the same installment.
            var turnoLancamentoAtualizado = FluentFactory<TurnoLancamentoBuilder>.Init()
                .SetarQuitado(true)
                .SetarAVista(p.AVista)
                .SetarOrigemLancamento(origem)
                .SetarEmpresaReferencia(p.EmpresaReferencia)
                .SetarUsuarioReferencia(this._usuarioRepositoryRead.PorNome(p.NomeUsuario).Id)
                .SetarOrigemReferencia(p.Id)
                .SetarDocumento(p.Documento)
                .SetarOrdem(p.Ordem)
                .SetarDataHora(dataHora)
                .SetarValor(p.Valor)
                .SetarObservacao("Parcela " + p.Documento + " ordem " + p.Ordem + " " + p.Situacao.Descricao.ToLower())
                .SetarEspeciePagamento(p.EspeciePagamento)
                .SetarEspecieRecebimento(p.EspeciePagamento.EspecieRecebimento)
                .SetarCancelado(p.Situacao is Cancelada || p.Situacao is Estornada)
                .SetarValorQuitacao(p.ValorQuitacao)
                .SetarValorTaxa(p.To<IParcelaRecebimentoTaxa>()?.ValorTaxa ?? 0)
                .SetarDataHoraQuitacao(dataHora)
                .SetarVencimento(p.Vencimento)
                .SetarId(turnoLancamento.Id)
                .SetarAtivo(turnoLancamento.Ativo)
                .SetarVersao(turnoLancamento.Versao)
                .Criar();

            this._turnoLancamentoRepositoryWrite.Update(turnoLancamentoAtualizado);
        }

        /// <summary>
        /// Statement-based settlement skips the document lookup and the existing-entry check. It
        /// adds or updates by installment Id alone.
        /// </summary>
        public void Handle(DepoisQuitarParcelaComExtratoEvent domainEvent)
        {
            this.QuitarParcelaRecebimentoOuPagamento((Parcela)domainEvent.Parcela);
        }

        /// <summary>
        /// Bank-slip settlement follows the same direct path as statement-based settlement.
        /// </summary>
        public void Handle(DepoisQuitarParcelaComBoletoEvent domainEvent)
        {
            this.QuitarParcelaRecebimentoOuPagamento((Parcela)domainEvent.Parcela);
        }

        public void Handle(EfetivouDocumentoFiscalEvent domainEvent)
        {
            this.EfetivarDocumentoFiscal(domainEvent.Entity);
        }

        public void Handle(CancelouDocumentoFiscalEvent domainEvent)
        {
            try
            {
                // Finds the single entry whose origin reference is the document Id. If no entry
                // exists, the method returns before touching the document's installments.
                var turnoLancamento = this._turnoLancamentoRepositoryRead.FindOne(TurnoLancamentoSpecification
                                                                                      .PorOrigemReferencia(EntityBaseEmpresaSpecification<TurnoLancamento>
                                                                                                              .PorEmpresa(domainEvent.Entity
                                                                                                                                     .EmpresaReferencia), domainEvent
                                                                                                               .Entity
                                                                                                               .Id));

                if (turnoLancamento.IsNull())
                    return;

                turnoLancamento.Cancelar();
                this._turnoLancamentoRepositoryWrite.Update(turnoLancamento);
                // Mirrors efetivation: only installments with receipt species code 20 had their
                // own entries, so only their entries are cancelled here.
                foreach (var p in ((IMovimentacaoPagamentoRecebimento)domainEvent.Entity).PagamentoRecebimento.Parcelas.Where(x => x.EspeciePagamento.EspecieRecebimento.Codigo == 20))
                {
                    CancelarLancamentosParcela(p);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Same cancellation as the installment-cancel handler, by company and installment Id
        /// without an origin filter, reused for the document's installments.
        /// </summary>
        private void CancelarLancamentosParcela(Parcela p)
        {
            var turnoLancamentosGerados = this._turnoLancamentoRepositoryRead.Find(TurnoLancamentoSpecification.PorOrigemReferencia(
                                                                                       EntityBaseEmpresaSpecification<TurnoLancamento>
                                                                                          .PorEmpresa(p.EmpresaReferencia), p.Id));

            if (turnoLancamentosGerados.IsNull())
                return;

            foreach (var turnoLancamento in turnoLancamentosGerados)
            {
                turnoLancamento.Cancelar();
                this._turnoLancamentoRepositoryWrite.Update(turnoLancamento);
            }
        }
        
        /// <summary>
        /// Routes to the same settlement routine as the plain settle event, so the card and wallet
        /// skip rule and the in-place rebuild apply here too.
        /// </summary>
        public void Handle(DepoisQuitarParcelaComGeracaoParcelasCartaoECarteiraDigitalEvent domainEvent)
        {
            this.QuitarParcela((Parcela)domainEvent.Parcela);
        }
    }
}
