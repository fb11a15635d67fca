/*
 * Completes batches of notes produced by contract billing. One path checks electronic service
 * invoice movements, and the other concludes manual notes. Both paths confirm with the user first,
 * then handle the references one by one. For each reference they update a loader on the main
 * thread, count the movements that end up concluded, and collect a one-line description for every
 * failure. E-mail tasks for concluded movements are started without being awaited, and all of them
 * are awaited together after the loop. A summary dialog follows, and if any failures were
 * collected, a PDF listing them is generated. ObterDescricaoErroTransmissao builds those failure
 * lines.
 */
using DevExpress.Data.Utils.FilterEditor;
using DevExpress.Xpf.Core.Filtering.Internal;
using Otus.Infraestrutura;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.GestaoContratos.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Infrastructure.Crosscutting.ViewModel.Stages;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Infrastructure.Crosscutting.Module;
using Otus.Modulo.GestaoContratos.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Prism.Commands;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Enums;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.FactoryView.Stages;
using MelriRa.Application.Main.Dto.Cores;
using MelriRa.Application.Main.Dto.Financeiros;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using Otus.Infraestrutura.Helper;
using MelriRa.Infrastructure.Crosscutting.ViewModel.Filtro;
using DevExpress.Data.Filtering;
using Otus.Modulo.GestaoContratos.Report;
using DevExpress.Xpf.Printing;

// ReSharper disable CheckNamespace
namespace Otus.Modulo.GestaoContratos.ViewModels
{
    public partial class GestaoContratoListaViewModel :
        ListaSelecaoReferencia<GestaoContratoDto, GestaoContratoViewModel, IGestaoContratoModuleService,
            GestaoContrato>
    {
        /// <summary>
        /// Fetches each referenced movement through the service-invoice service and counts it as
        /// concluded only when its situation code equals Concluida. For example, if 3 references
        /// are given and one lookup throws, the summary reads "2 de 3 notas fiscais de serviço
        /// transmitidas e concluídas!", followed by a one-note failure line.
        /// </summary>
        private async Task FaturarEmitirEmLote(IReadOnlyCollection<string> movimentacoesReferencia)
        {
            // Returns before any prompt when the service-invoice transmission setting is off or
            // the list is empty.
            if (!DadosSistema.ConfiguracaoDto.Saida.TransmitirNotaFiscalServico.Valor ||
                !movimentacoesReferencia.Any()) return;

            // E-mails are sent only when e-mail is configured and the contract billing automatic
            // e-mail setting is on.
            var enviarEmail = EmailConfigurado() &&
                              DadosSistema.ConfiguracaoDto.Financeiro.EnviarEmailAutomaticoFaturamentoAutomaticoContrato
                                  .Valor;

            // Uses singular wording for one reference and includes the count otherwise. Any answer
            // other than Yes cancels the batch.
            if (DialogoFactory.MostrarDialogoSimNao(movimentacoesReferencia.Count == 1
                    ? "Deseja transmitir a nota fiscal de serviço eletrônica gerada?"
                    : $"Deseja transmitir as {movimentacoesReferencia.Count} notas fiscais de serviço eletrônicas geradas?") !=
                MessageBoxResult.Yes)
                return;

            var transmitidasNaoConcluidas = new List<string>();
            var transmissoes = new List<Task>();
            var concluidas = 0;
            var transmitidas = 0;
            foreach (var referencia in movimentacoesReferencia)
            {
                // Incremented before the loader text is built, so the first update reads "1 de N".
                transmitidas++;
                ThreadPrincipal.Executar(() => LoaderProcessoService.MostrarLoader($"Transmitindo nota fiscal {transmitidas} de {movimentacoesReferencia.Count}..."));
                try
                {
                    var movimentacao =
                        await _service.Canal<INotaFiscalServicoModuleService, Task<MovimentacaoDto>>(s =>
                            s.ObterMovimentacao(referencia));
                    // Any situation other than Concluida is treated as a failure, and its
                    // description becomes the reason.
                    if (movimentacao.Situacao.Codigo == (int)EMovimentacaoSituacao.Concluida)
                    {
                        concluidas++;

                        // The e-mail task is stored rather than awaited, so the next reference
                        // starts while it runs.
                        if (enviarEmail) transmissoes.Add(EnviarEmailSemBloquearTransmissao(movimentacao));

                        continue;
                    }

                    transmitidasNaoConcluidas.Add(await ObterDescricaoErroTransmissao(referencia,
                        movimentacao.Situacao.Descricao, "NFS-e"));
                }
                catch (Exception exception)
                {
                    // A failed lookup still yields a failure line, with the exception message as
                    // the reason, so the loop continues with the remaining references.
                    transmitidasNaoConcluidas.Add(
                        await ObterDescricaoErroTransmissao(referencia, exception.Message, "NFS-e"));
                }
            }

            // Waits for every stored e-mail task before showing the summary.
            if (transmissoes.Any())
            {
                ThreadPrincipal.Executar(() =>
                    LoaderProcessoService.MostrarLoader("Concluindo o envio dos e-mails..."));
                await Task.WhenAll(transmissoes);
            }

            // Pluralization follows the total number of references, not the number concluded.
            var qtd = movimentacoesReferencia.Count;
            var notaFiscal = qtd == 1 ? "nota fiscal" : "notas fiscais";
            var transmitidaConcluida = qtd == 1 ? "transmitida e concluída" : "transmitidas e concluídas";
            var mensagem = $"{concluidas} de {qtd} {notaFiscal} de serviço {transmitidaConcluida}!";
            if (transmitidasNaoConcluidas.Any())
            {
                var naoTransmitidasCount = transmitidasNaoConcluidas.Count;
                var naoForamTransmitidas = naoTransmitidasCount == 1
                    ? "nota não foi transmitida"
                    : "notas não foram transmitidas";
                // The failure count is appended on its own line. The PDF is mentioned only when
                // there is at least one failure.
                mensagem += $"\n{naoTransmitidasCount} {naoForamTransmitidas}. Será gerado um impresso em PDF com a relação.";
            }

            DialogoFactory.MostrarDialogoConfirma(mensagem);

            // Receives only the collected failure descriptions, in the order the references were
            // processed.
            if (transmitidasNaoConcluidas.Any()) GerarImpressoPdfNotasNaoTransmitidas(transmitidasNaoConcluidas);
        }

        /// <summary>
        /// Follows the same flow as the service-invoice batch, but each reference is effectivated
        /// through the manual-note service, and the returned movement decides success.
        /// </summary>
        private async Task FaturarEmitirNotasManuaisLote(IReadOnlyCollection<string> movimentacoesReferencia)
        {
            // Skipped entirely when the list is empty or when the configuration requires payment
            // checking for manual notes.
            if (!movimentacoesReferencia.Any() || DadosSistema.ConfiguracaoDto.Saida.ExigirConferenciaPagamentoNotaManual
                    .Valor)
                return;

            var enviarEmail = EmailConfigurado() &&
                              DadosSistema.ConfiguracaoDto.Financeiro.EnviarEmailAutomaticoFaturamentoAutomaticoContrato
                                  .Valor;

            if (DialogoFactory.MostrarDialogoSimNao(movimentacoesReferencia.Count == 1
                    ? "Deseja concluir a nota manual gerada?"
                    : $"Deseja concluir as {movimentacoesReferencia.Count} notas manuais geradas?") != MessageBoxResult.Yes)
                return;

            var naoTransmitidas = new List<string>();
            var transmissoes = new List<Task>();
            var concluidas = 0;
            var processadas = 0;
            foreach (var referencia in movimentacoesReferencia)
            {
                processadas++;
                ThreadPrincipal.Executar(() => LoaderProcessoService.MostrarLoader($"Concluindo nota manual {processadas} de {movimentacoesReferencia.Count}..."));
                try
                {
                    // The situation of the movement returned by EfetivarAsync is what classifies
                    // the note as concluded or failed.
                    var movimentacao =
                        await _service.Canal<INotaManualModuleService, Task<MovimentacaoDto>>(service =>
                            service.EfetivarAsync(referencia));
                    if (movimentacao.Situacao.Codigo == (int)EMovimentacaoSituacao.Concluida)
                    {
                        concluidas++;

                        if (enviarEmail) transmissoes.Add(EnviarEmailSemBloquearTransmissao(movimentacao));

                        continue;
                    }

                    naoTransmitidas.Add(await ObterDescricaoErroTransmissao(referencia,
                        movimentacao.Situacao.Descricao, "Nota manual"));

                }
                catch (Exception exception)
                {
                    naoTransmitidas.Add(
                        await ObterDescricaoErroTransmissao(referencia, exception.Message, "Nota manual"));
                }
            }

            if (transmissoes.Any())
            {
                ThreadPrincipal.Executar(() =>
                    LoaderProcessoService.MostrarLoader("Concluindo o envio dos e-mails..."));
                await Task.WhenAll(transmissoes);
            }

            var qtd = movimentacoesReferencia.Count;
            var notaManual = qtd == 1 ? "nota manual" : "notas manuais";
            var transmitidaConcluida = qtd == 1 ? "concluída" : "concluídas";
            // For example, concluding 4 of 5 references gives "4 de 5 notas manuais concluídas!"
            // plus a line for the one note that was not concluded.
            var mensagem = $"{concluidas} de {qtd} {notaManual} {transmitidaConcluida}!";
            if (naoTransmitidas.Any())
            {
                var naoTransmitidasCount = naoTransmitidas.Count;
                var naoForamTransmitidas = naoTransmitidasCount == 1
                    ? "nota não foi concluída"
                    : "notas não foram concluídas";
                mensagem += $"\n{naoTransmitidasCount} {naoForamTransmitidas}. Será gerado um impresso em PDF com a relação.";
            }

            DialogoFactory.MostrarDialogoConfirma(mensagem);

            if (naoTransmitidas.Any()) GerarImpressoPdfNotasNaoTransmitidas(naoTransmitidas);
        }

        /// <summary>
        /// Builds a failure line in the form "type number - name - reason". It looks the movement
        /// up again through the outgoing-movement service to get the number and person.
        /// </summary>
        private async Task<string> ObterDescricaoErroTransmissao(string referencia, string motivo, string identificacaoTipo = "NFS-e")
        {
            try
            {
                var movimentacao =
                await _service.Canal<IMovimentacaoSaidaModuleService, Task<MovimentacaoDto>>(service => service.ObterMovimentacao(referencia));
                
                // A number of zero or less is shown as "sem número", for example "Nota manual sem
                // número".
                var numeroString = movimentacao.Numero > 0 ? $"{identificacaoTipo} {movimentacao.Numero}" : $"{identificacaoTipo} sem número";

                // The person's name passes through CopiarTexto(30) before being joined with the
                // reason.
                return $"{numeroString} - {movimentacao.Pessoa.Nome.CopiarTexto(30)} - {motivo}";
            }
            catch (Exception)
            {
                // If the lookup or formatting throws, the line falls back to type and reason only,
                // so callers still get a description.
                return $"{identificacaoTipo} - {motivo}";
            }            
        }
    }
}
