#region Usings

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.Mensagens;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ApiScanntech;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;

#endregion

namespace Otus.Infraestrutura.Services
{
    /// <summary>
    /// Geração automática de arquivos fiscais de lançamentos (mensais) — executada uma vez por mês,
    /// a partir do dia configurado — com envio opcional ao portal do contador e notificação ao
    /// lojista quando houver arquivos gerados.
    /// O catálogo dos arquivos geráveis é obtido de IArquivoFiscalCatalogoService.
    /// </summary>
    public class GeracaoAutomaticaArquivosFiscaisService : IGeracaoAutomaticaArquivosFiscaisService
    {
        private readonly IWService _service;
        private readonly IArquivoFiscalCatalogoService _catalogo;

        public GeracaoAutomaticaArquivosFiscaisService(IWService service, IArquivoFiscalCatalogoService catalogo)
        {
            _service = service;
            _catalogo = catalogo;
        }

        /// <summary>
        /// Avalia se a geração automática de arquivos fiscais deve ocorrer (ainda não ocorreu este
        /// mês para a empresa e o dia configurado foi atingido) e, em caso positivo, gera os
        /// arquivos selecionados em um diretório organizado por mês/ano, (opcionalmente) envia-os
        /// ao portal do contador e notifica o lojista quando houver arquivos gerados.
        /// </summary>
        public void Executar()
        {
            try
            {
                AutomacaoDto automacao = DadosSistema.ConfiguracaoDto?.Automacao;
                if (automacao == null)
                    return;

                DateTime hoje = DateTime.Now;
                // A missing day setting becomes 0, so generation may start on any day of the
                // month.
                if (hoje.Day < (automacao.DiaGeracaoArquivosFiscais?.Valor ?? 0))
                    return;

                string empresaReferencia = DadosSistema.EmpresaLogada.CpfCnpj;

                bool jaGerouNoMes = _service.Canal<IAutomacaoModuleService, bool>(s => s.JaGerouArquivosFiscaisNoMes(empresaReferencia, hoje.Year, hoje.Month));
                if (jaGerouNoMes)
                    return;

                // Selected keys are compared as strings with item.Chave. The HashSet drops
                // duplicates, and an empty selection exits before the log is initialised.
                List<string> identificadores = automacao.ArquivosFiscaisGeracaoAutomatica?.Valor?.OfType<object>().Select(x => x.ToString()).ToList() ?? new List<string>();
                var geradoresSelecionados = new HashSet<string>(identificadores);
                if (!geradoresSelecionados.Any())
                    return;

                AutomacaoLog.Init();

                bool enviarParaPortalContador = automacao.EnviarArquivosFiscaisParaPortalContador?.Valor ?? false;

                // Arquivos de lançamentos são mensais: referencia o mês ANTERIOR completo (ex.: em 15/06 gera maio completo)
                DateTime inicioMesAnterior = new DateTime(hoje.Year, hoje.Month, 1).AddMonths(-1);
                // Midnight of the 1st minus one day is the last day of the previous month, which
                // ToFinalDia extends. For example, on 15/06 the range is 01/05 to 31/05.
                DateTime fimMesAnterior = new DateTime(hoje.Year, hoje.Month, 1).AddDays(-1).ToFinalDia();

                // Diretório organizado por mês/ano (ex.: Fiscal/12345678000190/GeracaoAutomatica/2026-06)
                string pastaMesAno = Path.Combine(ConstantesDeNomes.DiretorioSistema, "Fiscal", empresaReferencia, "GeracaoAutomatica", $"{hoje.Year}-{hoje.Month:00}");
                if (!Directory.Exists(pastaMesAno))
                    Directory.CreateDirectory(pastaMesAno);

                bool ocorreuFalha = false;
                var arquivosGerados = new List<string>();

                foreach (ArquivoFiscalCatalogoItem item in _catalogo.ObterItens())
                {
                    if (!geradoresSelecionados.Contains(item.Chave))
                        continue;

                    try
                    {
                        // Item.Gerar is asynchronous but is waited on with .Result. A fault
                        // surfaces as an AggregateException, which the catch below unwraps with
                        // GetLastException for the log.
                        ResultadoGeracaoArquivoFiscal resultado = item.Gerar(inicioMesAnterior, fimMesAnterior).Result;
                        // A null result or one with no lines counts as a failure even though
                        // nothing threw. That keeps the month from being registered, so every
                        // later run this month retries.
                        if (resultado?.Linhas == null || !resultado.Linhas.Any())
                        {
                            ocorreuFalha = true;
                            continue;
                        }

                        TxtFile.Criar().ComDiretorioArquivo(pastaMesAno).ComNomeArquivo(resultado.NomeArquivo).ComConteudo(resultado.Linhas).Build().Gerar();
                        arquivosGerados.Add(Path.Combine(pastaMesAno, resultado.NomeArquivo));

                        if (enviarParaPortalContador)
                        {
                            string caminho = Path.Combine(pastaMesAno, resultado.NomeArquivo);
                            // The file is read back from disk in ISO-8859-1, so the portal
                            // receives the text exactly as TxtFile wrote it. The content is not
                            // taken from resultado.Linhas.
                            string[] linhas = File.ReadAllLines(caminho, System.Text.Encoding.GetEncoding("iso-8859-1"));
                            EnviarArquivosZenrizoContabilService.EnviarArquivosAutomaticamenteAsync(DateTime.Now, resultado.NomeArquivo, linhas, inicioMesAnterior, fimMesAnterior).Wait();
                        }
                    }
                    catch (Exception exceptionItem)
                    {
                        AutomacaoLog.CriarLog($"Erro ao gerar arquivo fiscal {item.Chave} {HelperException.GetLastException(exceptionItem).Message}");
                        ocorreuFalha = true;
                    }
                }

                // The month is registered only when every selected item produced a file. Any
                // failure, including empty output, leaves it unregistered, so the whole set is
                // regenerated and resent on the next execution.
                if (!ocorreuFalha)
                {
                    _service.Canal<IAutomacaoModuleService>(s => s.RegistrarGeracaoArquivosFiscais(empresaReferencia, hoje.Year, hoje.Month));
                }

                // The user is notified about whatever was generated, even if other items failed.
                // On a retry they may be notified again for files already reported.
                if (arquivosGerados.Any())
                {
                    Notificar(arquivosGerados, pastaMesAno, hoje.Year, hoje.Month);
                }
            }
            catch (Exception ex)
            {
                AutomacaoLog.CriarLog($"Erro ao executar rotina de geração de arquivos fiscais automaticamente {HelperException.GetLastException(ex).Message}");
            }
        }

        /// <summary>
        /// Envia ao usuário, pelo serviço de automação, a confirmação de que a geração automática
        /// de arquivos fiscais ocorreu.
        /// </summary>
        private void Notificar(IEnumerable<string> caminhos, string pasta, int ano, int mes)
        {
            int quantidade = caminhos.Count();
            string arquivos = string.Join(Environment.NewLine, caminhos.Select(Path.GetFileName));

            var mensagem = new NotificacaoMensagemDto
            {
                Identificador = $"arquivos_fiscais_{ano}_{mes}",
                Titulo = "Geração automática de arquivos fiscais",
                MensagemNotificacaoToast = $"{quantidade} arquivo(s) fiscal(is) gerado(s) com sucesso",
                Mensagem = pasta,
                DataHora = DateTime.Now,
                IdEmpresa = DadosSistema.EmpresaLogada.Id,
                TipoMensagemNotificacao = TipoMensagemNotificacao.Automacao,
                Detalhes = arquivos
            };

            _service.Canal<IAutomacaoModuleService>(s => s.EnviarNotificacao(mensagem));
        }
    }
}
