/*
 * Manages invoicing for the contracts selected in the list, from the permission check through
 * confirmation, movement creation, document generation, optional transmission and an error report.
 * Each selected contract goes through CriarContratoFaturar and ObterDtoCriarItem, then
 * Service.FaturarContratos and Service.GerarDocumentoAposVenda. If the user agrees, the created
 * references go to the NFS-e transmit path or the manual-note conclude path. Failure reasons are
 * gathered into one list and exported as a single PDF at the end. The progress loader is shown at
 * the start and hidden before every dialog and in finally blocks, so dialogs never open behind it.
 * Separate helpers handle the manual-note, rental-invoice print, DAV-of-OS and receivable DTO
 * actions for the single focused contract.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Models;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Report.Models;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Modulo.GestaoContratos.ViewModels.GestaoContrato;
using Otus.Infraestrutura.Dialogs;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Reports;
using Otus.Infraestrutura.ViewModels;
using MelriRa.Infrastructure.Crosscutting.Module;

namespace Otus.Modulo.GestaoContratos.ViewModels
{
    public partial class GestaoContratoListaViewModel : ListaSelecaoReferencia
        <GestaoContratoDto, GestaoContratoViewModel, IGestaoContratoModuleService, MelriRa.Infrastructure.Crosscutting.Module.GestaoContrato>
    {
        /// <summary>
        /// Guard for the batch invoicing command, checked as a chain of early returns. A valid
        /// focused item is required first, because later checks read Itens.Selecionado.Dto. A mix
        /// of cancelled and active contracts passes the cancelled check, since only an
        /// all-cancelled selection is rejected. The last step needs the contract-invoicing
        /// permission and a non-empty selection.
        /// </summary>
        public bool PodeFaturarSelecionados()
        {
            if (Itens == null || Itens.SelecionadoValido == false)
                return false;
            
            if(ItensSelecionados.All(x => x.Cancelado))
                return false;

            // Dates are compared without the time part, so a contract whose DataFinal is today
            // still passes; one that ended yesterday blocks the whole selection.
            if(ItensSelecionados.All(x => x.DataFinal.Date >= DateTime.Now.Date) == false)
                return false;

            if (ItensSelecionados.Any(x => x.Ativo) == false)
                return false;

            // Only the focused contract's services are checked here. A selected contract without
            // items is reported later inside the invoicing loop.
            if (Itens.Selecionado.Dto.Servicos.Any() == false)
                return false;

            // If any selected contract holds an item that is not a service, invoicing is allowed
            // only when the system asks where to invoice, which lets the user choose a manual
            // note.
            if(ItensSelecionados.All(x => x.Servicos.All(y => y.ProdutoServicoEmpresa.ProdutoServico.IsServico)) == false
            && DadosSistema.SolicitarOndeFaturarContrato == false)
                return false;

            return DadosSistema.VerificarPermissao<MelriRa.Infrastructure.Crosscutting.Module.GestaoContrato, PermitirFaturarContrato>() &&
                   ItensSelecionados.Any();
        }

        /// <summary>
        /// Entry point for the invoice command: it confirms with the user, picks the document type
        /// and delegates to the overload that does the per-contract work. The finally block hides
        /// the loader on every path, including the early returns.
        /// </summary>
        public async Task FaturarContratosSelecionados()
        {
            try
            {
                ThreadPrincipal.Executar(() => LoaderProcessoService.MostrarLoader("Gerando notas fiscais de serviço..."));

                MessageBoxResult resultado;

                // With one contract, DateTime.MinValue in DataUltimoFaturamento means it was never
                // invoiced, so a plain question is asked. Otherwise the warning shows the last
                // invoice date.
                if (ItensSelecionados.Count() == 1) 
                {
                    resultado = ItensSelecionados.FirstOrDefault().DataUltimoFaturamento == DateTime.MinValue
                        ? DialogoFactory.MostrarDialogoSimNao($"Deseja faturar o contrato selecionado?")
                        : DialogoFactory.MostrarDialogoSimNao($"Último faturamento em {ItensSelecionados.FirstOrDefault().DataUltimoFaturamento.FormatarData(FormatoData.DataBanco)}, tem certeza que deseja faturar o contrato selecionado?");
                }
                else if (ItensSelecionados.Count() > 1)
                {
                    // With several contracts, only those already invoiced in the current month and
                    // year are listed in the warning. A contract last invoiced in the same month
                    // of an earlier year does not match, because both Month and Year must equal
                    // today's.
                    var contratosUltimoFaturamento = ItensSelecionados.Where(dto => dto.DataUltimoFaturamento.Month.Equals(DateTime.Now.Month) && dto.DataUltimoFaturamento.Year.Equals(DateTime.Now.Year));

                    if (contratosUltimoFaturamento.Any())
                    {
                        // Each entry ends in a newline, so the question text starts on its own
                        // line right after the last contract.
                        var numerosContratos = HelperString.LinhasParaTexto(contratosUltimoFaturamento.Select(contrato => 
                            $"Número: {contrato.NumeroContrato} Último faturamento: {contrato.DataUltimoFaturamento.FormatarData(FormatoData.DataBanco)}\n").ToArray());

                        resultado = DialogoFactory.MostrarDialogoSimNao($"Contratos selecionados:\n{numerosContratos}Tem certeza que deseja faturar o(s) contrato(s) selecionado(s)?");
                    }
                    else
                    {
                        resultado = DialogoFactory.MostrarDialogoSimNao($"Deseja faturar os contratos selecionados?");
                    }
                }
                else
                {
                    // Reached only when nothing is selected, which the guard normally prevents.
                    resultado = DialogoFactory.MostrarDialogoSimNao($"Deseja faturar os contratos selecionados?");
                }

                // No, or closing the dialog, cancels the whole operation before anything is
                // created.
                if (resultado != MessageBoxResult.Yes)
                    return;

                // The user chooses the target only when both manual-note emission and the
                // ask-where option are on. Otherwise service notes are used. A pair with a null
                // Key means the combo dialog was dismissed.
                if (DadosSistema.PodeEmitirNotaManualRetaguarda && DadosSistema.SolicitarOndeFaturarContrato)
                {
                    var dataContext = DialogoFactory.MostrarDialogoComboBox($"Faturar em:", "Informação", TiposMovimentacoes, "Key");
                    if (dataContext.Key.IsNull())
                        return;

                    // Any choice other than the manual note is treated as a service note.
                    if (dataContext.Value == TipoMovimentacao.NotaFiscalManual)
                        await FaturarContratosSelecionados(TipoMovimentacao.NotaFiscalManual);
                    else
                        await FaturarContratosSelecionados(TipoMovimentacao.NotaFiscalServico);
                }
                else
                    await FaturarContratosSelecionados(TipoMovimentacao.NotaFiscalServico);
            }
            catch(Exception ex)
            {
                // The exception is logged and rethrown to the caller. The finally block still
                // hides the loader.
                Console.WriteLine(ex);
                throw;
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Invoices each selected contract in turn. A failure for one contract shows a dialog and
        /// moves on to the next with continue, so a batch never stops halfway. Reasons from every
        /// contract build up in erros and are reported once after the loop.
        /// </summary>
        public async Task FaturarContratosSelecionados(TipoMovimentacao tipoMovimentacao)
        {
            var erros = new List<string>();

            foreach (GestaoContratoDto contratoDto in ItensSelecionados)
            {
                var contratoFaturar = CriarContratoFaturar(contratoDto);

                // Each item is wrapped in an already-completed task, so WhenAll simply turns the
                // sequence into an array. Any type other than the manual note is sent as a service
                // note.
                var itens = await Task.WhenAll(ObterDtoCriarItem(contratoFaturar,
                        tipoMovimentacao == TipoMovimentacao.NotaFiscalManual
                            ? TipoMovimentacao.NotaFiscalManual
                            : TipoMovimentacao.NotaFiscalServico).Select(async dt => dt));

                // An empty item array means the contract has nothing to invoice. The loader is
                // hidden so the notice is visible, and the contract is skipped.
                if(itens.Length.Equals(0))
                {
                    LoaderProcessoService.EsconderLoader();
                    DialogoFactory.MostrarDialogoConfirma($"Contrato {contratoDto.NumeroContrato} sem serviços para faturar!");
                    continue;
                }

                DadosValidacaoMovimentacaoDto dadosValidacaoMovimentacaoDto;

                try
                {
                    // Creates the movements on the server for this contract under the default
                    // operational unit. The generated note uses the current month and year, for
                    // example month 3 gives "período de 3/" followed by the year.
                    dadosValidacaoMovimentacaoDto = await Service.FaturarContratos(new DadosCriarMovimentacaoDentroPeriodo()
                    {
                        Itens = itens,
                        TipoMovimentacao = tipoMovimentacao,
                        CodigoUnidadeOperacional = DadosSistema.UnidadeOperacionalPadrao.DadosAuxiliares.Referencia,
                        Meio = EMovimentacaoMeio.ContratosTelaPrincipal,
                        ObservacaoGerada = $"Fatura com referência ao período de {DateTime.Now.Month}/{DateTime.Now.Year}.",
                        DadosAuxiliaresMovimentacaoDto = new DadosAuxiliaresMovimentacaoDto(),
                        ContratoReferencia = contratoDto.Referencia
                    });
                }
                catch (Exception e)
                {
                    // A creation failure is shown as its message and adds nothing to erros, so it
                    // does not appear in the final PDF.
                    LoaderProcessoService.EsconderLoader();
                    DialogoFactory.MostrarDialogoConfirma(e.Message);
                    continue;
                }

                try
                {
                    // Generates the fiscal documents for every movement reference created by the
                    // step above, keeping the same manual-or-service choice.
                    var resumoGeracao = await Service.GerarDocumentoAposVenda(new DadosGerarDocumentoVenda()
                    {
                        TipoMovimentacao = tipoMovimentacao == TipoMovimentacao.NotaFiscalManual
                            ? TipoMovimentacao.NotaFiscalManual
                            : TipoMovimentacao.NotaFiscalServico,
                        Referencia = dadosValidacaoMovimentacaoDto.RegistrosCriados.Select(x => x.Referencia)
                    });

                    // Documents that were created but not finished are offered for immediate
                    // transmission (service note) or conclusion (manual note). If the user
                    // declines, they are told which menu to use instead.
                    if (resumoGeracao.QuantidadeNaoGerada > 0)
                    {
                        var resultadoGeracao = DialogoFactory.MostrarDialogoSimNao(
                            $"{resumoGeracao.QuantidadeNaoGerada} {(tipoMovimentacao == TipoMovimentacao.NotaFiscalManual ? "nota fiscal manual" : "nota fiscal de serviço")} " +
                            $"pendente(s) de geração.\n\nDeseja {(tipoMovimentacao == TipoMovimentacao.NotaFiscalManual ? "concluir" : "transmitir")} agora?");

                        if (resultadoGeracao == MessageBoxResult.Yes)
                        {
                            if (tipoMovimentacao != TipoMovimentacao.NotaFiscalManual)
                                await TransmitirNotasFiscaisServicoGeradas(dadosValidacaoMovimentacaoDto.RegistrosCriados.Select(dto => dto.Referencia).ToArray());
                            else
                                await ConcluirNotasManuaisGeradas(dadosValidacaoMovimentacaoDto.RegistrosCriados.Select(dto => dto.Referencia).ToArray());
                        }
                        else
                        {
                            LoaderProcessoService.EsconderLoader();

                            DialogoFactory.MostrarDialogoConfirma(new[]
                            {
                                $"{resumoGeracao.QuantidadeNaoGerada} {(tipoMovimentacao == TipoMovimentacao.NotaFiscalManual ? "nota fiscal manual" : "nota fiscal de serviço")} criada, porém não concluída.",
                                $"Acesse o menu {(tipoMovimentacao == TipoMovimentacao.NotaFiscalManual ? "Nota Fiscal Manual" : tipoMovimentacao == TipoMovimentacao.NotaFiscalConsumidorSat ? "Consumidor" : "Nota Fiscal Serviço")} para {(tipoMovimentacao == TipoMovimentacao.NotaFiscalManual ? "concluir" : "transmitir")}."
                            });
                        }
                    }
                }
                catch (TaskCanceledException)
                {
                }
                catch
                {
                    // Any failure other than cancellation shows a message with the contract number
                    // and skips printing and error collection for that contract. A
                    // TaskCanceledException is swallowed, and processing continues below.
                    LoaderProcessoService.EsconderLoader();
                    DialogoFactory.MostrarDialogoConfirma(
                        $"Problema na geração da nota fiscal manual.\n\nAcesse o menu Nota Fiscal Manual para emissão da nota do contrato {contratoDto.NumeroContrato}.");
                    continue;
                }

                try
                {
                    // Printing failures never stop invoicing. If the service connection has
                    // dropped, a 500 ms pause follows before the next step.
                    await GerarImpressaoReuniao();

                    await GerarImpressaoReuniaoOs();
                }
                catch
                {
                    if (Service?.Connected == false)
                        await Task.Delay(500);
                }

                // The report is built only when some records were not created or custom errors
                // exist. Otherwise the next contract follows.
                if(dadosValidacaoMovimentacaoDto.RegistrosNaoCriados.None() && dadosValidacaoMovimentacaoDto.ErrosPersonalizados.None())
                {
                    continue;
                }

                // Each category adds at most 50 reasons, and the combined list is cut to 50 at the
                // end. For example, 30 credit-limit reasons plus 40 pending-integration reasons
                // gives 70, and the 50 kept are the 30 credit-limit reasons plus the first 20
                // integration ones. Text after a '|' stays part of the string passed to the
                // report.
                var motivos = new List<string>();
                if (dadosValidacaoMovimentacaoDto.AguardandoNfeNfse.Any())
                    motivos.AddRange(dadosValidacaoMovimentacaoDto.AguardandoNfeNfse.Take(50).Select(x => x.Motivo));
                
                if (dadosValidacaoMovimentacaoDto.ContasReceberDto.Any())
                    motivos.AddRange(dadosValidacaoMovimentacaoDto.ContasReceberDto.Take(50).Select(x => x.Motivo));
                
                if (dadosValidacaoMovimentacaoDto.MovimentacoesComProblemasCadastrais.Any())
                    motivos.AddRange(dadosValidacaoMovimentacaoDto.MovimentacoesComProblemasCadastrais.Take(50).
                                                            Select(x => $"{x.Motivo} {x.CamposPendentes.JoinToString(", ")}.|PF"));

                if(dadosValidacaoMovimentacaoDto.LimiteCredito.Any())
                    motivos.AddRange(dadosValidacaoMovimentacaoDto.LimiteCredito.Take(50).Select(x => $"Pessoa {x.Pessoa} {x.Motivo} {x.LimiteCredito}|PF"));

                if(dadosValidacaoMovimentacaoDto.MovimentacoesComProblemasDeConsultaAdministrativa.Any())
                    motivos.AddRange(dadosValidacaoMovimentacaoDto.MovimentacoesComProblemasDeConsultaAdministrativa.Take(50).Select(x => $"{x.Motivo}|PF!|troubleshoot-consulta-adm-financeira-pendente"));

                if(dadosValidacaoMovimentacaoDto.IntegracaoPendente.Any())
                    motivos.AddRange(dadosValidacaoMovimentacaoDto.IntegracaoPendente.Take(50).Select(x => x.Descricao));

                // Custom errors are added without limit and without the contract prefix, together
                // with their HTML link on a second line.
                foreach(var erroPersonalizado in dadosValidacaoMovimentacaoDto.ErrosPersonalizados)
                {
                    erros.Add($"{erroPersonalizado.Mensagem}\n{erroPersonalizado.LinkHtml}");
                }

                erros.AddRange(motivos.Take(50).ToArraySafe().Select(m => $"Contrato: {contratoDto.NumeroContrato}, Motivo: {m}"));
            }

            // One PDF covers every contract processed in this call.
            if(erros.Any())
                GerarImpressoPdfNotasNaoTransmitidas(erros);
        }

        /// <summary>
        /// Queues one concurrent task per created NFS-e reference, then waits until all finish or
        /// are cancelled. Each task transmits the event, monitors the transmission and, on success,
        /// may send an e-mail. resultado only feeds the loader messages.
        /// </summary>
        private async Task TransmitirNotasFiscaisServicoGeradas(IReadOnlyCollection<string> movimentacoesReferencia)
        {
            foreach (var referencia in movimentacoesReferencia)
            {
                ConcurrentTasks.AddTask(async () =>
                {
                    string resultado = null;

                    try
                    {
                        var transmitir = await Service.TransmitirEventoNfse(referencia);
                        resultado = transmitir.Sucesso ? "TRANSMITIDA COM SUCESSO|Normal" : transmitir.Mensagem ?? "ERRO DE TRANSMISSÃO|PF";

                        LoaderProcessoService.AtualizarMensagem($"Transmitindo Nota fiscal de serviço do contrato {transmitir.Codigo}...\n{resultado}");

                        // The monitoring result replaces the transmit result, so Sucesso, Numero
                        // and Codigo below come from monitoring.
                        transmitir = await Service.MonitorarTransmissaoNfse(referencia, false);

                        resultado = transmitir.Sucesso ? $"TRANSMITIDA COM SUCESSO|Normal" : transmitir.Mensagem ?? "ERRO DE TRANSMISSÃO|PF";

                        LoaderProcessoService.AtualizarMensagem($"Monitorando Nota fiscal de serviço do contrato {transmitir.Codigo}...\n{resultado}");
                        
                        if (transmitir.Sucesso)
                        {
                            var movimentacao = await Service.CarregarMovimentacao(referencia);
                            // An e-mail needs the global send option, SMTP server and user set,
                            // and a customer flagged to receive invoices. A null movement or
                            // customer skips it.
                            if (DadosSistema.ConfiguracaoDto.Geral.EnviarEmailNotasEmitidas.Valor && 
                                EmailConfigurado() && movimentacao?.Pessoa?.EnviarEmailFaturas == true)
                            {
                                // The e-mail runs detached so transmission does not wait for it.
                                // The continuation on the default scheduler logs every flattened
                                // inner exception, so send errors are observed and never rethrown.
                                _ = Task.Run(async () => await EnviarEmailSemBloquearTransmissao(movimentacao))
                                        .ContinueWith(t => 
                                        {
                                            var ex = t.Exception;
                                            if (ex != null)  
                                            {
                                                foreach (var innerEx in ex.Flatten().InnerExceptions)
                                                {
                                                    Console.WriteLine($"Erro ao enviar e-mail no TAREFA {movimentacao.Codigo}: {innerEx.Message}");
                                                }
                                            }
                                        }, TaskScheduler.Default);
                            }

                            // Inside this branch Sucesso is true, so the authorized text is used.
                            // ToLower makes it read as part of the sentence.
                            resultado = transmitir.Sucesso ? "AUTORIZADA COM SUCESSO|Normal" : transmitir.Mensagem ?? "ERRO DE TRANSMISSÃO|PF";
                        
                            LoaderProcessoService.AtualizarMensagem($"Nota fiscal de serviço Nº {transmitir.Numero} do contrato {transmitir.Codigo} {resultado.ToLower()}");
                        }
                    }
                    catch (Exception ex)
                    {
                        // An exception ends only this reference's task. The other queued
                        // references keep running.
                        Console.WriteLine(ex);
                        resultado = $"NÃO TRANSMITIDA, ERRO ENVIO!!!|Erro";
                    }
                    finally
                    {
                        await Task.Delay(500);
                    }
                });
            }

            // Blocks until the queued transmissions end or the user cancels, showing the given
            // wait message.
            await AguardarCarregamentoOuCancelamento(true, "Por favor aguarde a conclusão do processo de transmissão!");
        }

        /// <summary>
        /// Same flow as the NFS-e path but for manual notes, through the NF-e calls. The movement
        /// is loaded before the success check so that failures can be described. Rejections with a
        /// loaded movement go into erros, which is exported after all tasks finish.
        /// </summary>
        private async Task ConcluirNotasManuaisGeradas(IReadOnlyCollection<string> movimentacoesReferencia)
        {
            var erros = new List<string>();
            
            foreach (var referencia in movimentacoesReferencia)
            {
                ConcurrentTasks.AddTask(async () =>
                {
                    string resultado = null;

                    try
                    {
                        var transmitir = await Service.TransmitirEventoNfe(referencia);
                        resultado = transmitir.Sucesso
                            ? "TRANSMITIDA COM SUCESSO|Normal"
                            : transmitir.Mensagem ?? "ERRO DE TRANSMISSÃO|PF";

                        LoaderProcessoService.AtualizarMensagem($"Transmitindo Nota fiscal manual do contrato {transmitir.Codigo}...\n{resultado}");

                        transmitir = await Service.MonitorarTransmissaoNfe(referencia, false);

                        resultado = transmitir.Sucesso ? $"TRANSMITIDA COM SUCESSO|Normal" : transmitir.Mensagem ?? "ERRO DE TRANSMISSÃO|PF";

                        LoaderProcessoService.AtualizarMensagem($"Monitorando Nota fiscal manual do contrato {transmitir.Codigo}...\n{resultado}");

                        var movimentacao = await Service.CarregarMovimentacao(referencia);

                        if (transmitir.Sucesso)
                        {
                            if (DadosSistema.ConfiguracaoDto.Geral.EnviarEmailNotasEmitidas.Valor && 
                                                            EmailConfigurado() && movimentacao?.Pessoa?.EnviarEmailFaturas == true)
                            {
                                _ = Task.Run(async () => await EnviarEmailSemBloquearTransmissao(movimentacao))
                                        .ContinueWith(t => 
                                        {
                                            var ex = t.Exception;
                                            if (ex != null)  
                                            {
                                                foreach (var innerEx in ex.Flatten().InnerExceptions)
                                                {
                                                    Console.WriteLine($"Erro ao enviar e-mail no TAREFA {movimentacao.Codigo}: {innerEx.Message}");
                                                }
                                            }
                                        }, TaskScheduler.Default);
                            }

                            resultado = transmitir.Sucesso ? "AUTORIZADA COM SUCESSO|Normal" : transmitir.Mensagem ?? "ERRO DE TRANSMISSÃO|PF";

                            LoaderProcessoService.AtualizarMensagem($"Nota fiscal manual Nº {transmitir.Numero} do contrato {transmitir.Codigo} {resultado.ToLower()}");
                        }
                        else if (movimentacao != null)
                        {
                            // The rejection text combines the service message with the account and
                            // uses the plural long name of the integration's note type instead of
                            // the default label.
                            var descricaoErro = await ObterDescricaoErroTransmissao(referencia, $"{transmitir.Mensagem}\nConta {movimentacao.Conta.Conta}.", DadosSistema.IntegracoesService.IntegracaoFiscalEmissao.TipoNotaLongName.LongNamePluralize());
                            // Adds the document number, its movement date and the customer's
                            // description so that each PDF line can be traced back.
                            erros.Add($"{descricaoErro}\n\nDocumento nº {movimentacao.Numero} de {movimentacao.DataMovimento.FormatarData()}, referência: {movimentacao.Pessoa.Descricao}.");
                        }
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine(ex);
                        resultado = $"NÃO TRANSMITIDA, ERRO ENVIO!!!|Erro";
                    }
                    finally
                    {
                        await Task.Delay(500);
                    }
                });
            }

            await AguardarCarregamentoOuCancelamento(true, "Por favor aguarde a conclusão do processo de transmissão!");

            if (erros.Any())
                GerarImpressoPdfNotasNaoTransmitidas(erros);
        }

        /// <summary>
        /// E-mail counts as configured only when both the SMTP server and the user are non-empty.
        /// </summary>
        private static bool EmailConfigurado() =>
            !DadosSistema.ConfiguracaoDto.Auxiliar.ServidorSmtp.Valor.IsNullOrEmpty() &&
            !DadosSistema.ConfiguracaoDto.Auxiliar.UsuarioEmail.Valor.IsNullOrEmpty();

        /// <summary>
        /// Sends go through the shared semaphore, so concurrent transmissions do not send more
        /// e-mails at once than it allows. Release sits in finally so that a failed send does not
        /// block later ones.
        /// </summary>
        private async Task EnviarEmailSemBloquearTransmissao(MovimentacaoDto movimentacao)
        {
            await _semaforoEnvioEmail.WaitAsync();
            try
            {
                await EnviarEmail(movimentacao, true);
            }
            finally
            {
                _semaforoEnvioEmail.Release();
            }
        }

        /// <summary>
        /// Builds the rejection message and wraps it at 130 characters for the report. Callers that
        /// omit the type get the "NFS-e" label.
        /// </summary>
        private async Task<string> ObterDescricaoErroTransmissao(string referencia, string motivo, string identificacaoTipo = "NFS-e")
        {
            return $"{identificacaoTipo} não autorizada!\n\nMotivo da rejeição: {motivo}."
                    .QuebrarLinhaPalavra(130);
        }

        /// <summary>
        /// Exports the error lines as a PDF in the temp folder and opens it. If anything fails,
        /// such as the report engine or opening the file, the same lines are shown in a dialog, one
        /// per line.
        /// </summary>
        private void GerarImpressoPdfNotasNaoTransmitidas(IReadOnlyCollection<string> erros)
        {
            try
            {
                // The input is copied into a new list, and each line becomes a report row with
                // only Descricao filled.
                var erros2 = new List<string>();
                erros2.AddRange(erros);
                var erros3 = new List<string>();
                erros3.AddRange(erros2.Select(linha => linha));
                var descricaoDupla = new ResumoNotasNaoTransmitidasDto
                {
                    Empresa = ObterEmpresa(),
                    ResumoMovimentacoes = erros3.Select(x => new CodigoDescricaoDto {Descricao = x})
                };
                // The file name carries a second-resolution timestamp in yyyyMMdd HHmmss format,
                // so exports in different seconds do not overwrite each other.
                var caminhoArquivoPdf = Path.Combine(Path.GetTempPath(),
                    $"NFSe não transmitidas {DateTime.Now:yyyyMMdd HHmmss}.pdf");

                RelatorioNotasNaoTransmitidas.Criar()
                    .ComListaImpresso(descricaoDupla)
                    .Build()
                    .Processar()
                    .ExportToPdf(caminhoArquivoPdf);

                // Starting a file path opens it with the application associated with PDF files.
                System.Diagnostics.Process.Start(caminhoArquivoPdf);
            }
            catch (Exception)
            {
                DialogoFactory.MostrarDialogoConfirma(String.Join(Environment.NewLine, erros));
            }
        }

        /// <summary>
        /// Options for the "Faturar em" combo. The Key is the display text and the Value the
        /// movement type chosen.
        /// </summary>
        public List<KeyValuePair<string, TipoMovimentacao>> TiposMovimentacoes
        {
            get => GetProperty(() => TiposMovimentacoes);
            set => SetProperty(() => TiposMovimentacoes, value);
        }

        /// <summary>
        /// Wraps only the first selected contract. The guard below ensures exactly one is selected.
        /// </summary>
        private async Task GerarNotaManual()
        {
            await FaturarTodosContratosNotaManual(new List<ContratoValidoDto> { CriarContratoFaturar(ItensSelecionados.FirstOrDefault()) });
        }

        /// <summary>
        /// Requires exactly one selected, valid contract that has items, is not cancelled and has
        /// not ended, plus permission for manual notes in the back office. A null selection yields
        /// false through the null-conditional comparison.
        /// </summary>
        public bool PodeGerarNotaManual()
        {
            if (Itens != null)
                return ItensSelecionados?.Count().Equals(1) == true &&
                       Itens.SelecionadoValido &&
                       Itens.Selecionado.Dto.Servicos.Any() &&
                       !Itens.Selecionado.Cancelado &&
                       DadosSistema.PodeEmitirNotaManualRetaguarda &&
                       Itens.Selecionado.DataFinal.Date >= DateTime.Now.Date;

            return false;
        }

        /// <summary>
        /// Prints a rental invoice for the focused contract on the non-fiscal printer. Items are
        /// built as a fiscal invoice and reduced to internal code, description and net total.
        /// Errors are shown through ShowLastException rather than rethrown.
        /// </summary>
        private async Task ImprimirFaturaLocacao()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo...");

                var contratoDto = Itens.Selecionado.Dto;

                var dtItens = await Task.WhenAll(ObterDtoCriarItem(CriarContratoFaturar(contratoDto), TipoMovimentacao.FaturaFiscal)
                   .Select(async dt => dt));

                var dto = new FaturaFiscalDto()
                {
                    Empresa = ObterEmpresa(),
                    Pessoa = contratoDto.Pessoa,
                    Itens = dtItens.Select(x => new ItemFaturaFiscalDto
                    {
                        Codigo = x.ProdutoServico.CodigoInterno,
                        Descricao = x.ProdutoServico.Descricao,
                        TotalLiquido = x.TotalLiquido
                    }),
                    Numero = contratoDto.NumeroContrato,
                    Observacao = contratoDto.Observacao
                };

                _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(new RelatorioFaturaFiscal(dto));
            }
            catch (Exception ex)
            {
                ex.ShowLastException();
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Copies the contract Id into ContratoReferencia together with the customer, services and
        /// technician. The services collection is assigned directly, not rebuilt.
        /// </summary>
        public ContratoValidoDto CriarContratoFaturar(GestaoContratoDto contrato)
        {
            return new ContratoValidoDto()
            {
                ContratoReferencia = contrato.Id,
                Pessoa = contrato.Pessoa,
                Servicos = contrato.Servicos,
                Tecnico = contrato.Tecnico
            };
        }

        /// <summary>
        /// Asks the service to create a DAV-of-OS movement from the focused contract and opens the
        /// DAV list window on it. A null result shows an error, and the finally block still hides
        /// the loader.
        /// </summary>
        private async Task GerarDavOs()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Gerando DAV da OS...");
                var movimentacaoDto = await Service.GerarDavOsFicha(Itens.Selecionado.Dto.Referencia);

                if (movimentacaoDto == null)
                {
                    DialogoFactory.MostrarDialogoErroPrincipal("Não foi possível gerar o DAV da OS!");
                    return;
                }

                Display(new MovimentacaoListaViewModel(TipoMovimentacao.DavOs, true,
                                                        new DadosCriarMovimentacao { MovimentacaoReferencia = movimentacaoDto.Referencia })).MostrarJanela(this);
                }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoErro(HelperException.RetornarUltimaMensagemException(ex, "DAV da OS"));
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Same single-selection checks as the manual note, minus the permission. It also requires
        /// the contract's object to be exactly an ObjetoDto, so a derived object type fails the
        /// check.
        /// </summary>
        public bool PodeGerarDavOs()
        {
            if (Itens != null)
                return ItensSelecionados?.Count().Equals(1) == true &&
                       ItensSelecionados?.FirstOrDefault()?.Objeto?.IsExactlyObject<ObjetoDto>() == true &&
                       Itens.SelecionadoValido &&
                       Itens.Selecionado.Dto.Servicos.Any() &&
                       !Itens.Selecionado.Cancelado &&
                       Itens.Selecionado.DataFinal.Date >= DateTime.Now.Date;

            return false;
        }

        /// <summary>
        /// Builds the first receivable from the focused contract. When the due day is already past
        /// today's day, the due date moves to next month, and a due day of 0 means today.
        /// </summary>
        private MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoDto ObterDtoCriarRecebimento()
        {
            var mes = Itens.Selecionado.Dto.DiaVencimentoFinanceiro < DateTime.Now.Day ? 
                        DateTime.Now.AddMonths(1) : DateTime.Now;
            // The due day is clamped to the month's length. For example, if today is day 20 and
            // the due day is 31, the date stays in the current month, and a 30-day month gives day
            // 30. If today is day 20 and the due day is 10, the result is day 10 of next month.
            var diasNoMes = DateTime.DaysInMonth(mes.Year, mes.Month);
            
            var dtoCriar = new MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos.RecebimentoDto
            {
                Conta = Itens.Selecionado.Dto.Conta,
                EspeciePagamento = Itens.Selecionado.Dto.EspeciePagamento,
                CentroCusto = Itens.Selecionado.Dto.CentroCusto,
                PlanoConta = Itens.Selecionado.Dto.PlanoConta,
                Valor = Itens.Selecionado.Dto.Valor,
                DataVencimento = Itens.Selecionado.Dto.DiaVencimentoFinanceiro != 0
                    ? new DateTime(mes.Year, mes.TryToDateTime().Month, diasNoMes < Itens.Selecionado.Dto.DiaVencimentoFinanceiro
                        ? diasNoMes
                        : Itens.Selecionado.Dto.DiaVencimentoFinanceiro)
                    : DateTime.Now,
                Ordem = 1,
                Juro = DadosSistema.ConfiguracaoDto.Financeiro.PercentualJuro.Valor,
                Multa = DadosSistema.ConfiguracaoDto.Financeiro.PercentualMulta.Valor
            };
            return dtoCriar;
        }
    }
}
