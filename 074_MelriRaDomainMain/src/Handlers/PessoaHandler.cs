/*
 * Keeps customer records and a cashback ledger in step with fiscal documents by reacting to three
 * domain events. When a document is made effective, it records the client's last sale date, books
 * a debit for cashback the sale spent and a credit computed from each item's product percentage,
 * and, for return-purpose entry notes, mirrors the ledger items of the referenced movements. A new
 * credit may also queue a WhatsApp message built from a configured template or a default text.
 * When an issuer is persisted, it creates the consumer record if that record is absent, and when a
 * document is cancelled, it reverses the ledger items tied to that document. Each piece of work
 * runs on its own new thread with exceptions swallowed, so the threads finish in no fixed order
 * and the caller never sees their results or errors.
 */
using System;
using System.Linq;
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.CompartilhamentosWhatsApp;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Auxiliares;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.MensagensWhatsappModelo;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Events.CadastrosEv;
using MelriRa.Domain.Main.Events.MovimentacoesEv;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Util;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Handlers
{
    /// <summary>
    /// Holds only injected repositories, which every thread it starts reads or writes concurrently.
    /// </summary>
    [DoNotVirtualize]
    public class PessoaHandler : IDomainEventHandler<EfetivouDocumentoFiscalEvent>,
                                 IDomainEventHandler<PersistiuEmitenteDomainEvent>,
                                 IDomainEventHandler<CancelouDocumentoFiscalEvent>
    {
        private readonly IPessoaRepositoryWrite _pessoaRepositoryWrite;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        /// <summary>
        /// The one write path for every ledger item kind: credits, debits, cancellations, returns
        /// and expirations.
        /// </summary>
        private readonly IRepositoryBaseWrite<ItemCreditoDebitoCashback> _itemCreditoCashbackRepositoryWrite;
        /// <summary>
        /// Reads the same ledger item type; queries here filter it either by movement reference or
        /// by person reference.
        /// </summary>
        private readonly IRepositoryRead<ItemCreditoDebitoCashback> _itemDebitoCreditoCashbackRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly ICompartilhamentoWhatsAppRepositoryWrite _compartilhamentoWhatsAppRepositoryWrite;
        private readonly IRepositoryRead<MensagemWhatsappModelo> _mensagemWhatsappModeloRepositoryRead;

        public PessoaHandler(IPessoaRepositoryWrite pessoaRepositoryWrite,
            IPessoaRepositoryRead pessoaRepositoryRead,
            IRepositoryBaseWrite<ItemCreditoDebitoCashback> itemCreditoCashbackRepositoryWrite,
            IRepositoryRead<ItemCreditoDebitoCashback> itemDebitoCreditoCashbackRepositoryRead,
            IConfiguracaoRepositoryRead configuracaoRepositoryRead,
            ICompartilhamentoWhatsAppRepositoryWrite compartilhamentoWhatsAppRepositoryWrite,
            IRepositoryRead<MensagemWhatsappModelo> mensagemWhatsappModeloRepositoryRead)
        {
            _pessoaRepositoryWrite = pessoaRepositoryWrite;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _itemCreditoCashbackRepositoryWrite = itemCreditoCashbackRepositoryWrite;
            _itemDebitoCreditoCashbackRepositoryRead = itemDebitoCreditoCashbackRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _compartilhamentoWhatsAppRepositoryWrite = compartilhamentoWhatsAppRepositoryWrite;
            _mensagemWhatsappModeloRepositoryRead = mensagemWhatsappModeloRepositoryRead;
        }

        /// <summary>
        /// Starts three independent threads and returns at once; none is awaited, and the threads
        /// share only the event object.
        /// </summary>
        public void Handle(EfetivouDocumentoFiscalEvent domainEvent)
        {
            new System.Threading.Thread(delegate ()
            {
                try
                {
                    // Only outbound movements update the last-sale date; any other movement ends
                    // this thread here.
                    if (domainEvent.Entity as IMovimentacaoSaida is null)
                    {
                        return;
                    }

                    var pessoaHistorico = domainEvent.Entity.Pessoa as PessoaHistorico;

                    // Skip the date update when the history entry has no Cliente.
                    if (pessoaHistorico.Cliente is null)
                    {
                        return;
                    }

                    _pessoaRepositoryWrite.AtualizarDataUltimaVendaCliente(pessoaHistorico.PessoaReferencia, domainEvent.Entity.DataHoraEmissao);

                }
                catch (Exception) { }
            }).Start();


            new System.Threading.Thread(delegate ()
            {
                try
                {
                    var notaEletronica = domainEvent.Entity as NotaFiscalEletronicaSaida;
                    // True only for an outbound electronic note issued with a goods-return
                    // purpose.
                    var possuiFinalidade = !(notaEletronica is null) && (notaEletronica.FinalidadeEmissaoNfe.Is<DevolucaoMercadoria>());

                    var docFiscal = domainEvent.Entity as DocumentoFiscal;
                    // Sale nature comes from the DocumentoFiscal when the entity is one, else from
                    // a RegistroVenda, and otherwise defaults to false so other types are skipped.
                    var naturezaVenda = docFiscal?.IsNaturezaVenda() ?? (domainEvent.Entity as RegistroVenda)?.IsNaturezaVenda() ?? false;

                    // Purchase notes, inbound electronic notes, return-purpose outbound notes and
                    // non-sale documents neither spend nor earn cashback here.
                    if ((domainEvent.Entity.Is<NotaFiscalCompra>() || domainEvent.Entity.Is<NotaFiscalEletronicaEntrada>()) || possuiFinalidade || !naturezaVenda)
                    {
                        return;
                    }

                    // A concluded document issued in contingency stops here, before any debit or
                    // credit is written.
                    if (domainEvent.Entity.Situacao.Is<Concluido>() && (domainEvent.Entity as DocumentoFiscal)?.EmitidaEmContingencia is true)
                    {
                        return;
                    }

                    // Label made of the short type text, then Nº, then the number, e.g. number 123
                    // gives a label ending in ' Nº 123'.
                    var documento = ($"{(domainEvent.Entity as IMovimentacaoEfetivacao)?.Tipo.RetornarDescricaoCurta()} Nº {(domainEvent.Entity as IMovimentacaoEfetivacao)?.Numero}").ToStringOrEmpty();
                    var utilizouCashback = (domainEvent.Entity as RegistroVenda)?.UtilizouCashback is true || (domainEvent.Entity as DocumentoFiscal)?.UtilizouCashback is true;

                    if (utilizouCashback)
                    {
                        var pessoaReferencia = domainEvent.Entity.Pessoa.PessoaReferencia;
                        var pessoaNome = domainEvent.Entity.Pessoa.Nome;

                        // Takes the first non-null amount used: the entity as a DocumentoFiscal,
                        // then the event's NotaFiscal, then its CupomFiscal, then a RegistroVenda,
                        // else 0.
                        var valorCashback = (domainEvent.Entity as DocumentoFiscal)?.ValorCashbackUtilizado ?? (domainEvent.NotaFiscal as DocumentoFiscal)?.ValorCashbackUtilizado ?? (domainEvent.CupomFiscal as DocumentoFiscal)?.ValorCashbackUtilizado ?? (domainEvent.Entity as RegistroVenda)?.ValorCashbackUtilizado ?? 0;

                        // The debit is written before the credit checks below, so the spend is
                        // recorded even when the client earns no credit.
                        var debito = new ItemDebitoCashback(pessoaReferencia, pessoaNome, valorCashback, documento, domainEvent.Entity.Id);
                        _itemCreditoCashbackRepositoryWrite.Add(debito);
                    }

                    // Reloads the person by reference, so the flag tested next is the stored one.
                    var pessoa = _pessoaRepositoryRead.GetOneBy(x => x.Id, domainEvent.Entity.Pessoa.PessoaReferencia);
                    // Credit is earned only when the stored client has GerarCreditoCashback set
                    // and the name is not the literal 'Cliente Consumidor'; a missing person earns
                    // nothing.
                    var possuiRegistro = pessoa?.Cliente.GerarCreditoCashback is true && pessoa.Nome != "Cliente Consumidor";

                    if (!possuiRegistro)
                    {
                        return;
                    }

                    decimal value = 0;
                    // Cancelled items and items that do not count toward the financial total earn
                    // nothing.
                    foreach (var item in domainEvent.Entity.Itens.Where(x => !x.Cancelado && x.CompoeTotalFinanceiro))
                    {
                        // Turns the percentage into a fraction: 5 becomes 0.05, so an item
                        // totalling 200.00 adds 10.00.
                        var bonificacao = item.ProdutoServico.PercentualCashback / 100;

                        value += (item.Total * bonificacao);
                    }

                    // Only the rounded sum is compared; the credit below is built from the
                    // unrounded value.
                    if (HelperDecimal.ArredondarParaDuasCasasDecimais(value) > decimal.Zero)
                    {
                        var _configuracao = _configuracaoRepositoryRead.Get(domainEvent.Entity.EmpresaReferencia.ToString());
                        // Validity days come from the company's general configuration; a missing
                        // configuration or setting leaves 0.
                        var diasValidadeCashback = _configuracao?.Geral?.DiasValidadeCashback?.Valor ?? 0;

                        // With 30 days, the credit expires 30 days from the current local time;
                        // zero or a negative value gives no expiry.
                        DateTime? dataValidade = diasValidadeCashback > 0
                            ? DateTime.Now.AddDays(diasValidadeCashback)
                            : (DateTime?)null;

                        var credito = new ItemCreditoCashback(pessoa.Id, pessoa.Nome, value, documento, domainEvent.Entity.Id, dataValidade);
                        // AddAsync is not awaited, so the message below may be built while the
                        // insert is still pending.
                        _itemCreditoCashbackRepositoryWrite.AddAsync(credito);

                        EnviarMensagemCashbackCreditado(pessoa, credito, _configuracao, domainEvent.Entity.EmpresaReferencia);
                    }
                }
                catch (Exception) { }

            }).Start();

            new System.Threading.Thread(delegate ()
            {
                try
                {
                    // Only inbound electronic notes with a return purpose reverse ledger items of
                    // the movements they reference.
                    if (domainEvent.Entity.Is<NotaFiscalEletronicaEntrada>() && domainEvent.Entity.To<NotaFiscalEletronicaEntrada>().FinalidadeEmissaoNfe.Is<DevolucaoMercadoria>())
                    {
                        var documento = ($"{domainEvent.Entity.Tipo.RetornarDescricaoCurta()} Nº {domainEvent.Entity.Numero}").ToStringOrEmpty();

                        foreach (var devolver in domainEvent.Entity.MovimentacoesReferenciadas.Select(x => x.MovimentacaoReferencia))
                        {
                            // Every ledger item on a referenced movement, whether credit or debit,
                            // is mirrored with the same Valor.
                            var items = _itemDebitoCreditoCashbackRepositoryRead.GetByFields(x => x.MovimentacaoReferencia.Equals(devolver));

                            foreach (var item in items.ToList())
                            {
                                // The new entry keeps the original person and value but points at
                                // this return note's Id.
                                var devolvido = new ItemDebitoCashbackDevolvido(item.PessoaReferencia, item.PessoaNome, item.Valor, domainEvent.Entity.Id, documento);

                                _itemCreditoCashbackRepositoryWrite.Add(devolvido);
                            }
                        }
                    }
                }
                catch (Exception) { }
            }).Start();
        }


        /// <summary>
        /// Queues a WhatsApp share for a new credit; each guard returns quietly, and the catch
        /// keeps failures inside the calling thread.
        /// </summary>
        private void EnviarMensagemCashbackCreditado(Pessoa pessoa, ItemCreditoCashback itemCredito, Configuracao configuracao, ObjectId empresaReferencia)
        {
            try
            {
                var auxiliar = (Auxiliar)configuracao?.Auxiliar;
                if (auxiliar is null)
                {
                    return;
                }

                // Both EnviarInformacoesCashback and AvisarCashbackCreditado must be true; a null
                // flag counts as false.
                var enabled = auxiliar.EnviarInformacoesCashback?.Valor is true;
                if (!enabled)
                {
                    return;
                }

                var avisarCredito = auxiliar.AvisarCashbackCreditado?.Valor is true;
                if (!avisarCredito)
                {
                    return;
                }

                var telefone = pessoa.ObterNumeroContatoWhatsApp();
                if (string.IsNullOrEmpty(telefone))
                {
                    return;
                }

                // The company reference is looked up as a person and must be an Emitente, whose
                // name and CpfCnpj go into the share.
                var emitente = _pessoaRepositoryRead.GetOneBy(x => x.Id, empresaReferencia) as Emitente;
                if (emitente is null)
                {
                    return;
                }

                decimal valorCashback = itemCredito.Valor;
                // The balance sums the person's ledger values, leaves out this credit's Id and
                // then adds its value, so the credit counts once whether or not the unawaited
                // insert has landed; e.g. stored values 10 and -4 plus a new 5 credit give 11.
                decimal saldoCashback = _itemDebitoCreditoCashbackRepositoryRead
                    .GetByFields(x => x.PessoaReferencia.Equals(pessoa.Id))
                    .ToListEmptyWhenNull()
                    .Where(item => !item.Id.Equals(itemCredito.Id))
                    .Sum(item => item.Valor) + valorCashback;

                // Placeholder keys must match the names used in templates; amounts use the current
                // culture's currency format.
                var novosValores = MensagemWhatsAppPlaceholder.NovosValores();
                novosValores["Nome"] = pessoa.Nome;
                novosValores["PrimeiroNome"] = MensagemWhatsAppPlaceholder.ObterPrimeiroNome(pessoa.Nome);
                novosValores["Empresa"] = emitente.Nome;
                novosValores["ValorCreditado"] = valorCashback.ToString("C");
                novosValores["Saldo"] = saldoCashback.ToString("C");
                // A credit with no expiry leaves this placeholder empty.
                novosValores["DataValidade"] = itemCredito.DataValidade.HasValue ? itemCredito.DataValidade.Value.ToString("dd/MM/yyyy") : string.Empty;

                // The template reference must parse as an ObjectId and resolve to stored text;
                // otherwise the default message is built.
                var nomeModeloWhatsapp = auxiliar.ModeloMensagemCashbackCreditado?.Referencia?.ToString();
                var mensagemModelo = GetMensagemModelo(nomeModeloWhatsapp);
                var mensagem = string.IsNullOrEmpty(mensagemModelo)
                    ? BuildDefaultCashbackMessage(pessoa.Nome, valorCashback, saldoCashback, itemCredito.DataValidade)
                    : MensagemWhatsAppPlaceholder.Resolver(mensagemModelo, novosValores);

                // The message and file types are fixed; only the person, phone, text and issuer
                // CpfCnpj vary per share.
                var compartilhamento = FluentFactory<CompartilhamentoWhatsAppBuilder>.Init()
                    .ComPessoaReferencia(pessoa.Id)
                    .ComTipoMensagem(TipoMensagemWhatsApp.MovCaixaPreco)
                    .ComTelefone(telefone)
                    .ComTipoArquivoWhatsApp(TipoArquivoWhatsApp.MImagemPersonalizadoComTexto)
                    .ComMensagem(mensagem)
                    .ComCpfCnpjEmitente(emitente.CpfCnpj)
                    .Build();

                _compartilhamentoWhatsAppRepositoryWrite.Add(compartilhamento);
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Returns the template text, or null when the name is empty, is not a valid ObjectId, or
        /// matches no stored template.
        /// </summary>
        private string GetMensagemModelo(string nomeModeloWhatsapp)
        {
            if (string.IsNullOrEmpty(nomeModeloWhatsapp))
            {
                return null;
            }

            if (!ObjectId.TryParse(nomeModeloWhatsapp, out var nomeModeloWhatsappId))
            {
                return null;
            }

            var mensagemModelo = _mensagemWhatsappModeloRepositoryRead.GetById(nomeModeloWhatsappId);
            return mensagemModelo?.Mensagem;
        }

        /// <summary>
        /// Default text used when no template resolves; the validity line appears only when a date
        /// exists.
        /// </summary>
        private static string BuildDefaultCashbackMessage(string pessoaNome, decimal valor, decimal saldo, DateTime? dataValidade)
        {
            var message = new System.Text.StringBuilder();
            message.AppendLine($"Olá, *{pessoaNome}*! 👋");
            message.AppendLine();
            message.AppendLine($"🎉 Você acabou de ganhar *{valor.ToString("C")}* de cashback nesta compra!");
            message.AppendLine();
            message.AppendLine($"💰 Saldo disponível: *{saldo.ToString("C")}*");
            if (dataValidade.HasValue)
            {
                message.AppendLine($"⏳ Válido até: {dataValidade.Value.ToString("dd/MM/yyyy")}");
            }
            message.AppendLine();
            message.Append("_Use na sua próxima compra!_");

            return message.ToString();
        }

        /// <summary>
        /// On a background thread, creates the consumer record only when no person with its Id
        /// exists, using the issuer's main national address.
        /// </summary>
        public void Handle(PersistiuEmitenteDomainEvent domainEvent)
        {
            new System.Threading.Thread(delegate ()
            {
                try
                {
                    var _consumidor = _pessoaRepositoryRead.GetById(Consumidor.Criar().Id);

                    if (_consumidor.IsNull())
                    {
                        // Update stores the newly built consumer record.
                        _pessoaRepositoryWrite.Update(Consumidor.Criar()
                                                                .ComEndereco(domainEvent.Emitente.Carteira.EnderecoPrincipalNacional)
                                                                .Build());
                    }

                }
                catch (Exception) { }

            }).Start();
        }

        /// <summary>
        /// Starts two independent threads: one reverses ledger items tied to the cancelled
        /// document, the other undoes entries for a cancelled return note.
        /// </summary>
        public void Handle(CancelouDocumentoFiscalEvent domainEvent)
        {
            new System.Threading.Thread(delegate ()
            {
                try
                {
                    // Purchase and inbound electronic notes are skipped in this thread only; the
                    // second thread makes its own check.
                    if (domainEvent.Entity.Is<NotaFiscalCompra>() || domainEvent.Entity.Is<NotaFiscalEletronicaEntrada>())
                    {
                        return;
                    }

                    var itensCashback = _itemDebitoCreditoCashbackRepositoryRead.GetByFields(x => x.MovimentacaoReferencia.Equals(domainEvent.Entity.Id)).ToList();

                    if (itensCashback is null)
                    {
                        return;
                    }

                    var documento = ($"{domainEvent.Entity.Tipo.RetornarDescricaoCurta()} Nº {domainEvent.Entity.Numero}").ToStringOrEmpty();

                    foreach (var credito in itensCashback)
                    {
                        // A negative value is spent cashback; cancelling it gives the amount back
                        // as a positive credit.
                        if (credito.Valor < decimal.Zero)
                        {
                            // The returned credit takes the validity that CashbackLoteCalculator
                            // derives from the person's full ledger and this debit's Id.
                            var validade = CashbackLoteCalculator.ObterValidadeConsumidaPor(
                                _itemDebitoCreditoCashbackRepositoryRead.GetByFields(x => x.PessoaReferencia.Equals(credito.PessoaReferencia)),
                                credito.Id);

                            var creditoCancelado = new ItemCreditoCashbackCancelado(credito.PessoaReferencia, credito.PessoaNome, credito.Valor * decimal.MinusOne, credito.MovimentacaoReferencia, domainEvent.Entity.Historico.NomeUsuario, domainEvent.Entity.Historico.Observacao, documento, validade);
                            _itemCreditoCashbackRepositoryWrite.Add(creditoCancelado);

                            // If that validity is already past, comparing dates only, an expiry
                            // entry for the same amount is added at once and tied to the new
                            // credit's Id; e.g. a -15.00 debit cancelled after its date yields
                            // both entries built with 15.00.
                            if (validade.HasValue && validade.Value.Date < DateTime.Now.Date)
                            {
                                var expirado = new ItemDebitoCashbackExpirado(credito.PessoaReferencia, credito.PessoaNome, credito.Valor * decimal.MinusOne, creditoCancelado.Id);
                                _itemCreditoCashbackRepositoryWrite.Add(expirado);
                            }

                            continue;
                        }

                        // Non-negative items, such as credits earned on the sale, are cancelled
                        // with their value unchanged.
                        var itemCanceladoBonificacao = new ItemDebitoCashbackCancelado(credito.PessoaReferencia, credito.PessoaNome, credito.Valor, credito.MovimentacaoReferencia, domainEvent.Entity.Historico.NomeUsuario, domainEvent.Entity.Historico.Observacao, documento);
                        _itemCreditoCashbackRepositoryWrite.Add(itemCanceladoBonificacao);
                    }
                }
                catch (Exception) { }

            }).Start();

            new System.Threading.Thread(delegate ()
            {
                try
                {
                    // Only inbound electronic notes with a return purpose go on to undo their
                    // entries.
                    var notaEletronica = domainEvent.Entity.To<NotaFiscalEletronicaEntrada>();

                    if (!(notaEletronica is null) && notaEletronica.FinalidadeEmissaoNfe.Is<DevolucaoMercadoria>())
                    {
                        var itensDebito = _itemDebitoCreditoCashbackRepositoryRead.GetByFields(x => x.MovimentacaoReferencia.Equals(domainEvent.Entity.Id)).ToList();

                        if (itensDebito is null)
                        {
                            return;
                        }

                        var documento = ($"{domainEvent.Entity.Tipo.RetornarDescricaoCurta()} Nº {domainEvent.Entity.Numero}").ToStringOrEmpty();

                        foreach (var debito in itensDebito)
                        {
                            // Each ledger item tied to the return note becomes a returned credit
                            // with the same value and movement reference.
                            var devolvido = new ItemCreditoCashbackDevolvido(debito.PessoaReferencia, debito.PessoaNome, debito.Valor, debito.MovimentacaoReferencia, documento);

                            _itemCreditoCashbackRepositoryWrite.Add(devolvido);
                        }
                    }
                }
                catch (Exception) { }

            }).Start();
        }
    }
}
