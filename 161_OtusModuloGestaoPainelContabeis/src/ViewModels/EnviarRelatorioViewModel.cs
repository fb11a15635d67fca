/*
 * Lets the user pick a report file and upload it as a Base64 payload to the accounting portal API,
 * recording each completed post in the history. Selection works like the fiscal tab but accepts
 * text, spreadsheet, PDF, PNG and CSV files. The send command awaits EnviarZenrizoContabil through
 * a continuation. That method checks credentials, builds the report with a fresh GUID reference
 * and posts it while a loader is shown, then saves a history entry and confirms to the user.
 * Afterward the history is reloaded on the main thread unless the outer task faulted.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoPainelContabil;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoContabil;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoContabil.Classes;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Input;
using HorizontalAlignment = System.Windows.HorizontalAlignment;

namespace Otus.Modulo.GestaoPainelContabeis.ViewModels
{
    public class EnviarRelatorioViewModel : Otus.Infraestrutura.ViewModels.ViewModelDtoBase<string>
    {
        /// <summary>
        /// Callback that persists a history entry; the form passes its own save delegate.
        /// </summary>
        private readonly Action<ArquivoZenrizoContabilDto> _salvarHistoricoRelatorio;
        /// <summary>
        /// Callback that reloads the history after each send whose task does not fault.
        /// </summary>
        private readonly Action _obterHistoricoRelatorios;

        public EnviarRelatorioViewModel(Action<ArquivoZenrizoContabilDto> salvarHistoricoRelatorio, Action obterHistoricoRelatorios) : base(null)
        {
            _salvarHistoricoRelatorio = salvarHistoricoRelatorio;
            _obterHistoricoRelatorios = obterHistoricoRelatorios;

            SelecionarArquivoCommand = new DelegateCommand(SelecionarArquivo);
            EnviarArquivoCommand = new AsyncCommand(EnviarArquivo, PodeEnviarArquivo);
        }

        public string NomeArquivo
        {
            get { return GetProperty(() => NomeArquivo); }
            set { SetProperty(() => NomeArquivo, value); }
        }

        public DateTime DataArquivo { get; set; }

        public IEnumerable<ArquivoZenrizoContabilDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        public void SetarResultado(IEnumerable<ArquivoZenrizoContabilDto> objetos)
        {
            // Keeps only the two report types, the complement of the fiscal tab's filter.
            Itens = objetos.Where(x => x.Tipo == TipoArquivoPainelContabil.Relatorio || x.Tipo == TipoArquivoPainelContabil.RelatorioMensurado);
        }

        public override void ProjectedAsViewModel()
        {
        }

        public override bool Valido
        {
            get { return true; }
        }

        public ICommand SelecionarArquivoCommand { get; set; }

        public ICommand EnviarArquivoCommand { get; set; }

        private void SelecionarArquivo()
        {
            var dialog = new OpenFileDialog
            {
                FileName = "",
                Title = "Selecione um arquivo para enviar",
                Filter = "Arquivos (*.txt;*.xls;*.xlsx;*.pdf;*.png,*.csv)|*.txt;*.xls;*.xlsx;*.pdf;*.png;*.csv",
                InitialDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fiscal"),
                Multiselect = true
            };

            var resultado = dialog.ShowDialog();

            if (resultado != DialogResult.OK)
            {
                // Cancelling clears the previous choice and disables the send command.
                NomeArquivo = String.Empty;
                return;
            }

            NomeArquivo = dialog.FileName;

            var file = new FileInfo(NomeArquivo);

            DataArquivo = file.LastWriteTime;
        }

        private async Task EnviarArquivo()
        {
            // Failures from EnviarZenrizoContabil, including missing credentials, surface here as
            // a faulted task.
            await EnviarZenrizoContabil().ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception, "", false, false);
                    return;
                }

                ThreadPrincipal.Executar(_obterHistoricoRelatorios);
            });
        }

        private async Task EnviarZenrizoContabil()
        {
            // Throws instead of prompting, and the message becomes the text of the error dialog
            // shown by the caller.
            if (HelperString.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Geral.TokenZenrizoContabil.Valor)
                || HelperString.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Geral.EmpresaRelacionadaZenrizoContabil.Valor))
            {
                throw new Exception("Credenciais não informadas!\nPara configurar acesse Auxiliares > Configurações > Geral > Portal do contador");
            }

            var token = DadosSistema.ConfiguracaoDto.Geral.TokenZenrizoContabil.Valor;
            var empresaRelacionada = DadosSistema.ConfiguracaoDto.Geral.EmpresaRelacionadaZenrizoContabil.Valor;
            // A new GUID is made for each send, so every upload carries a distinct reference even
            // when the same file is sent again.
            var referencia = Guid.NewGuid();
            // The whole file is loaded and encoded before the loader appears, so a read failure
            // faults this task before any request is made.
            var file = Convert.ToBase64String(File.ReadAllBytes(NomeArquivo));

            try
            {
                LoaderProcessoService.MostrarLoader("Enviando relatório...");

                var client = new ApiZenrizoContabilService(token, DadosSistema.ObterProxy());

                // The description is the file name with its extension; for example,
                // 'C:\Fiscal\balanco.pdf' becomes 'balanco.pdf'.
                var retorno = RelatorioZenrizoContabil.Criar()
                                                      .ComReferencia(referencia.ToString())
                                                      .ComEmpresaRelacionada(empresaRelacionada)
                                                      .ComDataEmitido(DataArquivo)
                                                      .ComDescricao(Path.GetFileNameWithoutExtension(NomeArquivo) + Path.GetExtension(NomeArquivo))
                                                      .ComFile(file);

                // A failed post is handled inside this continuation and does not fault the
                // returned task, so the caller still runs its history refresh.
                await client.Post<RetornoRelatorioZenrizoContabil>(retorno.EndPoint, retorno).ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception, "", false, false);
                        NomeArquivo = String.Empty;
                        return;
                    }

                    // Status '205' carries a monthly limit message, which is shown to the user;
                    // the entry is still recorded and success is still reported.
                    if (task.Result.status.Equals("205"))
                    {
                        DialogoFactory.MostrarDialogoConfirma(task.Result.limite_mensal, false, HorizontalAlignment.Center);
                    }

                    // The entry is stamped with the current time rather than the file date, and is
                    // always typed Relatorio.
                    _salvarHistoricoRelatorio(new ArquivoZenrizoContabilDto()
                    {
                        Data = DateTime.Now,
                        Tipo = TipoArquivoPainelContabil.Relatorio,
                        NomeArquivo = Path.GetFileNameWithoutExtension(NomeArquivo) + Path.GetExtension(NomeArquivo),
                        NomeUsuario = Otus.Infraestrutura.Models.DadosSistema.NomeUsuario
                    });

                    DialogoFactory.MostrarDialogoConfirma("Relatório enviado com sucesso!", false, HorizontalAlignment.Center);
                    NomeArquivo = String.Empty;
                });
            }
            finally
            {
                // This runs only after the awaited continuation completes, so the loader stays up
                // until the result handling finishes.
                LoaderProcessoService.EsconderLoader();
            }
        }

        private bool PodeEnviarArquivo()
        {
            return !HelperString.IsNullOrEmpty(NomeArquivo);
        }
    }
}
