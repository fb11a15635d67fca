/*
 * Runs a background WhatsApp notification queue for the active issuing companies (emitentes). Once
 * per calendar day it reloads the company list. For each company whose configuration enables it,
 * it then builds message records for receivable installments, scheduled pet vaccinations,
 * scheduled pet consultations and cashback balances, and adds them to the share repository. On
 * every loop cycle it reads each company's pending records and schedules them through
 * WhatsAppService, with at most three companies in flight at once. Each record is marked sent or
 * has a failed attempt recorded. Start creates the token and launches the loop; Stop cancels it
 * and empties the static company list that both the daily pass and the send step iterate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.CompartilhamentosWhatsApp;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Auxiliares;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Cashback;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Util;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp.Classes;
using MelriRa.Infrastructure.Crosscutting.Service.ApiScanntech;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

using Servidor.Infra.Interfaces;
using Servidor.Infra.Model;

namespace Servidor.Infra.Services
{
    public class CompartilhamentoWhatsAppService : ICompartilhamentoWhatsAppService
    {
        /// <summary>
        /// Pause between loop cycles, in minutes. It is public and static so it can be set from
        /// outside. PausaAsync forces it to 1 when it is zero or when AmbienteTeste.IsValid holds.
        /// </summary>
        public static int Intervalo;
        /// <summary>
        /// Passed to RegistrarFalha on every failed send and shown as the denominator in the
        /// failure log, e.g. "tentativa 2/5".
        /// </summary>
        private const int MaximoTentativasEnvio = 5;

        /// <summary>
        /// Extra days after the configured inactivity threshold during which a stalled cashback
        /// balance is still queued. With a threshold of 30, balances idle for 30 to 37 days
        /// qualify.
        /// </summary>
        private const int ToleranciaDiasJanela = 7;

        /// <summary>
        /// Message types skipped in EnviarPendentesAsync while the company's automatic sending
        /// hours do not allow the current time. CashbackSaldoParado is not listed, so
        /// stalled-balance messages go out at any hour.
        /// </summary>
        private static readonly TipoMensagemWhatsApp[] TiposComHorarioRestrito =
        {
            TipoMensagemWhatsApp.ParcelasFinanceiro,
            TipoMensagemWhatsApp.VacinacaoAnimal,
            TipoMensagemWhatsApp.ConsultaAnimal,
            TipoMensagemWhatsApp.Cashback
        };

        private readonly IConfiguracaoServidorRepositoryRead _configuracaoServidorRepositoryRead;
        private readonly IConfiguracaoRepositoryRead _configuracaoRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private readonly IRepositoryRead<CompartilhamentoWhatsApp> _compartilhamentoWhatsAppRepositoryRead;
        private readonly ICompartilhamentoWhatsAppRepositoryWrite _compartilhamentoWhatsAppRepositoryWrite;
        private readonly IParcelaRepositoryRead<ParcelaRecebimento> _parcelaRecebimentoRepositoryRead;
        private readonly IAnimalRepositoryRead _animalRepositoryRead;
        private readonly IRepositoryRead<ItemCreditoDebitoCashback> _itemCashbackRepositoryRead;
        private readonly IRepositoryRead<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.MensagensWhatsappModelo.MensagemWhatsappModelo> _mensagemWhatsappModeloRepositoryRead;

        /// <summary>
        /// Static, so it is shared by every instance. CarregarEmpresas replaces it, Stop empties
        /// it, and the daily pass and the send loop both iterate it.
        /// </summary>
        private static IEnumerable<Emitente> _emitentes;
        /// <summary>
        /// Created by Start and cancelled by Stop; its token drives the loop condition, the
        /// semaphore waits and the pauses.
        /// </summary>
        private CancellationTokenSource _cts;
        /// <summary>
        /// Set while a cycle runs and cleared in LoopAsync's finally, so a new cycle does not begin
        /// while the previous one is still marked as running.
        /// </summary>
        private bool _processando;
        /// <summary>
        /// Starts at DateTime.MinValue, so the first cycle after construction always runs the daily
        /// pass.
        /// </summary>
        private DateTime _ultimoProcessamentoDiario;

        public CompartilhamentoWhatsAppService(IConfiguracaoServidorRepositoryRead configuracaoServidorRepositoryRead,
            IConfiguracaoRepositoryRead configuracaoRepositoryRead,
            IPessoaRepositoryRead pessoaRepositoryRead,
            IRepositoryRead<CompartilhamentoWhatsApp> compartilhamentoWhatsAppRepositoryRead,
            ICompartilhamentoWhatsAppRepositoryWrite compartilhamentoWhatsAppRepositoryWrite,
            IParcelaRepositoryRead<ParcelaRecebimento> parcelaRecebimentoRepositoryRead,
            IAnimalRepositoryRead animalRepositoryRead,
            IRepositoryRead<ItemCreditoDebitoCashback> itemCashbackRepositoryRead,
            IRepositoryRead<MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.MensagensWhatsappModelo.MensagemWhatsappModelo> mensagemWhatsappModeloRepositoryRead)
        {
            _configuracaoServidorRepositoryRead = configuracaoServidorRepositoryRead;
            _configuracaoRepositoryRead = configuracaoRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
            _compartilhamentoWhatsAppRepositoryRead = compartilhamentoWhatsAppRepositoryRead;
            _compartilhamentoWhatsAppRepositoryWrite = compartilhamentoWhatsAppRepositoryWrite;
            _parcelaRecebimentoRepositoryRead = parcelaRecebimentoRepositoryRead;
            _animalRepositoryRead = animalRepositoryRead;
            _itemCashbackRepositoryRead = itemCashbackRepositoryRead;
            _mensagemWhatsappModeloRepositoryRead = mensagemWhatsappModeloRepositoryRead;
            // Log setup happens here so the log is ready before Start can write a startup error.
            CompartilhamentoWhatsAppLog.Init();
        }

        public void Start()
        {
            try
            {
                _cts = new CancellationTokenSource();

                CarregarEmpresas();
                // The loop is launched without awaiting, so Start returns at once. Errors raised
                // inside a cycle are caught and logged by LoopAsync, not here.
                Task.Run(() => LoopAsync(_cts.Token));
            }
            catch (Exception ex)
            {
                CompartilhamentoWhatsAppLog.CriarLog($"Erro ao iniciar serviço CompartilhamentoWhatsAppService: {HelperException.GetLastException(ex).Message}");
            }
        }

        /// <summary>
        /// Loads the active persons that match the issuer specification and keeps only those of
        /// type Emitente. It runs at Start and again at the beginning of each daily pass, so
        /// companies added during the day appear on the next date change.
        /// </summary>
        private void CarregarEmpresas()
        {
            _emitentes = _pessoaRepositoryRead
                .Find(PessoaSpecifications.PorEmitente(EntitySpecification<Pessoa>.Ativo()))
                .OfType<Emitente>()
                .ToListEmptyWhenNull();
        }

        private void ProcessarPendenciasDiarias()
        {
            // Compares calendar dates only. Any number of cycles on the same day after a
            // successful pass return here without doing anything.
            if (_ultimoProcessamentoDiario.Date == DateTime.Now.Date)
                return;

            CarregarEmpresas();

            // The first three steps start asynchronous queries and return before their
            // continuations add records. Those records may therefore arrive after the daily stamp
            // is set and while the sending step is already running. If a step throws
            // synchronously, the stamp below is not written and all four steps run again on the
            // next cycle.
            ProcessarFinanceiro();
            ProcessarVacinacoesAnimais();
            ProcessarConsultasAnimais();
            ProcessarCashback();

            _ultimoProcessamentoDiario = DateTime.Now;
        }

        /// <summary>
        /// For each company with financial notices enabled, selects pending, active installments
        /// whose due date lies between today minus the configured overdue days and today plus the
        /// configured upcoming days. Example: overdue 5, upcoming 3, run on the 10th gives the 5th
        /// to the 13th. It queues one message per person covering all their installments in that
        /// window.
        /// </summary>
        private void ProcessarFinanceiro()
        {
            foreach (var emitente in _emitentes)
            {
                var configuracao = _configuracaoRepositoryRead.Get(emitente.Id.ToString());

                if (!configuracao.Auxiliar.EnviarInformacoesFinanceiras.Valor)
                    continue;

                var specificaoParcelasFinanceiro = ParcelaRecebimentoSpecifications
                    .PorSituacaoPendente(ParcelaRecebimentoSpecifications
                        .PorVencimento(EntityEmpresaSpecification<ParcelaRecebimento>.AtivoPorEmpresa(emitente.Id),
                            DateTime.Now.AddDays((double)((Inteiro)configuracao.Auxiliar.ConsiderarParcelasVencidasNosUltimosXDias).Valor * (-1)),
                            DateTime.Now.AddDays(((Inteiro)configuracao.Auxiliar.ConsiderarParcelasQueVencemEmXDias).Valor)));

                // The query runs asynchronously and the continuation does the work. A faulted
                // query is dropped without a log, so that company gets no financial messages until
                // the next daily pass.
                _parcelaRecebimentoRepositoryRead.FindAsync(specificaoParcelasFinanceiro)
                    .ContinueWith(task =>
                    {
                        if (task.IsFaulted) return;

                        // Installments with no person are discarded. Grouping by person id gives
                        // one message per customer, and the first item's Pessoa stands for the
                        // whole group.
                        var parcelasFinanceiro = task.Result
                            .Where(p => p.Pessoa != null)
                            .GroupBy(p => p.Pessoa.Id)
                            .Select(g => new ParcelasFinanceiroPessoa(g.First().Pessoa, g.ToListEmptyWhenNull()))
                            .ToListEmptyWhenNull();

                        foreach (var parcelaPorPessoa in parcelasFinanceiro)
                        {
                            var numeroContato = parcelaPorPessoa.ObterNumeroContato();

                            // People without a usable contact number get no record at all.
                            if (numeroContato.IsNullOrEmpty())
                                continue;

                            var mensagem = MontarMensagemFinanceiro(parcelaPorPessoa);

                            // The scheduled date is the latest due date in the person's group,
                            // time removed. Example: installments due on the 8th and the 12th
                            // schedule the message for the 12th.
                            var dataAgendamento = parcelaPorPessoa.Parcelas.Max(p => p.Vencimento).Date;

                            var compartilhamento = FluentFactory<CompartilhamentoWhatsAppBuilder>.Init()
                                .ComPessoaReferencia(parcelaPorPessoa.Pessoa.Id)
                                .ComTipoMensagem(TipoMensagemWhatsApp.ParcelasFinanceiro)
                                .ComDataAgendamento(dataAgendamento)
                                .ComTelefone(numeroContato)
                                .ComTipoArquivoWhatsApp(TipoArquivoWhatsApp.Texto_Plano)
                                .ComMensagem(mensagem)
                                .ComCpfCnpjEmitente(emitente.CpfCnpj)
                                .Build();

                            _compartilhamentoWhatsAppRepositoryWrite.Add(compartilhamento);
                        }
                    });
            }
        }

        /// <summary>
        /// Builds WhatsApp-formatted text, with asterisks for bold and underscores for italic.
        /// Installments are listed by due date. Interest and penalty lines appear only when
        /// positive, and currency uses the "C" format of the current culture.
        /// </summary>
        private static string MontarMensagemFinanceiro(ParcelasFinanceiroPessoa parcelaPorPessoa)
        {
            var hoje = DateTime.Now.Date;

            var sb = new System.Text.StringBuilder();

            sb.AppendLine($"Olá, *{parcelaPorPessoa.Pessoa.Nome}*! 👋");
            sb.AppendLine();
            sb.AppendLine("Passando para informar sobre suas parcelas:");
            sb.AppendLine();

            foreach (var parcela in parcelaPorPessoa.Parcelas.OrderBy(p => p.Vencimento))
            {
                // Dates are compared without time, so an installment due today is shown as
                // upcoming, not as open or overdue.
                var vencida = parcela.Vencimento.Date < hoje;

                var icone = vencida ? "⚠️" : "🔔";
                var situacao = vencida ? "EM ABERTO" : "VENCIMENTO PRÓXIMO";

                sb.AppendLine($"{icone} *Parcela {parcela.ToDocumentoOrdem} — {situacao}*");
                sb.AppendLine($"📅 Emissão: {parcela.DataEmissao.ToString("dd/MM/yyyy")}");
                sb.AppendLine($"📆 Vencimento: {parcela.Vencimento.ToString("dd/MM/yyyy")}");

                if (parcela.ValorJuro > 0)
                    sb.AppendLine($"💰 Juro: {parcela.ValorJuro.ToString("C")}");

                if (parcela.ValorMulta > 0)
                    sb.AppendLine($"💰 Multa: {parcela.ValorMulta.ToString("C")}");

                sb.AppendLine($"💰 Valor total: {parcela.ValorTotal.ToString("C")}");
                sb.AppendLine();
            }

            sb.AppendLine();
            sb.AppendLine("_Caso já tenha efetuado o pagamento, por favor desconsidere esta mensagem._");
            sb.Append("_Este é um envio automático. Em caso de dúvidas, entre em contato conosco._");

            return sb.ToString();
        }

        /// <summary>
        /// For each company with vaccination notices enabled, queries live, active animals using a
        /// window from today to today plus the configured days. It then queues one message per
        /// owner, scheduled on the earliest qualifying vaccination date.
        /// </summary>
        private void ProcessarVacinacoesAnimais()
        {
            foreach (var emitente in _emitentes)
            {
                var configuracao = _configuracaoRepositoryRead.Get(emitente.Id.ToString());

                if (!configuracao.Auxiliar.EnviarInformacoesVacinacoesAnimais.Valor)
                    continue;

                // The window is inclusive at both ends. Example: a setting of 7 on the 10th gives
                // a limit of the 17th.
                var dataLimite = DateTime.Now.Date.AddDays((double)((Inteiro)configuracao.Auxiliar
                    .ConsiderarVacinacoesAgendadasENaoAplicadasEmXDias).Valor);

                var specificaoAnimaisVacinas = AnimalSpecifications
                    .PorVacinacao(AnimalSpecifications.PorVivo(AnimalSpecifications.Ativo()),
                        DateTime.Now.Date, dataLimite);

                _animalRepositoryRead.FindAsync(specificaoAnimaisVacinas)
                    .ContinueWith(task =>
                    {
                        if (task.IsFaulted) return;

                        // Re-filters in memory: an animal stays only if it has an owner and at
                        // least one vaccination that is scheduled, not yet applied and dated
                        // inside the window. Animals are then grouped per owner.
                        var animaisPorPessoa = task.Result
                            .Where(a => a.Pessoa != null &&
                                        a.Vacinacoes != null &&
                                        a.Vacinacoes.Any(v => v.Agendado &&
                                                              !v.Aplicada &&
                                                              v.DataAplicacao.Date >= DateTime.Now.Date &&
                                                              v.DataAplicacao.Date <= dataLimite))
                            .GroupBy(a => a.Pessoa.Id)
                            .Select(g => new AnimaisPessoa(g.First().Pessoa, g.ToListEmptyWhenNull()))
                            .ToListEmptyWhenNull();

                        foreach (var animaisPessoa in animaisPorPessoa)
                        {
                            var numeroContato = animaisPessoa.ObterNumeroContato();

                            if (numeroContato.IsNullOrEmpty())
                                continue;

                            // Takes the earliest qualifying vaccination date across all of the
                            // owner's animals, time removed. If none qualifies, the owner is
                            // skipped.
                            var primeiraData = animaisPessoa.Animais
                                .Where(a => a.Vacinacoes != null)
                                .SelectMany(a => a.Vacinacoes)
                                .Where(v => v.Agendado &&
                                            !v.Aplicada &&
                                            v.DataAplicacao.Date >= DateTime.Now.Date &&
                                            v.DataAplicacao.Date <= dataLimite)
                                .OrderBy(v => v.DataAplicacao)
                                .Select(v => (DateTime?)v.DataAplicacao.Date)
                                .FirstOrDefault();

                            if (primeiraData == null)
                                continue;

                            var mensagem = MontarMensagemVacinacao(animaisPessoa, DateTime.Now.Date, dataLimite);

                            var compartilhamento = FluentFactory<CompartilhamentoWhatsAppBuilder>.Init()
                                .ComPessoaReferencia(animaisPessoa.Pessoa.Id)
                                .ComTipoMensagem(TipoMensagemWhatsApp.VacinacaoAnimal)
                                .ComDataAgendamento(primeiraData.Value)
                                .ComTelefone(numeroContato)
                                .ComTipoArquivoWhatsApp(TipoArquivoWhatsApp.Vacinacao_Animal)
                                .ComMensagem(mensagem)
                                .ComCpfCnpjEmitente(emitente.CpfCnpj)
                                .Build();

                            _compartilhamentoWhatsAppRepositoryWrite.Add(compartilhamento);
                        }
                    });
            }
        }

        /// <summary>
        /// Writes one block per animal that has qualifying vaccinations and omits the others. Each
        /// vaccination line shows date and time, and the observation is appended when present.
        /// Animals passed in are expected to have a non-null Vacinacoes list, as the caller's
        /// filter ensures.
        /// </summary>
        private static string MontarMensagemVacinacao(AnimaisPessoa animaisPessoa, DateTime hoje, DateTime dataLimite)
        {
            var sb = new System.Text.StringBuilder();

            sb.AppendLine($"Olá, *{animaisPessoa.Pessoa.Nome}*! 👋");
            sb.AppendLine();
            sb.AppendLine("Seu(s) pet(s) têm vacinações agendadas para os próximos dias:");
            sb.AppendLine();

            foreach (var animal in animaisPessoa.Animais)
            {
                var vacinas = animal.Vacinacoes
                    .Where(v => v.Agendado && !v.Aplicada &&
                                v.DataAplicacao.Date >= hoje &&
                                v.DataAplicacao.Date <= dataLimite)
                    .OrderBy(v => v.DataAplicacao)
                    .ToList();

                if (!vacinas.Any())
                    continue;

                sb.AppendLine($"🐾 *{animal.Nome}*");

                foreach (var vacina in vacinas)
                {
                    var descricao = string.IsNullOrEmpty(vacina.Observacao)
                        ? " — Vacinação agendada"
                        : $" — {string.Format("Vacinação agendada - {0}", vacina.Observacao)}";

                    sb.AppendLine($"📅 {vacina.DataAplicacao.ToString("dd/MM/yyyy HH:mm")}{descricao}");
                }

                sb.AppendLine();
            }

            sb.AppendLine();
            sb.AppendLine("_Caso já tenha realizado a vacinação, por favor desconsidere esta mensagem._");
            sb.Append("_Este é um envio automático. Em caso de dúvidas, entre em contato conosco._");

            return sb.ToString();
        }

        /// <summary>
        /// Mirrors the vaccination pass for consultations using the consultation window setting. A
        /// consultation only has to be scheduled and inside the window, because there is no applied
        /// check.
        /// </summary>
        private void ProcessarConsultasAnimais()
        {
            foreach (var emitente in _emitentes)
            {
                var configuracao = _configuracaoRepositoryRead.Get(emitente.Id.ToString());

                if (!configuracao.Auxiliar.EnviarInformacoesConsultasAnimais.Valor)
                    continue;

                var dataLimite = DateTime.Now.Date.AddDays((double)((Inteiro)configuracao.Auxiliar
                    .ConsiderarConsultasAgendadasEmXDias).Valor);

                var specificaoAnimaisConsultas = AnimalSpecifications
                    .PorConsulta(AnimalSpecifications.PorVivo(AnimalSpecifications.Ativo()),
                        DateTime.Now.Date, dataLimite);

                _animalRepositoryRead.FindAsync(specificaoAnimaisConsultas)
                    .ContinueWith(task =>
                    {
                        if (task.IsFaulted) return;

                        // Keeps animals with an owner and at least one scheduled consultation
                        // between today and the limit, grouped per owner.
                        var animaisPorPessoa = task.Result
                            .Where(a => a.Pessoa != null &&
                                        a.Consultas != null &&
                                        a.Consultas.Any(v => v.Agendado &&
                                                             v.DataConsulta.Date >= DateTime.Now.Date &&
                                                             v.DataConsulta.Date <= dataLimite))
                            .GroupBy(a => a.Pessoa.Id)
                            .Select(g => new AnimaisPessoa(g.First().Pessoa, g.ToListEmptyWhenNull()))
                            .ToListEmptyWhenNull();

                        foreach (var animaisPessoa in animaisPorPessoa)
                        {
                            var numeroContato = animaisPessoa.ObterNumeroContato();

                            if (numeroContato.IsNullOrEmpty())
                                continue;

                            // The earliest qualifying consultation date across the owner's animals
                            // becomes the scheduled date of the message.
                            var primeiraData = animaisPessoa.Animais
                                .Where(a => a.Consultas != null)
                                .SelectMany(a => a.Consultas)
                                .Where(v => v.Agendado &&
                                            v.DataConsulta.Date >= DateTime.Now.Date &&
                                            v.DataConsulta.Date <= dataLimite)
                                .OrderBy(v => v.DataConsulta)
                                .Select(v => (DateTime?)v.DataConsulta.Date)
                                .FirstOrDefault();

                            if (primeiraData == null)
                                continue;

                            var mensagem = MontarMensagemConsulta(animaisPessoa, DateTime.Now.Date, dataLimite);

                            var compartilhamento = FluentFactory<CompartilhamentoWhatsAppBuilder>.Init()
                                .ComPessoaReferencia(animaisPessoa.Pessoa.Id)
                                .ComTipoMensagem(TipoMensagemWhatsApp.ConsultaAnimal)
                                .ComDataAgendamento(primeiraData.Value)
                                .ComTelefone(numeroContato)
                                .ComTipoArquivoWhatsApp(TipoArquivoWhatsApp.Consulta_Animal)
                                .ComMensagem(mensagem)
                                .ComCpfCnpjEmitente(emitente.CpfCnpj)
                                .Build();

                            _compartilhamentoWhatsAppRepositoryWrite.Add(compartilhamento);
                        }
                    });
            }
        }

        /// <summary>
        /// Same layout as the vaccination text: one block per animal with qualifying consultations,
        /// each line showing date, time and an optional observation.
        /// </summary>
        private static string MontarMensagemConsulta(AnimaisPessoa animaisPessoa, DateTime hoje, DateTime dataLimite)
        {
            var sb = new System.Text.StringBuilder();

            sb.AppendLine($"Olá, *{animaisPessoa.Pessoa.Nome}*! 👋");
            sb.AppendLine();
            sb.AppendLine("Seu(s) pet(s) têm consulta agendada para os próximos dias:");
            sb.AppendLine();

            foreach (var animal in animaisPessoa.Animais)
            {
                var consultas = animal.Consultas
                    .Where(v => v.Agendado &&
                                v.DataConsulta.Date >= hoje &&
                                v.DataConsulta.Date <= dataLimite)
                    .OrderBy(v => v.DataConsulta)
                    .ToList();

                if (!consultas.Any())
                    continue;

                sb.AppendLine($"🐾 *{animal.Nome}*");

                foreach (var consulta in consultas)
                {
                    var descricao = string.IsNullOrEmpty(consulta.Observacao)
                        ? " — Consulta agendada"
                        : $" — {string.Format("Consulta agendada - {0}", consulta.Observacao)}";

                    sb.AppendLine($"📅 {consulta.DataConsulta.ToString("dd/MM/yyyy HH:mm")}{descricao}");
                }

                sb.AppendLine();
            }

            sb.AppendLine();
            sb.AppendLine("_Caso já tenha realizado a consulta, por favor desconsidere esta mensagem._");
            sb.Append("_Este é um envio automático. Em caso de dúvidas, entre em contato conosco._");

            return sb.ToString();
        }

        /// <summary>
        /// Runs synchronously, unlike the other daily steps. The whole pass is wrapped in a try, so
        /// an error is logged and does not stop the daily stamp from being written. Only the first
        /// enabled company's settings and name are used, because the balance belongs to the person,
        /// as the warning log explains. Missing numeric settings fall back to 0.
        /// </summary>
        private void ProcessarCashback()
        {
            try
            {
                var emitentesComCashback = _emitentes
                    .Where(emitente =>
                    {
                        var configuracao = _configuracaoRepositoryRead.Get(emitente.Id.ToString());

                        return configuracao?.Auxiliar?.EnviarInformacoesCashback?.Valor == true;
                    })
                    .ToListEmptyWhenNull();

                if (!emitentesComCashback.Any())
                    return;

                if (emitentesComCashback.Count > 1)
                    CompartilhamentoWhatsAppLog.CriarLog($"Mais de um emitente com envio de cashback ligado. O saldo de cashback é único por pessoa, " +
                                                         $"então as mensagens serão assinadas apenas por: {emitentesComCashback.First().Nome}.", false);

                var emitente = emitentesComCashback.First();
                var configuracaoEmitente = _configuracaoRepositoryRead.Get(emitente.Id.ToString());
                var auxiliar = configuracaoEmitente.Auxiliar;
                // Validity days come from the general section. Zero disables expiry warnings,
                // leaving only the stalled-balance check.
                var validadeCashback = configuracaoEmitente.Geral?.DiasValidadeCashback?.Valor ?? 0;
                var diasAviso = ((Inteiro)auxiliar.AvisarCashbackAVencerEmXDias)?.Valor ?? 0;
                var diasSemMovimento = ((Inteiro)auxiliar.DiasSemMovimentoCashback)?.Valor ?? 0;
                // Cast to the domain's configuration Decimal type, written in full so it is not
                // confused with System.Decimal.
                var valorMinimo = ((MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos.Decimal)auxiliar.ValorMinimoCashbackParaAviso)?.Valor ?? 0M;

                foreach (var cashbackPessoa in ObterCashbackPorPessoa())
                {
                    // Skips balances under the configured minimum and any balance of zero or less.
                    // Example: minimum 10 and balance 8 is skipped; minimum 0 and balance 0 is
                    // skipped by the second test.
                    if (cashbackPessoa.Saldo < valorMinimo || cashbackPessoa.Saldo <= 0)
                        continue;

                    var telefone = cashbackPessoa.Pessoa.ObterNumeroContatoWhatsApp();

                    if (telefone.IsNullOrEmpty())
                        continue;

                    // The expiry warning takes priority. When it queues a message, the
                    // stalled-balance check is skipped for this person; when it returns false, the
                    // check below runs.
                    if (validadeCashback > 0 && diasAviso > 0 &&
                        EnfileirarCashbackAVencer(cashbackPessoa, telefone, emitente, auxiliar, diasAviso))
                        continue;

                    EnfileirarCashbackSaldoParado(cashbackPessoa, telefone, emitente, auxiliar, diasSemMovimento);
                }
            }
            catch (Exception ex)
            {
                CompartilhamentoWhatsAppLog.CriarLog($"Erro ao processar cashback: {HelperException.GetLastException(ex).Message}");
            }
        }

        /// <summary>
        /// Loads every cashback item, groups it by person reference and fetches those persons in
        /// one GetIn call. Items whose person is not returned produce no entry. The ContainsKey
        /// test keeps the dictionary lookup from throwing for any returned person without items.
        /// </summary>
        private IEnumerable<CashbackPessoa> ObterCashbackPorPessoa()
        {
            var itensCashback = _itemCashbackRepositoryRead
                .Find(CashbackSpecification.Todos())
                .ToListEmptyWhenNull();

            if (!itensCashback.Any())
                return Enumerable.Empty<CashbackPessoa>();

            var porPessoa = itensCashback
                .GroupBy(item => item.PessoaReferencia)
                .ToDictionary(grupo => grupo.Key, grupo => grupo.ToListEmptyWhenNull());

            return _pessoaRepositoryRead
                .GetIn(pessoa => pessoa.Id, porPessoa.Keys.ToList())
                .ToListEmptyWhenNull()
                .Where(pessoa => porPessoa.ContainsKey(pessoa.Id))
                .Select(pessoa => new CashbackPessoa(pessoa, porPessoa[pessoa.Id]))
                .ToListEmptyWhenNull();
        }

        /// <summary>
        /// Returns true only when a message was queued. The limit is today plus the warning days,
        /// and the lot reported as expiring by then sets the amount and date. Example: on the 10th
        /// with 5 days, the limit is the 15th; a lot valid until the 13th gives 3 days to expire
        /// and schedules the message for the 13th.
        /// </summary>
        private bool EnfileirarCashbackAVencer(CashbackPessoa cashbackPessoa, string telefone, Emitente emitente, Auxiliar auxiliar, int diasAviso)
        {
            var limite = DateTime.Now.Date.AddDays(diasAviso);

            var lote = cashbackPessoa.ObterLoteAVencerAte(limite);

            if (lote == null)
                return false;

            // Assumes the returned lot carries a validity date; its time part is dropped.
            var dataValidade = lote.DataValidade.Value.Date;
            var valorAVencer = cashbackPessoa.ValorQueVenceEm(dataValidade);

            if (valorAVencer <= 0)
                return false;

            var diasParaExpirar = (dataValidade - DateTime.Now.Date).Days;

            // A template chosen in configuration is used when it resolves; otherwise
            // ObterModeloMensagem returns null and the built-in text is used.
            var modelo = ObterModeloMensagem(((Selecao)auxiliar.ModeloMensagemCashbackAVencer)?.Referencia);
            var mensagem = MontarMensagemCashbackAVencer(cashbackPessoa, valorAVencer, dataValidade, diasParaExpirar, emitente, modelo);
            Enfileirar(cashbackPessoa, telefone, emitente, TipoMensagemWhatsApp.Cashback, mensagem, dataValidade);

            return true;
        }

        /// <summary>
        /// Queues a reminder only while the balance has been idle between the threshold and the
        /// threshold plus the tolerance. Example: threshold 30 with last movement on the 1st
        /// qualifies from the 31st through the 38th, always scheduled for the 31st. A non-positive
        /// threshold or a missing last movement disables it.
        /// </summary>
        private void EnfileirarCashbackSaldoParado(CashbackPessoa cashbackPessoa, string telefone, Emitente emitente, Auxiliar auxiliar, int diasSemMovimento)
        {
            if (diasSemMovimento <= 0)
                return;

            if (cashbackPessoa.UltimoMovimento == null)
                return;

            var diasSemMovimentar = (DateTime.Now.Date - cashbackPessoa.UltimoMovimento.Value.Date).Days;

            if (diasSemMovimentar < diasSemMovimento || diasSemMovimentar > diasSemMovimento + ToleranciaDiasJanela)
                return;

            // The scheduled date is fixed at the day the threshold was reached, not today. Every
            // run inside the window therefore computes the same date.
            var dataAgendamento = cashbackPessoa.UltimoMovimento.Value.Date.AddDays(diasSemMovimento);

            var modelo = ObterModeloMensagem(((Selecao)auxiliar.ModeloMensagemCashbackSaldoParado)?.Referencia);
            var mensagem = MontarMensagemCashbackSaldoParado(cashbackPessoa, emitente, diasSemMovimentar, modelo);
            Enfileirar(cashbackPessoa, telefone, emitente, TipoMensagemWhatsApp.CashbackSaldoParado, mensagem, dataAgendamento);
        }

        /// <summary>
        /// Both cashback message types share the Cashback file type and differ only in
        /// TipoMensagemWhatsApp, scheduled date and text.
        /// </summary>
        private void Enfileirar(CashbackPessoa cashbackPessoa, string telefone, Emitente emitente,
            TipoMensagemWhatsApp tipo, string mensagem, DateTime dataAgendamento)
        {
            var compartilhamento = FluentFactory<CompartilhamentoWhatsAppBuilder>.Init()
                .ComPessoaReferencia(cashbackPessoa.Pessoa.Id)
                .ComTipoMensagem(tipo)
                .ComDataAgendamento(dataAgendamento)
                .ComTelefone(telefone)
                .ComTipoArquivoWhatsApp(TipoArquivoWhatsApp.Cashback)
                .ComMensagem(mensagem)
                .ComCpfCnpjEmitente(emitente.CpfCnpj)
                .Build();

            _compartilhamentoWhatsAppRepositoryWrite.Add(compartilhamento);
        }

        /// <summary>
        /// Returns null for an empty reference, a reference that is not a valid ObjectId, or a
        /// template that is not found. Each null makes the caller use its built-in text.
        /// </summary>
        private string ObterModeloMensagem(string referencia)
        {
            if (referencia.IsNullOrEmpty())
                return null;

            if (!ObjectId.TryParse(referencia, out var id))
                return null;

            return _mensagemWhatsappModeloRepositoryRead.GetById(id)?.Mensagem;
        }

        /// <summary>
        /// Placeholder values shared by both cashback templates. Empresa becomes an empty string
        /// when no company is given, and Saldo is formatted as currency. Each specific message adds
        /// its own keys to the dictionary returned here.
        /// </summary>
        private static IDictionary<string, string> ValoresBase(CashbackPessoa cashbackPessoa, Emitente emitente)
        {
            var valores = MensagemWhatsAppPlaceholder.NovosValores();
            valores["Nome"] = cashbackPessoa.Pessoa.Nome;
            valores["PrimeiroNome"] = MensagemWhatsAppPlaceholder.ObterPrimeiroNome(cashbackPessoa.Pessoa.Nome);
            valores["Empresa"] = emitente?.Nome ?? string.Empty;
            valores["Saldo"] = cashbackPessoa.Saldo.ToString("C");
            return valores;
        }

        /// <summary>
        /// A configured template takes precedence and is resolved with the base values plus
        /// ValorAVencer, DataValidade and DiasParaExpirar. The default text uses "dia" only when
        /// exactly 1 day remains.
        /// </summary>
        private static string MontarMensagemCashbackAVencer(CashbackPessoa cashbackPessoa,
            decimal valorAVencer, DateTime dataValidade, int diasParaExpirar, Emitente emitente, string modelo)
        {
            var valores = ValoresBase(cashbackPessoa, emitente);
            valores["ValorAVencer"] = valorAVencer.ToString("C");
            valores["DataValidade"] = dataValidade.ToString("dd/MM/yyyy");
            valores["DiasParaExpirar"] = diasParaExpirar.ToString();

            if (!modelo.IsNullOrEmpty())
                return MensagemWhatsAppPlaceholder.Resolver(modelo, valores);

            var sb = new System.Text.StringBuilder();

            sb.AppendLine($"Olá, *{cashbackPessoa.Pessoa.Nome}*! 👋");
            sb.AppendLine();
            sb.AppendLine($"⏰ Você tem *{valorAVencer.ToString("C")}* de cashback que vence em *{diasParaExpirar}{(diasParaExpirar == 1 ? " dia" : " dias")}* ({dataValidade.ToString("dd/MM/yyyy")}).");
            sb.AppendLine();
            sb.AppendLine($"💰 Saldo total disponível: *{cashbackPessoa.Saldo.ToString("C")}*");
            sb.AppendLine();
            sb.AppendLine("Aproveite na sua próxima compra!");
            sb.Append("_Este é um envio automático. Em caso de dúvidas, entre em contato conosco._");

            return sb.ToString();
        }

        /// <summary>
        /// Templates get only the base placeholders here; the idle-day count appears only in the
        /// built-in text.
        /// </summary>
        private static string MontarMensagemCashbackSaldoParado(CashbackPessoa cashbackPessoa, Emitente emitente, int diasSemMovimento, string modelo)
        {
            var valores = ValoresBase(cashbackPessoa, emitente);

            if (!modelo.IsNullOrEmpty())
                return MensagemWhatsAppPlaceholder.Resolver(modelo, valores);

            var sb = new System.Text.StringBuilder();

            sb.AppendLine($"Olá, *{cashbackPessoa.Pessoa.Nome}*! 👋");
            sb.AppendLine();
            sb.AppendLine($"💰 Você tem *{cashbackPessoa.Saldo.ToString("C")}* de cashback disponível para usar.");
            sb.AppendLine();
            sb.AppendLine($"Está sem movimentar seu saldo há {diasSemMovimento} dias - que tal aproveitar na próxima compra?");
            sb.Append("_Este é um envio automático. Em caso de dúvidas, entre em contato conosco._");

            return sb.ToString();
        }

        /// <summary>
        /// Each cycle runs the daily pass if the date changed, then sends pending records for every
        /// company and pauses. Any exception inside the cycle is logged and the flag is cleared in
        /// finally, so the next cycle can start. Cancellation is checked by the while condition,
        /// the semaphore waits and the delay.
        /// </summary>
        private async Task LoopAsync(CancellationToken token)
        {
            while (!token.IsCancellationRequested)
            {
                try
                {
                    if (_processando)
                    {
                        await PausaAsync(token);
                        continue;
                    }

                    _processando = true;

                    ProcessarPendenciasDiarias();

                    // A new semaphore per cycle allows at most three companies to send at the same
                    // time; the rest wait on WaitAsync.
                    var semaphore = new SemaphoreSlim(3);

                    await Task.WhenAll(_emitentes.Select(async emitente =>
                    {
                        await semaphore.WaitAsync(token);

                        try
                        {
                            // Release sits in finally so a failing company does not keep its slot
                            // and block the others.
                            await EnviarPendentesAsync(emitente);
                        }
                        finally
                        {
                            semaphore.Release();
                        }
                    }));
                }
                catch (Exception ex)
                {
                    CompartilhamentoWhatsAppLog.CriarLog($"Erro no ciclo de envio: {HelperException.GetLastException(ex).Message}");
                }
                finally
                {
                    _processando = false;
                }

                await PausaAsync(token);
            }
        }

        /// <summary>
        /// Reads the server configuration for the proxy and the company configuration for the
        /// sending hours, then loads pending records by the company's CpfCnpj, the key the builders
        /// stored. Records are sent one after another within a company.
        /// </summary>
        private async Task EnviarPendentesAsync(Emitente emitente)
        {
            var configuracaoServidor = _configuracaoServidorRepositoryRead.Get(emitente.Id.ToString());

            var configuracao = _configuracaoRepositoryRead.Get(emitente.Id.ToString());
            var horarioEnvio = configuracao?.Auxiliar?.HorarioEnvioAutomaticoWhatsApp;

            var mensagens = _compartilhamentoWhatsAppRepositoryRead
                .Find(CompartilhamentoWhatsAppSpecification.PendentePorEmitente(emitente.CpfCnpj))
                .ToListEmptyWhenNull();

            foreach (var compartilhamento in mensagens)
            {
                // When no sending hours are configured, the comparison is null == false, which is
                // false, so restricted types are sent at any time.
                if (TiposComHorarioRestrito.Contains(compartilhamento.TipoMensagem) &&
                    horarioEnvio?.Permite(DateTime.Now) == false)
                    continue;

                try
                {
                    await WhatsAppService
                        .Criar()
                        .ComProxy(configuracaoServidor?.Geral?.ObterProxy())
                        .ComTelefone(compartilhamento.Telefone)
                        .ComArquivos(RetornarArquivos(compartilhamento))
                        .ComMensagemWhatsApp(compartilhamento.Mensagem)
                        .ComEnderecoServidor("localhost")
                        .ComCpfCnpjEmitente(compartilhamento.CpfCnpjEmitente)
                        .AgendarEnvio();

                    // A record is marked sent only after AgendarEnvio completes without throwing.
                    compartilhamento.SetarComoEnviada();
                    _compartilhamentoWhatsAppRepositoryWrite.Update(compartilhamento);
                }
                catch (Exception ex)
                {
                    var erro = HelperException.GetLastException(ex).Message;

                    // The attempt is recorded with the maximum count and saved, so the record's
                    // Tentativas value in the log already includes this failure.
                    compartilhamento.RegistrarFalha(erro, MaximoTentativasEnvio);
                    _compartilhamentoWhatsAppRepositoryWrite.Update(compartilhamento);

                    CompartilhamentoWhatsAppLog.CriarLog($"Falha ao enviar mensagem para {compartilhamento.Telefone} " +
                                                         $"(tentativa {compartilhamento.Tentativas}/{MaximoTentativasEnvio}): {erro}");
                }
            }
        }

        /// <summary>
        /// Returns null when the record has no Base64 content, so plain-text records are sent
        /// without files. Otherwise it wraps the name and content in a one-item list tagged with
        /// the record's file type and its description.
        /// </summary>
        private static IEnumerable<DadosArquivoFtp> RetornarArquivos(CompartilhamentoWhatsApp compartilhamento)
        {
            if (compartilhamento.Base64Arquivo.IsNullOrEmpty())
                return null;

            var arquivoFtp = DadosArquivoFtp.Criar()
                .ComArquivoEnvio(Objeto<ArquivoEnvio>.Criar.ComNomeArquivo(compartilhamento.NomeArquivo).ComArquivoBase64(compartilhamento.Base64Arquivo))
                .ComTipoArquivoWhatsApp(compartilhamento.TipoArquivoWhatsApp)
                .ComTipoArquivoCompartilhando(compartilhamento.TipoArquivoWhatsApp.RetornarDescricao());

            var arquivos = new List<DadosArquivoFtp>();

            if (arquivoFtp.IsNotNull())
                arquivos.Add(arquivoFtp);

            return arquivos;
        }

        /// <summary>
        /// Forces a one-minute pause in the test environment or when the interval was never set,
        /// since a zero delay would make the loop spin.
        /// </summary>
        private static Task PausaAsync(CancellationToken token)
        {
            if (AmbienteTeste.IsValid)
                Intervalo = 1;

            if (Intervalo == 0)
                Intervalo = 1;

            return Task.Delay(TimeSpan.FromMinutes(Intervalo), token);
        }

        /// <summary>
        /// Cancels the loop token and empties the shared company list, so a cycle that has not yet
        /// read it finds no companies. Errors during shutdown are ignored.
        /// </summary>
        public void Stop()
        {
            try
            {
                _cts?.Cancel();
                _emitentes = Enumerable.Empty<Emitente>();
            }
            catch
            {
            }
        }
    }
}
