/*
 * Sends generated file lines to the Zenrizo Contabil API in two variants: an interactive one that
 * shows dialogs and a loader, and a silent automatic one. Both skip empty content and read the
 * token and related company from the global configuration. Both classify the file by its name into
 * a model, a type and a fiscal flag, fill in a missing period from the name, and join and
 * Base64-encode the lines. They then post either a movement object for fiscal files or an
 * accounting-file object for the rest, and after the post record a history entry through
 * IGestaoPainelContabilModuleService. Only the automatic variant returns early when the token or
 * company is empty. Only the interactive variant catches a faulted post itself.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoPainelContabil;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoContabil;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoContabil.Classes;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoContabil.Interfaces;
using Otus.Infraestrutura.Models;
using System.IO;

namespace Otus.Infraestrutura.Services
{
    public class EnviarArquivosZenrizoContabilService
    {
        /// <summary>
        /// The interactive variant tells the user about empty content, success or a failed post.
        /// The default period arguments mean "unknown" and are filled from the file name by
        /// ResolverPeriodoArquivo.
        /// </summary>
        public static async Task EnviarArquivosAsync(DateTime dataArquivo, string nomeArquivo, IEnumerable<string> conteudoArquivo, DateTime periodoInicio = default(DateTime), DateTime periodoFim = default(DateTime))
        {
            if (HelperObject.IsNull(conteudoArquivo) || !conteudoArquivo.Any())
            {
                DialogoFactory.MostrarDialogoConfirma("Arquivo sem conteúdo não será enviado!", false, HorizontalAlignment.Center);

                return;
            }

            var token = DadosSistema.ConfiguracaoDto.Geral.TokenZenrizoContabil.Valor;
            var empresaRelacionada = DadosSistema.ConfiguracaoDto.Geral.EmpresaRelacionadaZenrizoContabil.Valor;
            // A fresh GUID is used as the reference on every send, so resending the same file
            // yields a distinct reference.
            var referencia = Guid.NewGuid();

            string modelo;
            TipoArquivoPainelContabil tipo;
            bool isFiscal;

            ObterDadosArquivo(nomeArquivo, out modelo, out tipo, out isFiscal);
            ResolverPeriodoArquivo(nomeArquivo, ref periodoInicio, ref periodoFim);

            // Lines are joined with CRLF, and one trailing CR is appended. For example, the lines
            // ["A","B"] become "A\r\nB\r" before encoding.
            var arquivoCodificado = CodificarStringParaBase64(String.Join("\r\n", conteudoArquivo.ToArray()) + "\r");

            try
            {
                // The loader is shown before the API object is built, and the finally block hides
                // it even if building, posting or saving the history throws.
                LoaderProcessoService.MostrarLoader("Enviando arquivo...");

                var apiService = new ApiZenrizoContabilService(token, DadosSistema.ObterProxy());

                IObjetoZenrizoContabil b;

                // Only fiscal files get the situation "Autorizada". Both branches set the same
                // reference, company, date, description, model and payload.
                if (isFiscal)
                {
                    b = MovimentacaoZenrizoContabil.Criar()
                        .ComReferencia(referencia.ToString())
                        .ComEmpresaRelacionada(empresaRelacionada)
                        .ComDataEmitido(dataArquivo)
                        .ComModelo(modelo)
                        .ComSituacao("Autorizada")
                        .ComDescricao(PeriodoHelper.MontarNomeComPeriodo(tipo.RetornarDescricao(), periodoInicio, periodoFim))
                        .ComFile(arquivoCodificado);
                }
                else
                {
                    b = ArquivoContabilZenrizoContabil.Criar()
                        .ComReferencia(referencia.ToString())
                        .ComEmpresaRelacionada(empresaRelacionada)
                        .ComDataEmitido(dataArquivo)
                        .ComDescricao(PeriodoHelper.MontarNomeComPeriodo(tipo.RetornarDescricao(), periodoInicio, periodoFim))
                        .ComModelo(modelo)
                        .ComFile(arquivoCodificado);
                }

                // The continuation is what gets awaited, so the method finishes only after it
                // runs. A faulted post shows the exception and returns before the history is saved
                // or the success dialog appears.
                await apiService.PostAsync(b.EndPoint, b, "application/json")
                    .ContinueWith(task =>
                    {
                        if (task.IsFaulted)
                        {
                            HelperException.ShowLastException(task.Exception);

                            return;
                        }

                        DadosSistema.GetService().Canal<IGestaoPainelContabilModuleService>(service => service.SalvarHistoricoArquivo(new ArquivoZenrizoContabilDto
                        {
                            Data = DateTime.Now,
                            Tipo = tipo,
                            NomeArquivo = Path.GetFileNameWithoutExtension(nomeArquivo) + Path.GetExtension(nomeArquivo),
                            NomeUsuario = DadosSistema.NomeUsuario
                        }));

                        DialogoFactory.MostrarDialogoConfirma(isFiscal ? "Arquivo fiscal enviado com sucesso!" : "Arquivo contábil enviado com sucesso!", false, HorizontalAlignment.Center);
                    });
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// default(DateTime) equals DateTime.MinValue. The name is parsed only when both dates are
        /// still default. If the caller set either one, both are kept exactly as given.
        /// </summary>
        private static void ResolverPeriodoArquivo(string nomeArquivo, ref DateTime periodoInicio, ref DateTime periodoFim)
        {
            if (periodoInicio != DateTime.MinValue || periodoFim != DateTime.MinValue)
            {
                return;
            }

            PeriodoHelper.TentarExtrairPeriodoDoNomeArquivo(nomeArquivo, out periodoInicio, out periodoFim);
        }

        /// <summary>
        /// The checks run in order, and the first substring match wins, compared case-sensitively.
        /// For example, a name containing both "Sintegra" and "Fortes" is classified as Sintegra.
        /// Only the SPED Fiscal, Sintegra and EFD Contribuições branches set isFiscal. A name that
        /// matches nothing leaves modelo null, the default type and isFiscal false.
        /// </summary>
        private static void ObterDadosArquivo(string nomeArquivo, out string modelo, out TipoArquivoPainelContabil tipo, out bool isFiscal)
        {
            modelo = null;
            tipo = default(TipoArquivoPainelContabil);
            isFiscal = false;

            if (nomeArquivo.Contains("SpedFiscal"))
            {
                modelo = "Sped";
                tipo = TipoArquivoPainelContabil.SpedFiscal;
                isFiscal = true;
            }
            else if (nomeArquivo.Contains("Sintegra"))
            {
                modelo = "Sintegra";
                tipo = TipoArquivoPainelContabil.Sintegra;
                isFiscal = true;
            }
            else if (nomeArquivo.Contains("EfdContribuicao"))
            {
                modelo = "EFD-Contribuicao";
                tipo = TipoArquivoPainelContabil.EfdContribuicao;
                isFiscal = true;
            }
            else if (nomeArquivo.Contains("Fortes"))
            {
                modelo = "FortesFiscal";
                tipo = TipoArquivoPainelContabil.Fortes;
            }
            else if (nomeArquivo.Contains("Alterdata"))
            {
                modelo = "AlterdataContabil";
                tipo = TipoArquivoPainelContabil.Alterdata;
            }
            else if (nomeArquivo.Contains("Questor"))
            {
                modelo = "QuestorContabil";
                tipo = TipoArquivoPainelContabil.Questor;
            }
            else if (nomeArquivo.Contains("Dominio"))
            {
                modelo = "DominioSistemas";
                tipo = TipoArquivoPainelContabil.Dominio;
            }
            else if (nomeArquivo.Contains("EFPH"))
            {
                modelo = "EFPH";
                tipo = TipoArquivoPainelContabil.Efph;
            }
            else if (nomeArquivo.Contains("MovimentosContas"))
            {
                modelo = "MovimentosContas";
                tipo = TipoArquivoPainelContabil.MovimentosContas;
            }
            else if (Path.GetExtension(nomeArquivo).Contains("csv"))
            {
                modelo = "RelatorioCsv";
                tipo = TipoArquivoPainelContabil.Csv;
            }
        }

        /// <summary>
        /// The automatic variant shows no dialog and no loader. It returns quietly on empty content
        /// or when the token or related company is empty. A failure from PostAsync is not caught
        /// here and reaches the caller, and in that case no history is saved.
        /// </summary>
        public static async Task EnviarArquivosAutomaticamenteAsync(DateTime dataArquivo, string nomeArquivo, IEnumerable<string> conteudoArquivo, DateTime periodoInicio = default(DateTime), DateTime periodoFim = default(DateTime))
        {
            if (HelperObject.IsNull(conteudoArquivo) || !conteudoArquivo.Any())
            {

                return;
            }

            var token = DadosSistema.ConfiguracaoDto.Geral.TokenZenrizoContabil.Valor;
            var empresaRelacionada = DadosSistema.ConfiguracaoDto.Geral.EmpresaRelacionadaZenrizoContabil.Valor;

            if (string.IsNullOrEmpty(token) || string.IsNullOrEmpty(empresaRelacionada))
            {
                return;
            }

            var referencia = Guid.NewGuid();

            string modelo;
            TipoArquivoPainelContabil tipo;
            bool isFiscal;

            ObterDadosArquivo(nomeArquivo, out modelo, out tipo, out isFiscal);
            ResolverPeriodoArquivo(nomeArquivo, ref periodoInicio, ref periodoFim);

            var arquivoCodificado = CodificarStringParaBase64(String.Join("\r\n", conteudoArquivo.ToArray()) + "\r");

            var apiService = new ApiZenrizoContabilService(token, DadosSistema.ObterProxy());

            IObjetoZenrizoContabil b;

            if (isFiscal)
            {
                b = MovimentacaoZenrizoContabil.Criar()
                    .ComReferencia(referencia.ToString())
                    .ComEmpresaRelacionada(empresaRelacionada)
                    .ComDataEmitido(dataArquivo)
                    .ComModelo(modelo)
                    .ComSituacao("Autorizada")
                    .ComDescricao(PeriodoHelper.MontarNomeComPeriodo(tipo.RetornarDescricao(), periodoInicio, periodoFim))
                    .ComFile(arquivoCodificado);
            }
            else
            {
                b = ArquivoContabilZenrizoContabil.Criar()
                    .ComReferencia(referencia.ToString())
                    .ComEmpresaRelacionada(empresaRelacionada)
                    .ComDataEmitido(dataArquivo)
                    .ComDescricao(PeriodoHelper.MontarNomeComPeriodo(tipo.RetornarDescricao(), periodoInicio, periodoFim))
                    .ComModelo(modelo)
                    .ComFile(arquivoCodificado);
            }

            // The history is written only after the post completes without throwing, so the
            // recorded entries reflect finished sends.
            await apiService.PostAsync(b.EndPoint, b, "application/json");

            DadosSistema.GetService().Canal<IGestaoPainelContabilModuleService>(service => service.SalvarHistoricoArquivo(new ArquivoZenrizoContabilDto
            {
                Data = DateTime.Now,
                Tipo = tipo,
                NomeArquivo = Path.GetFileNameWithoutExtension(nomeArquivo) + Path.GetExtension(nomeArquivo),
                NomeUsuario = DadosSistema.NomeUsuario
            }));
        }

        /// <summary>
        /// The text is encoded as ISO-8859-1 before Base64. Characters outside Latin-1 cannot be
        /// represented and are replaced by the encoding's fallback character rather than raising an
        /// error.
        /// </summary>
        private static string CodificarStringParaBase64(string valorString)
        {
            return Convert.ToBase64String(Encoding.GetEncoding("iso-8859-1").GetBytes(valorString));
        }
    }
}
