/*
 * After the user confirms, transmits generated electronic invoices one at a time through the
 * remote sales module, then reports how many were concluded. A loader shows progress during the
 * loop. Each note's failure, whether a non-concluded situation or an exception, becomes one text
 * line in erros instead of stopping the loop. When any line exists, a PDF listing them is exported
 * to the temp folder and opened. If that fails, the same lines are shown in a dialog.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Movimentacoes.Relatorios;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Reports;

namespace Otus.Infraestrutura.Services
{
    public static class TransmissaoNotaFiscalEletronica
    {
        public static async Task Transmitir(IWService service, IReadOnlyCollection<MovimentacaoDto> movimentacoesGeradas)
        {
            // A null or empty collection returns silently, without asking the user anything.
            if (HelperObject.IsNull(movimentacoesGeradas) || !movimentacoesGeradas.Any())
                return;

            var resultado = DialogoFactory.MostrarDialogoSimNao(movimentacoesGeradas.Count == 1 ? "Deseja transmitir a nota fiscal eletrônica gerada?" : $"Deseja transmitir as {movimentacoesGeradas.Count} notas fiscais eletrônicas geradas?");
            if (resultado != MessageBoxResult.Yes)
                return;

            var erros = new List<string>();
            var concluidas = 0;
            var transmitidas = 0;

            try
            {
                foreach (var gerada in movimentacoesGeradas)
                {
                    // transmitidas counts attempts, not successes; the per-iteration copy
                    // posicaoAtual gives the loader lambda a fixed position, e.g. "2 de 3",
                    // instead of the shared counter.
                    var posicaoAtual = ++transmitidas;
                    ThreadPrincipal.Executar(() => LoaderProcessoService.MostrarLoader($"Transmitindo nota fiscal {posicaoAtual} de {movimentacoesGeradas.Count}..."));
                    try
                    {
                        var transmitida = await service.Canal<INotaFiscalEletronicaSaidaModuleService, Task<MovimentacaoDto>>(s => s.EfetivarAsync(gerada.Id));
                        // Only Situacao.Codigo 2 counts toward concluidas; any other code adds an
                        // error line built from the returned DTO and its situation description.
                        if (transmitida.Situacao.Codigo == 2)
                        {
                            concluidas++;
                            continue;
                        }
                        erros.Add(ObterDescricaoErroTransmissao(transmitida, transmitida.Situacao.Descricao));
                    }
                    catch (Exception ex)
                    {
                        // On an exception there is no returned DTO, so the error line uses the
                        // original note and the innermost exception's message.
                        erros.Add(ObterDescricaoErroTransmissao(gerada, ex.GetBaseException().Message));
                    }
                }
            }
            finally
            {
                // The finally hides the loader even if something outside the per-note catch
                // throws.
                LoaderProcessoService.EsconderLoader();
            }

            var totalNotas = movimentacoesGeradas.Count;
            var termoNota = totalNotas == 1 ? "nota fiscal eletrônica" : "notas fiscais eletrônicas";
            var termoPassado = totalNotas == 1 ? "transmitida e concluída" : "transmitidas e concluídas";
            // For example, 3 notes with one code 2, one other code and one exception give "1 de 3
            // notas fiscais eletrônicas transmitidas e concluídas!" followed by "2 notas não foram
            // transmitidas..."
            var mensagemFinal = $"{concluidas} de {totalNotas} {termoNota} {termoPassado}!";

            if (erros.Any())
            {
                var termoErro = erros.Count == 1 ? "nota não foi transmitida" : "notas não foram transmitidas";
                mensagemFinal += $"\n{erros.Count} {termoErro}. Será gerado um impresso em PDF com a relação.";
            }

            DialogoFactory.MostrarDialogoConfirma(mensagemFinal);

            // The PDF is generated only after the user closes the summary dialog.
            if (erros.Any())
                GerarImpressoPdfNotasNaoTransmitidas(service, erros);
        }

        /// <summary>
        /// Formats an error line as "number - client - reason". Notes numbered 0 or below read
        /// "NF-e sem número", and the name goes through HelperString.CopiarTexto with 30. Any
        /// exception, such as a missing Pessoa, falls back to "NF-e - reason".
        /// </summary>
        private static string ObterDescricaoErroTransmissao(MovimentacaoDto movimentacao, string motivo)
        {
            try
            {
                var numero = movimentacao.Numero > 0 ? $"NF-e {movimentacao.Numero}" : "NF-e sem número";
                var cliente = HelperString.CopiarTexto(movimentacao.Pessoa.Nome, 30);
                return $"{numero} - {cliente} - {motivo}";
            }
            catch (Exception)
            {
                return $"NF-e - {motivo}";
            }
        }

        private static void GerarImpressoPdfNotasNaoTransmitidas(IWService service, IReadOnlyCollection<string> erros)
        {
            try
            {
                var resumo = new ResumoNotasNaoTransmitidasDto
                {
                    Empresa = ObterEmpresa(service),
                    ResumoMovimentacoes = erros.Select(x => new CodigoDescricaoDto { Descricao = x }).ToList(),
                };

                // The timestamp, down to the second, keeps repeated runs from reusing one file
                // name.
                var caminhoDestino = Path.Combine(Path.GetTempPath(), $"NFe não transmitidas {DateTime.Now:yyyyMMdd HHmmss}.pdf");

                RelatorioNotasNaoTransmitidas.Criar()
                    .ComListaImpresso(resumo)
                    .Build()
                    .Processar()
                    .ExportToPdf(caminhoDestino);

                Process.Start(caminhoDestino);
            }
            catch (Exception)
            {
                // Any failure while fetching the company, building, exporting or opening the
                // report shows the error lines joined by newlines instead.
                DialogoFactory.MostrarDialogoConfirma(string.Join(Environment.NewLine, erros));
            }
        }

        /// <summary>
        /// Fetches the logged-in company synchronously by DadosSistema.EmpresaLogada.Id, for the
        /// report header data.
        /// </summary>
        private static PessoaDto ObterEmpresa(IWService service)
        {
            return service.Canal<IPessoaModuleService, PessoaDto>(s => s.ObterPessoaPorId(DadosSistema.EmpresaLogada.Id));
        }
    }
}
