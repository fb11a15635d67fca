/*
 * Lets the user pick a fiscal export file, upload it to the accounting portal service and then
 * reload the file history. Picking a file stores its path and last write time, and the send
 * command is enabled only while a path is set. Sending first checks that portal credentials are
 * configured and that the file name holds an accepted keyword. It then reads the file as
 * ISO-8859-1 lines and hands them, with the stored date, to the upload service.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.GestaoPainelContabil;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Input;
using HorizontalAlignment = System.Windows.HorizontalAlignment;

namespace Otus.Modulo.GestaoPainelContabeis.ViewModels
{
    public class EnviarArquivoFiscalViewModel : Otus.Infraestrutura.ViewModels.ViewModelDtoBase<string>
    {
        /// <summary>
        /// Supplied by the owning form and invoked after a successful upload to refresh the history
        /// list.
        /// </summary>
        private readonly Action _obterHistoricoArquivos;

        public EnviarArquivoFiscalViewModel(Action obterHistoricoArquivos) : base(null)
        {
            _obterHistoricoArquivos = obterHistoricoArquivos;

            SelecionarArquivoCommand = new DelegateCommand(SelecionarArquivo);
            EnviarArquivoCommand = new AsyncCommand(EnviarArquivo, PodeEnviarArquivo);
        }

        public string NomeArquivo
        {
            get { return GetProperty(() => NomeArquivo); }
            set { SetProperty(() => NomeArquivo, value); }
        }

        /// <summary>
        /// Plain auto-property without change notification; it holds the selected file's last write
        /// time and is sent as the file's date.
        /// </summary>
        public DateTime DataArquivo { get; set; }

        public IEnumerable<ArquivoZenrizoContabilDto> Itens
        {
            get { return GetProperty(() => Itens); }
            set { SetProperty(() => Itens, value); }
        }

        public void SetarResultado(IEnumerable<ArquivoZenrizoContabilDto> objetos)
        {
            // Keeps every entry except the two report types, which the report tab shows instead; a
            // list with one Relatorio and one entry of any other type keeps only the other one.
            Itens = objetos.Where(x => x.Tipo != TipoArquivoPainelContabil.Relatorio && x.Tipo != TipoArquivoPainelContabil.RelatorioMensurado);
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
                Filter = "Arquivos fiscais (*.txt;*.fs;*.csv)|*.txt;*.fs;*.csv",
                InitialDirectory = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fiscal"),
                Multiselect = true
            };

            var resultado = dialog.ShowDialog();

            if (resultado != DialogResult.OK)
            {
                // Cancelling clears any earlier choice, which also disables the send command
                // through PodeEnviarArquivo.
                NomeArquivo = String.Empty;
                return;
            }

            NomeArquivo = dialog.FileName;

            var file = new FileInfo(NomeArquivo);

            DataArquivo = file.LastWriteTime;
        }

        private async Task EnviarArquivo()
        {
            // Both the token and the related company must be set; otherwise a dialog points to the
            // configuration screen and nothing is sent.
            if (HelperString.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Geral.TokenZenrizoContabil.Valor)
                || HelperString.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Geral.EmpresaRelacionadaZenrizoContabil.Valor))
            {
                DialogoFactory.MostrarDialogoConfirma("Credenciais não informadas!\nPara configurar acesse Auxiliares > Configurações > Geral > Portal do contador", false, HorizontalAlignment.Center);
                return;
            }

            // Matching is ordinal and case-sensitive, so 'SpedFiscal_01.txt' passes, while
            // 'spedfiscal_01.txt' is rejected and the selection is cleared.
            if (!NomeArquivo.Contains("Sintegra") && !NomeArquivo.Contains("SpedFiscal") &&
                !NomeArquivo.Contains("EfdContribuicao") && !NomeArquivo.Contains("Fortes") &&
                !NomeArquivo.Contains("Alterdata") && !NomeArquivo.Contains("Dominio") &&
                !NomeArquivo.Contains("EFPH") && !NomeArquivo.Contains("MovimentosContas") &&
                !NomeArquivo.Contains("Questor"))
            {
                DialogoFactory.MostrarDialogoConfirma("Para que possamos identificar o arquivo, o nome do mesmo deve conter uma das seguintes palavras: \n" +
                    "'Sintegra', 'SpedFiscal', 'EfdContribuicao',, 'Fortes', 'Alterdata', 'Dominio', 'EFPH', 'MovimentosContas' ou 'Questor'", false, HorizontalAlignment.Center);
                NomeArquivo = String.Empty;
                return;
            }

            // The read happens outside the continuation, so an I/O failure here escapes the
            // command instead of reaching the fault dialog below.
            var auto = File.ReadAllLines(NomeArquivo, Encoding.GetEncoding("iso-8859-1"));

            // Awaiting the continuation rather than the upload keeps upload faults inside the
            // handler, so they show a dialog instead of propagating.
            await EnviarArquivosZenrizoContabilService.EnviarArquivosAsync(DataArquivo, NomeArquivo, auto).ContinueWith(task =>
            {
                NomeArquivo = String.Empty;
                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception, "", false, false);
                    return;
                }

                // The history refresh is marshalled to the main thread because the continuation
                // may run on a pool thread.
                ThreadPrincipal.Executar(_obterHistoricoArquivos);
            });
        }

        private bool PodeEnviarArquivo()
        {
            return !HelperString.IsNullOrEmpty(NomeArquivo);
        }
    }
}
