/*
 * Builds a text file from lines a service returns for the current form, then offers to send it on.
 * Executar takes a TDto snapshot of the form and hands GerarArquivo to the process service, with
 * RetornoGerarArquivo as the completion handler. GerarArquivo blocks on the service for the lines
 * and writes them to DiretorioArquivo and NomeArquivo. The completion handler shows any error.
 * Otherwise its dialogs offer an upload to the accountant portal, opening the folder, or sending
 * by WhatsApp or e-mail, and each send runs on a background task. Subclasses supply the folder,
 * file name and sharing label, and may override the period.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Email;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces.EnvioEmail;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp.Classes;
using MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Icones;
using Otus.Infraestrutura.Services;

namespace Otus.Infraestrutura.ViewModels
{
    public abstract class FichaBaseGeradorArquivo<TDto, TViewModel, TService> : FichaBase<TDto, TViewModel>
        where TDto : class, new()
        where TViewModel : class, new()
        where TService : IGeradorArquivoModuleService<TDto>
    {
        private readonly IExecutarProcessoService _executarProcessoService;
        protected readonly IWService Service;
        /// <summary>
        /// Snapshot taken in Executar and read while the file is generated, so it must be set
        /// before the process runs.
        /// </summary>
        protected TDto Dto;

        private Exception excessao;

        protected FichaBaseGeradorArquivo(string titulo, IExecutarProcessoService executarProcessoService, IWService service)
            : base(titulo)
        {
            _executarProcessoService = executarProcessoService;
            Service = service;
            ExecutarCommand = new DelegateCommand(Executar, PodeExecutar);
        }

        protected override void OnParametroInformado(object sender, Prism.Regions.NavigationParameters navigationParameters)
        {
            // With no form yet, a TViewModel is built around a new empty TDto and added under the
            // view model's type name before the base handler runs; TViewModel needs a constructor
            // taking TDto or Activator throws, and a result that is not an IViewModelPrincipal is
            // added as null.
            if (HelperObject.IsNull(Formulario))
            {
                navigationParameters.Add(typeof(TViewModel).Name, Activator.CreateInstance(typeof(TViewModel), Activator.CreateInstance<TDto>()) as IViewModelPrincipal);
            }

            base.OnParametroInformado(sender, navigationParameters);
        }

        private bool PodeExecutar()
        {
            return Formulario != null && Formulario.Valido;
        }

        private void Executar()
        {
            // A form that is not an IFormularioEntity leaves Dto null, and that null is what the
            // service receives.
            Dto = (Formulario as IFormularioEntity)?.ToDto<TDto>();
            _executarProcessoService.AdicionarProcesso(GerarArquivo, RetornoGerarArquivo);
        }

        private void GerarArquivo()
        {
            TxtFile.Criar()
                .ComDiretorioArquivo(DiretorioArquivo)
                .ComNomeArquivo(NomeArquivo)
                .ComConteudo(RetornarLinhasParaGeracaoDoArquivo())
                .Build()
                .Gerar();
        }

        protected abstract string DiretorioArquivo { get; }
        protected abstract string NomeArquivo { get; }

        protected virtual DateTime PeriodoInicio
        {
            // The default MinValue for both bounds is what the portal upload receives unless a
            // subclass overrides the period.
            get { return DateTime.MinValue; }
        }

        protected virtual DateTime PeriodoFim
        {
            get { return DateTime.MinValue; }
        }

        /// <summary>
        /// Label used in the WhatsApp share data and in the e-mail subject.
        /// </summary>
        protected abstract string TipoArquivoCompartilhando { get; }

        private IEnumerable<string> RetornarLinhasParaGeracaoDoArquivo()
        {
            // .Result blocks the generating thread until the lines arrive; a faulted service task
            // surfaces here as an AggregateException.
            return Service.Canal<TService, Task<IEnumerable<string>>>(service => service.ObterLinhasParaGeracaoDoArquivoAsync(Dto)).Result;
        }

        private void RetornoGerarArquivo(object obj)
        {
            try
            {
                // The completion handler receives an Exception when generation failed; rethrowing
                // it sends it to the catch below, which shows the inner message when there is one,
                // such as the service fault wrapped in the AggregateException from .Result.
                excessao = obj as Exception;

                if (excessao != null)
                {
                    throw excessao;
                }

                // The portal upload is offered only when the configuration flag is on, and if the
                // user accepts, no other send option follows.
                if (DadosSistema.ConfiguracaoDto.Geral.PermitirEnvioDeArquivosFiscaisZenrizoContabil.Valor && DialogoFactory.MostrarDialogoSimNao("Enviar o arquivo para o portal do contador?", false) == MessageBoxResult.Yes)
                {
                    Task.Factory.StartNew(async () =>
                    {
                        await EnviarArquivoAsync();
                    });
                    return;
                }

                // Declining the accountant send ends the flow here, with at most an offer to open
                // the folder in Explorer.
                if (DialogoFactory.MostrarDialogoSimNao("Enviar o arquivo para o contador?", false) != MessageBoxResult.Yes)
                {
                    if (DialogoFactory.MostrarDialogoSimNao(
                        string.Format("Arquivo {0} gerado com sucesso. Abrir o diretório?",
                            Path.Combine(DiretorioArquivo, NomeArquivo)), false) == MessageBoxResult.Yes)
                    {
                        System.Diagnostics.Process.Start("explorer.exe", DiretorioArquivo);
                    }
                    return;
                }

                // Starts loading the accountants and does not wait for them; Contabilistas is set
                // when that task completes.
                CarregarContabilista();

                var result = DialogoFactory.MostrarDialogoEnviarEmailCompartilharWhatsApp("Escolha o tipo de envio.");

                // Yes sends by WhatsApp, No by e-mail; any other answer sends nothing.
                switch (result)
                {
                    case MessageBoxResult.Yes:
                        Task.Factory.StartNew(async () =>
                        {
                            await EnviarArquivoWhatsAppAsync().ContinueWith(task =>
                            {
                                if (task.IsFaulted)
                                {
                                    // The started task is not awaited by anyone, so faults are
                                    // shown from this continuation or they would go unseen.
                                    HelperException.ShowLastException(task.Exception);
                                }
                            });
                        });
                        break;

                    case MessageBoxResult.No:
                        Task.Factory.StartNew(async () =>
                        {
                            await EnviarArquivoEmailAsync().ContinueWith(task =>
                            {
                                if (task.IsFaulted)
                                {
                                    HelperException.ShowLastException(task.Exception);
                                    return;
                                }

                                DialogoFactory.MostrarDialogoConfirma("E-mail enviado com sucesso!");
                            });
                        });
                        break;
                }
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.InnerException?.Message ?? ex.Message);
            }
        }

        private void CarregarContabilista()
        {
            DadosSistema.GetService().Canal<IPessoaModuleService, Task<IEnumerable<MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto>>>(
                x => x.ObterPessoasAtivasPorTipoCadastro(TipoPessoaCadastro.Contador)
                    .ContinueWith(task =>
                    {
                        if (task.IsFaulted)
                        {
                            // A failed load leaves Contabilistas as it was.
                            return;
                        }

                        Contabilistas = new List<MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto>(task.Result);
                    }) as Task<IEnumerable<MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto>>);
        }

        public IEnumerable<MelriRa.Application.Main.Dto.Cadastros.Pessoas.PessoaDto> Contabilistas
        {
            get { return GetProperty(() => Contabilistas); }
            set { SetProperty(() => Contabilistas, value); }
        }

        private async Task EnviarArquivoAsync()
        {
            // Both the portal token and the related company must be set; otherwise the user is
            // told where to configure them.
            if (HelperString.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Geral.TokenZenrizoContabil.Valor) || HelperString.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Geral.EmpresaRelacionadaZenrizoContabil.Valor))
            {
                DialogoFactory.MostrarDialogoConfirma("Credenciais não informadas!\nPara configurar acesse Auxiliares > Configurações > Geral > Portal do contador");
                return;
            }

            // The file is read back as ISO-8859-1 lines for the upload.
            var arquivo = File.ReadAllLines(Path.Combine(DiretorioArquivo, NomeArquivo), System.Text.Encoding.GetEncoding("iso-8859-1"));

            await EnviarArquivosZenrizoContabilService.EnviarArquivosAsync(DateTime.Now, NomeArquivo, arquivo, PeriodoInicio, PeriodoFim).ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                }
            });
        }

        private async Task EnviarArquivoWhatsAppAsync()
        {
            var arquivo = File.ReadAllBytes(Path.Combine(DiretorioArquivo, NomeArquivo));

            var arquivoWhatsApp = DadosArquivoFtp.Criar()
                    .ComArquivoEnvio(Objeto<ArquivoEnvio>.Criar.ComNomeArquivo(NomeArquivo).ComArquivoBase64(Convert.ToBase64String(arquivo)))
                    .ComTipoArquivoWhatsApp(TipoArquivoWhatsApp.PDF)
                    .ComTipoArquivoCompartilhando(TipoArquivoCompartilhando);

            var arquivos = new List<DadosArquivoFtp> { arquivoWhatsApp };

            // The number is prefilled from the first accountant's WhatsApp phone and can be edited
            // in the dialog, which writes back through ref.
            var telefone = Contabilistas.FirstOrDefault()?.TelefoneWhatsApp?.Numero;

            if (DialogoFactory.MostrarDialogoEntradaString(ref telefone, "WhatsApp", "Informe o celular com DDD e número.", null, false, false, true, telefone, false, false) != MessageBoxResult.OK)
            {
                // Cancelling the dialog ends quietly, with no message.
                return;
            }

            if (string.IsNullOrEmpty(telefone))
            {
                // An empty number throws, which faults this task; the caller's continuation then
                // shows the message.
                throw new Exception("Não será compartilhado. Telefone não informado.");
            }

            await WhatsAppService.Criar()
                .ComProxy(DadosSistema.ObterProxy())
                .ComTelefone(telefone)
                .ComMensagemWhatsApp($"Arquivo fiscal de: {DadosSistema.EmpresaLogada.Nome}")
                .ComArquivos(arquivos)
                .ComEnderecoServidor(DadosSistema.EnderecoServidorWhatsApp)
                .ComCpfCnpjEmitente(DadosSistema.EmpresaLogada.CpfCnpj)
                .Compartilhar()
                .ContinueWith(task =>
                {
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                        return;
                    }

                    // A non-empty result from Compartilhar is shown as is; an empty one means
                    // success, and the number used is shown.
                    if (!string.IsNullOrEmpty(task.Result))
                    {
                        DialogoFactory.MostrarDialogoConfirma(task.Result);
                    }
                    else
                    {
                        DialogoFactory.MostrarDialogoConfirma($"Compartilhado com sucesso com: {telefone}");
                    }
                });
        }

        private async Task EnviarArquivoEmailAsync()
        {
            // The factory is made current globally before Create, so the created service uses the
            // settings built below.
            EmailServiceFactory.SetCurrent(ObterEnvioEmailService());
            var service = EmailServiceFactory.Create();

            // The awaited task is the disposal continuation, which completes once Enviar finishes
            // either way; the caller's fault check sees exceptions thrown before it, such as those
            // from ObterEnvioEmailService.
            await service.Enviar().ContinueWith(task => service.Dispose());
        }

        private EnvioEmailServiceFactory ObterEnvioEmailService()
        {
            // Blocking call for the e-mail settings; without an SMTP server, sending stops with a
            // message pointing to the configuration screen.
            var configuracaoEmail = DadosSistema.GetService().Canal<IConfiguracaoModuleService, MelriRa.Application.Main.Dto.Auxiliares.Configuracoes.ConfiguracaoEmailDto>(x => x.ObterConfiguracaoEmail());

            if (string.IsNullOrEmpty(configuracaoEmail.ServidorSmtp))
            {
                throw new Exception("Acesse Configurações/Auxiliar para configurar os dados do servidor de envio de e-mail.");
            }

            // Holds the sender's address only when a copy to the sender is enabled, else an empty
            // string; the same value goes in the body and as the blind-copy address.
            var emailEnviarCopiaRemetente = configuracaoEmail.EnviarCopiaRemetente ? configuracaoEmail.UsuarioEmail : string.Empty;
            // The recipient defaults to the first accountant's main e-mail, or null when there is
            // none.
            var email = Contabilistas.FirstOrDefault()?.EmailPrincipal?.Endereco;

            var anexos = new Lista<AnexoEmail>();
            anexos.Adicionar(new AnexoEmail(Path.Combine(DiretorioArquivo, NomeArquivo), NomeArquivo));

            var emailViewModel = new Email()
                .ComAssunto($"{TipoArquivoCompartilhando} da empresa: {DadosSistema.EmpresaLogada.Nome}")
                .ComCorpo("Empresa: " + DadosSistema.EmpresaLogada.Nome + "</b><br/>CNPJ: " + DadosSistema.EmpresaLogada.CpfCnpjFormatado + "</b><br/>Email de: <b>" + emailEnviarCopiaRemetente)
                .ComEmailResposta(configuracaoEmail.UsuarioEmail)
                .ComEmailDestinatario(email)
                .ComAnexos(anexos);

            // The e-mail dialog is shown when automatic sending is off or there is no recipient;
            // cancelling it, or leaving the recipient empty, throws and stops the send.
            if (!configuracaoEmail.EnviarEmailAutomaticamente || HelperIEnumerable.IsEmpty(email))
            {
                if (DialogoFactory.MostrarDialogoEmail(ref email, emailViewModel, new EnviarEmail()) != MessageBoxResult.OK)
                {
                    throw new Exception("O e-mail não será enviado.");
                }

                if (HelperString.IsNullOrEmpty(emailViewModel.EmailDestinatario))
                {
                    throw new Exception("O e-mail não será enviado. Destinatário não informado.");
                }
            }

            // Subject, reply address, recipient and body come from emailViewModel, so any edits
            // made in the dialog are used; the SMTP values come from the stored configuration.
            var envioEmailService = new EnvioEmailServiceFactory()
                .SetarServidorSmtp(configuracaoEmail.ServidorSmtp)
                .SetarAssunto(emailViewModel.Assunto)
                .SetarEmailCopiaOculta(emailEnviarCopiaRemetente, DadosSistema.EmpresaLogada.Nome)
                .SetarEmailRemetente(emailViewModel.EmailResposta, DadosSistema.EmpresaLogada.Nome)
                .AdicionarDestinatario(emailViewModel.EmailDestinatario, emailViewModel.EmailDestinatario)
                .SetarMensagem(emailViewModel.Corpo)
                .SetarPorta(configuracaoEmail.PortaEmail)
                .SetarSenha(configuracaoEmail.SenhaEmail)
                .SetarUsaSsl(configuracaoEmail.UsaSsl)
                .SetarIgnorarCertificadoInvalido(configuracaoEmail.IgnorarCertificadoInvalido);

            // Null attachment entries are skipped.
            foreach (var anexoEmail in emailViewModel.Anexos.Itens.Where(x => HelperObject.IsNotNull(x)))
            {
                envioEmailService.AdicionarAnexo(anexoEmail.CaminhoArquivo, anexoEmail.NomeArquivo);
            }

            return envioEmailService;
        }

        public ICommand ExecutarCommand { get; set; }
    }
}
