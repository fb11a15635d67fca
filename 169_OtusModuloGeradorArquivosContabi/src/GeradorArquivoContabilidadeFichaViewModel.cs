/*
 * Drives a screen that sends a period's accounting files by e-mail, checks for missing electronic
 * fiscal XMLs and prints a summary of the last send. The send command first asks for extra
 * recipients. It then calls the remote module service and, separately, zips local files under the
 * Fiscal folder of the application directory and mails them over SMTP with the configured
 * settings. The result lines from both steps are shown on the form and kept, along with the
 * recipients and reference date, in fields that the print command reads later. Commands are
 * enabled by the form tab's validity and by the EnviandoEmail flag, which a send sets at its start
 * and clears at its end.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosContabilidade;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces.EnvioEmail;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Interfaces.Modulos;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.DadosSistema;
using Otus.Infraestrutura.Models.Icones;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.GeradorArquivosContabilidade.Reports;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Prism.Regions;
using System.Windows.Input;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;


namespace Otus.Modulo.GeradorArquivosContabilidade.ViewModels
{
    public class GeradorArquivoContabilidadeFichaViewModel : FichaBase<GeradorArquivoContabilidadeDto, GeradorArquivoContabilidadeViewModel>
    {
        private readonly IWService _service;
        private readonly IImpressaoRelatorioService _impressaoRelatorioService;
        /// <summary>
        /// Recipients, reference date and result lines of the latest send; they are written by
        /// EnviarEmail and read only by ImprimirResumo, so they mean something only after a send
        /// has run.
        /// </summary>
        private IEnumerable<string> _resumoArquivosEnviados;
        private DateTime _dataEnvio;
        private string _emailsEnviados;
        public GeradorArquivoContabilidadeFichaViewModel(IWService service, IImpressaoRelatorioService impressaoRelatorioService) : base(string.Empty)
        {
            _service = service;
            _impressaoRelatorioService = impressaoRelatorioService;
            // The second delegate of each command decides whether it can run; the print command
            // follows PodeImprimirResumo, which stays false until a send finishes.
            EnviarEmailCommand = new  AsyncCommand(EnviarEmail, PodeEnviarEmail);
            VerificarXmlsCommand = new AsyncCommand(ValidarXmls, PodeVerificarXml);
            ImprimirResumoCommand = new AsyncCommand(ImprimirResumo, () => PodeImprimirResumo);
        }

        /// <summary>
        /// Becomes true in the finally block of a send, whether the send succeeded or not, and is
        /// reset to false when the next send starts.
        /// </summary>
        public bool PodeImprimirResumo
        {
            get { return GetProperty(() => PodeImprimirResumo); }
            set { SetProperty(() => PodeImprimirResumo, value); }
        }

        private async Task ImprimirResumo()
        {
            try
            {
                // Asks the service for totals grouped by origin and situation for the date of the
                // last send, then builds the report from them plus the stored file lines and
                // recipient list.
                var descricoes = await _service.Canal<IGeradorArquivoContabilidadeModuleService, Task<IEnumerable<CodigoDescricaoValorDto>>>(x => x.ResumoPorOrigemESituacao(_dataEnvio));
                var relatorio = await new ResumoArquivosEnviados(new ResumoArquivosEnviadosContabilidadeDto()
                {
                    DataHoraEnvio = _dataEnvio,
                    Arquivos = new List<CodigoDescricaoDto>(_resumoArquivosEnviados.Select(x => new CodigoDescricaoDto() { Descricao = x })),
                    EmailsEnviados = _emailsEnviados.ToStringEmptyWhenNull(),
                    ResumoMovimentacoes = descricoes
                }).ObterRelatorio();
                _impressaoRelatorioService.ImprimirRelatorio(relatorio as IViewModelItemImprimirRelatorio);
            }
            catch (Exception ex)
            {
                // Errors from the query, the report build or the printing are shown to the user
                // and not rethrown.
                ex.ShowLastException();
            }

        }

        /// <summary>
        /// Called at the start of every send: it sets EnviandoEmail so XML checking is disabled
        /// while sending, clears the stored results and turns printing off until the send ends.
        /// </summary>
        public void IniciarVariaveis()
        {
            EnviandoEmail = true;
            _emailsEnviados = string.Empty;
            _resumoArquivosEnviados = new List<string>();
            PodeImprimirResumo = false;
        }

        public bool EnviandoEmail
        {
            get { return GetProperty(() => EnviandoEmail); }
            set { SetProperty(() => EnviandoEmail, value); }
        }

        private async Task EnviarEmail()
        {
            try
            {
                IniciarVariaveis();
                // Asked before the loader appears, since it opens modal dialogs; an empty result
                // means no extra recipients.
                var email = VerificarDestinatarioEmail();

                LoaderProcessoService.MostrarLoader("Enviando e-mail...");

                var formulario = Formulario as GeradorArquivoContabilidadeFormulario;
                // The previous result lists are cleared so that only this send's lines are shown.
                formulario.GeradorArquivoContabilidadeViewModel.Informacoes?.Limpar();
                formulario.GeradorArquivoContabilidadeViewModel.MovimentacoesSemXml?.Limpar();

                var dto = formulario.ToDto();
                // Reply-to address and body come from the loaded parameters; with no parameters
                // the reply-to stays null and the body is just the line break.
                dto.EmailResposta = formulario.GeradorArquivoContabilidadeViewModel.Parametro?.EmailResposta.ToStringEmptyWhenNull();
                dto.Corpo = formulario.GeradorArquivoContabilidadeViewModel.Parametro?.CorpoEmail.ToStringEmptyWhenNull() + "<br>";
                // Extra addresses are appended after a ';', so a recipient list of one address
                // plus two typed ones separated by ';' yields three addresses in one ';'-separated
                // string.
                if (!string.IsNullOrEmpty(email))
                {
                    dto.Email += ";" + email;
                }
                // Recipients and reference date are stored before sending, so the summary can be
                // printed even if both sends fail.
                _emailsEnviados = dto.Email;
                _dataEnvio = dto.Data;
                var informacoes = new List<string>();
                // The server send and the local zip send run in separate try blocks, so a failure
                // in one is reported and the other still runs; the confirmation dialog appears
                // only after a successful server send.
                try
                {
                    informacoes.AddRange(await _service.Canal<IGeradorArquivoContabilidadeModuleService, Task<IEnumerable<string>>>(x => x.EnviarEmailAsync(dto)));
                    DialogoFactory.MostrarDialogoConfirma($"E-mail enviado para {dto.Email}!", false, System.Windows.HorizontalAlignment.Center);
                }
                catch (Exception ex)
                {
                    ex.ShowLastException();
                }

                try
                {
                    informacoes.AddRange(await EnviarEmailArquivosFiscais(dto));
                }
                catch (Exception ex)
                {
                    ex.ShowLastException();
                }

                // Lines from whichever step succeeded are appended to the form and kept as the
                // printable summary.
                if (informacoes.Any())
                {
                    formulario.GeradorArquivoContabilidadeViewModel.AdicionarInformacoes(informacoes);
                }
                _resumoArquivosEnviados = informacoes;
            }
            finally
            {
                // Runs even when an exception escapes the try, so the loader is hidden and the
                // screen leaves the sending state.
                LoaderProcessoService.EsconderLoader();
                PodeImprimirResumo = true;
                EnviandoEmail = false;
            }
        }

        private async Task ValidarXmls()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Verificando XMLs...");

                var formulario = Formulario as GeradorArquivoContabilidadeFormulario;
                // Both result lists are cleared before the check, so the grid shows only movements
                // found in this run.
                formulario.GeradorArquivoContabilidadeViewModel.Informacoes.Limpar();
                formulario.GeradorArquivoContabilidadeViewModel.MovimentacoesSemXml.Limpar();

                var dto = formulario.ToDto();     
                // Only the form's reference date is sent; the service returns that period's
                // movements lacking an XML, and an empty answer is reported in a dialog instead.
                var result = await _service.Canal<IGeradorArquivoContabilidadeModuleService, Task<IEnumerable<MovimentacaoSemXmlDto>>>(service => service.ValidarXmlDocumentoFiscaisEletronicos(dto.Data));

                if (result.Any())
                {
                    formulario.GeradorArquivoContabilidadeViewModel.AdicionarInformacoesMovimentacoesSemXml(result);                    
                }
                else
                {
                    DialogoFactory.MostrarDialogoConfirma("Não foi detectado nenhum xml faltando no período informado.", false, System.Windows.HorizontalAlignment.Center);
                }               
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

        private bool PodeVerificarXml()
        {            
            // Looks up the form's tab of type GeradorArquivoContabilidadeAbaViewModel; if the
            // form, the tab or its view model is missing, the chain yields null and the check is
            // false. It is also blocked while a send is in progress.
            var aba = (Formulario as GeradorArquivoContabilidadeFormulario)?.Abas.FirstOrDefault(x => x is GeradorArquivoContabilidadeAbaViewModel)?.ViewModel;
            return aba?.Valido == true && !EnviandoEmail;
        }

        private string VerificarDestinatarioEmail()
        {
            var email = string.Empty;
            // Two-step prompt: a yes/no question, then a text input that writes into email by
            // reference; No, Cancel or a null input all return an empty string.
            var dialogo = DialogoFactory.MostrarDialogoSimNao("Deseja enviar cópia do e-mail para outro endereço eletrônico, além do cadastrado no contabilista?", false, 0, System.Windows.HorizontalAlignment.Center);
            if (dialogo != System.Windows.MessageBoxResult.Yes)
            {
                return string.Empty;
            }

            var resultado = DialogoFactory.MostrarDialogoEntradaString(ref email, "Informe os e-mails dos destinatários separados por ';'", "Envio de arquivos fiscais para a contabilidade", new EnviarEmail());
            if (resultado == System.Windows.MessageBoxResult.Cancel || email == null)
            {
                return string.Empty;
            }

            return email.ToStringEmptyWhenNull();
        }

        private bool PodeEnviarEmail()
        {
            // Same tab validity rule as PodeVerificarXml, but without the EnviandoEmail check.
            return (Formulario as GeradorArquivoContabilidadeFormulario)?.Abas.FirstOrDefault(x => x is GeradorArquivoContabilidadeAbaViewModel)?.ViewModel?.Valido == true;
        }
        /// <summary>
        /// Zips the period's fiscal exports plus every report waiting in Fiscal\Relatorios, mails
        /// the zip, and moves the reports into the Enviados subfolder so they are not sent again;
        /// returns one count line per file kind.
        /// </summary>
        private async Task<IEnumerable<string>> EnviarEmailArquivosFiscais(GeradorArquivoContabilidadeDto dto)
        {
            // Both folders are created when absent, so Directory.GetFiles below never meets a
            // missing path.
            var nomePastaFiscal = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fiscal");
            if (!Directory.Exists(nomePastaFiscal))
            {
                Directory.CreateDirectory(nomePastaFiscal);
            }
            var nomePastaRelatorios = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fiscal", "Relatorios");
            if (!Directory.Exists(nomePastaRelatorios))
            {
                Directory.CreateDirectory(nomePastaRelatorios);
            }

            // A fiscal file is chosen when its path names one of the known export kinds and
            // contains the reference date as a two-digit month followed by a four-digit year.
            var arquivosFiscaisDoPeriodo = Directory.GetFiles(nomePastaFiscal).Where(x => (
                x.Contains("Sintegra") ||
                x.Contains("FortesFiscal") ||
                x.Contains("QuestorContabil") ||
                x.Contains("EfdContribuicao") ||
                x.Contains("SpedFiscal") ||
                x.Contains("EFPH") ||
                x.Contains("DominioSistemas") ||
                x.Contains("AlterdataContabil")) &&
                x.Contains(dto.Data.ToString("MMyyyy"))).ToListEmptyWhenNull();
            // Reports are not filtered by date; GetFiles lists only the folder's top level, so
            // files already moved to Enviados are left out.
            var relatoriosDoPeriodo = Directory.GetFiles(nomePastaRelatorios);
            // Union also drops duplicate paths.
            var arquivos = arquivosFiscaisDoPeriodo.Union(relatoriosDoPeriodo).ToListEmptyWhenNull();
            var nomeZip = Path.Combine(nomePastaFiscal, $"ArquivosFiscais_{dto.Data:MMyyyy}_{EmpresaLogada.CpfCnpj}.zip");
            // A zip left from an earlier run for the same period and company is deleted before
            // compressing again.
            if (File.Exists(nomeZip))
            {
                File.Delete(nomeZip);
            }
            HelperCompressao.CompactarArquivos(nomeZip, arquivos, 10000000);
            // Kind counts match substrings of the paths in the merged list, while the report line
            // uses the report folder's total.
            var informacoes = new List<string>()
            {
                $"EFD Contribuição: {arquivos.Count(x => x.Contains("EfdContribuicao"))}",
                $"Sintegra: {arquivos.Count(x => x.Contains("Sintegra"))}",
                $"Sped Fiscal: {arquivos.Count(x => x.Contains("SpedFiscal"))}",
                $"Fortes Fiscal: {arquivos.Count(x => x.Contains("FortesFiscal"))}",
                $"Questor Contábil: {arquivos.Count(x => x.Contains("QuestorContabil"))}",
                $"EFPH: {arquivos.Count(x => x.Contains("EFPH"))}",
                $"Domínio Sistemas: {arquivos.Count(x => x.Contains("DominioSistemas"))}",
                $"Alteradata Contábil: {arquivos.Count(x => x.Contains("AlterdataContabil"))}",
                $"Relatórios: {relatoriosDoPeriodo.Length}"
            };

            // With no files at all, an exception is thrown after the compression step; EnviarEmail
            // catches it and shows the message, so nothing is mailed.
            if (!arquivos.Any())
            {
                throw new Exception("Nenhum arquivo fiscal localizado no período solicitado.");
            }

            // Reports are moved only after the mail has been sent, so a failed send leaves them in
            // place for the next try.
            await EnviarEmail(dto, informacoes, nomeZip);
            var nomePastaEnviados = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fiscal", "Relatorios", "Enviados");
            if (!Directory.Exists(nomePastaEnviados))
            {
                Directory.CreateDirectory(nomePastaEnviados);
            }
            foreach (var relatorio in relatoriosDoPeriodo)
            {
                var info = new FileInfo(relatorio);
                File.Move(relatorio, Path.Combine(nomePastaEnviados, info.Name));
            }
            return informacoes;
        }

        private async Task EnviarEmail(GeradorArquivoContabilidadeDto dto, IEnumerable<string> informacoes, string arquivoCompactado)
        {
            var config = ConfiguracaoDto.Auxiliar;
            // An empty SMTP server setting stops the send with a message pointing to the auxiliary
            // configuration screen.
            if (string.IsNullOrWhiteSpace(config.ServidorSmtp.Valor))
            {
                throw new Exception("Verifique as configurações de e-mail!\nAcesse Auxiliares/Configurações/Auxiliar");
            }
            var assunto = $"Arquivos fiscais referente {dto.Data:MM/yyyy} - {EmpresaLogada.Nome}";
            // Body lines are the company name, the formatted CNPJ, a blank line, the body text and
            // the count lines, joined with HTML line breaks.
            var dados = new List<string>()
            {
                $"Razão Social: {EmpresaLogada.Nome}",
                $"CNPJ: {EmpresaLogada.CpfCnpjFormatado}",
                " "
            };
            dados.Add(dto.Corpo);
            dados.AddRange(informacoes);

            // A blind copy goes to the sending account only when the copy-to-sender option is on.
            var envio = new EnvioEmailServiceFactory()
                .SetarServidorSmtp(config.ServidorSmtp.Valor)
                .SetarAssunto(assunto)
                .SetarEmailCopiaOculta(config.EnviarCopiaRemetente.Valor ? config.UsuarioEmail.Valor : string.Empty, EmpresaLogada.Nome)
                .SetarEmailRemetente(config.UsuarioEmail.Valor, EmpresaLogada.Nome)
                .AdicionarDestinatarios(dto.Email, "")
                .SetarEmailRemetenteParaResposta(dto.EmailResposta.ToStringEmptyWhenNull(), null)
                .SetarMensagem(string.Join("<br />", dados))
                .SetarPorta(config.PortaEmail.Valor)
                .SetarSenha(config.SenhaEmail.Valor)
                .SetarUsaSsl(config.UsaSsl.Valor)
                .SetarIgnorarCertificadoInvalido(config.IgnorarCertificadoInvalido.Valor);
            envio.AdicionarAnexo(arquivoCompactado);
            // The builder is registered as current before Create, which builds the service that
            // does the sending; the using block disposes that service afterwards.
            EmailServiceFactory.SetCurrent(envio);
            using (var serviceEmail = EmailServiceFactory.Create())
            {
                await serviceEmail.Enviar();
            }
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // A fresh view model supplies the title; the form is built only when none exists, so
            // navigating here again keeps what was already filled in.
            var viewModel = new GeradorArquivoContabilidadeViewModel(_impressaoRelatorioService);

            Titulo = viewModel.ToTituloFicha();
            if (Formulario == null)
            {
                Formulario = viewModel.CriarFormulario();
            }
        }
        public ICommand EnviarEmailCommand { get; set; }
        public ICommand ExportarArquivoCommand { get; set; }
        public ICommand VerificarXmlsCommand { get; set; }
        public ICommand ImprimirResumoCommand { get; set; }

        public override void Dispose()
        {
            // Command references are dropped before the base disposal runs.
            EnviarEmailCommand = null;
            ExportarArquivoCommand = null;
            ImprimirResumoCommand = null;
            VerificarXmlsCommand = null;
            base.Dispose();
        }
    }
}
