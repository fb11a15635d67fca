/*
 * Lists the correction letters of one movement and lets the user transmit, print and e-mail them.
 * The movement comes in through navigation and is kept in a field, and every command reads it.
 * Transmitting calls the remote service, swaps the returned letter into the list and then runs the
 * e-mail path. Sending an e-mail writes the event XML, exports the report to PDF, fills the
 * template tags, builds an SMTP sender and may show a dialog to confirm the recipients. The final
 * recipient string is stored in a field so the success message can show it.
 */
using DevExpress.Mvvm;
using DevExpress.XtraPrinting;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Auxiliares.EmailsModelo;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Email;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces.EnvioEmail;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail;
using Otus.Infraestrutura.Dto;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Icones;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.Fichas;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Modulo.CartasCorrecao.Reports;
using Otus.Modulo.CartasCorrecao.Views;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.CartasCorrecao.ViewModels
{
  /// <summary>
  /// List view model for correction letters, using the personalized base list with separate add and
  /// update form views.
  /// </summary>
  public class CartaCorrecaoListaViewModel : ListaEntityPersonalizado<CartaCorrecaoDto, CartaCorrecaoViewModel, ICartaCorrecaoModuleService, CartaCorrecao>
  {
    /// <summary>
    /// Remote channel used both for the correction-letter service and the configuration service.
    /// </summary>
    private readonly IWService _service;
    /// <summary>
    /// Set in OnParametroInformado; print, e-mail, add and edit all dereference it, so the
    /// navigation parameter must arrive before any command runs.
    /// </summary>
    private MovimentacaoDto _movimentacao;
    /// <summary>
    /// Holds the sender created by EmailServiceFactory; disposed in the finally block of each send.
    /// </summary>
    private IEnvioEmailService _serviceEmail;
    /// <summary>
    /// Recipient string as finally confirmed, possibly edited in the dialog; written by
    /// ObterEnvioEmailService and read in the success message.
    /// </summary>
    private string _emailDestinatario;

    public CartaCorrecaoListaViewModel(ISessao sessao, IEntityAtivos<CartaCorrecaoDto, ICartaCorrecaoModuleService> ativos, IEntityInativos<CartaCorrecaoDto, ICartaCorrecaoModuleService> inativos, IWService service)
      : base(sessao, typeof(CartaCorrecaoFichaAdicionarView).Name, typeof(CartaCorrecaoFichaAtualizarView).Name, ativos, inativos)
    {
      _service = service;
      // Each command gets its can-execute predicate; transmit and e-mail are async.
      TransmitirCommand = new AsyncCommand(Transmitir, PodeTransmitir);
      ImprimirCommand = new DelegateCommand(Imprimir, PodeImprimir);
      EnviarEmailCommand = new AsyncCommand(EnviarEmail, PodeEnviarEmail);
    }

    /// <summary>
    /// Sends the selected letter's Id, puts the returned dto into the list, then e-mails it.
    /// Because the finally block runs after the awaited e-mail, the loader stays visible through
    /// the whole send.
    /// </summary>
    private async Task Transmitir()
    {
      try
      {
        LoaderProcessoService.MostrarLoader("Transmitindo...");
        var dto = await _service.Canal<ICartaCorrecaoModuleService, Task<CartaCorrecaoDto>>(async f => await f.TransmitirAsync(Itens.ObterDtoItemSelecionado().Id));

        // The list state is switched to edit before the item is replaced with the transmitted dto.
        Itens.Estado.AlterarEdicao();
        Itens.Atualizar(dto);

        await EnviarEmail(false);
      }
      catch (Exception ex)
      {
        // Any failure, whether from transmission or earlier, is shown as a dialog rather than
        // thrown.
        DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
      }
      finally
      {
        LoaderProcessoService.EsconderLoader();
      }
    }

    /// <summary>
    /// Transmit needs a valid selection that is not yet Efetivado, while print and e-mail need one
    /// that is, so for a given selection the two groups are never enabled together.
    /// </summary>
    private bool PodeTransmitir() => !HelperObject.IsNull(Itens) && Itens.SelecionadoValido && !Itens.Selecionado.Dto.Efetivado;

    private void Imprimir()
    {
      try
      {
        // The report combines the letter with its movement; the preview dialog is modal.
        new RelatorioCartaCorrecao(Itens.Selecionado.Dto, _movimentacao).Processar().ShowPreviewDialog();
      }
      catch (Exception ex)
      {
        DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
      }
    }
    private bool PodeImprimir() => !HelperObject.IsNull(Itens) && Itens.SelecionadoValido && Itens.Selecionado.Dto.Efetivado;

    protected async Task EnviarEmail(bool solicitarEnderecoDestinatarioMesmoPreenchidoNoCadastro)
    {
      try
      {
        // Starts null; string += on null behaves as appending to empty, so with principal "a@x"
        // and one NF-e address "b@y" the result is "a@x;b@y; ". With no addresses it stays null.
        string emailDestinatario = null;
        if (!string.IsNullOrEmpty(_movimentacao.Pessoa.EmailPrincipal.Endereco))
        {
          emailDestinatario += _movimentacao.Pessoa.EmailPrincipal.Endereco + ";";
        }

        foreach (var enderecoEletronicoDto in _movimentacao.Pessoa.EmailsNfe.Where(x => !string.IsNullOrEmpty(x.Endereco)))
        {
          emailDestinatario += enderecoEletronicoDto.Endereco + "; ";
        }

        // The XML name is a fixed prefix plus the movement's access key.
        var nomeArquivoXml =
          $"110110_{_movimentacao.ChaveAcesso}-ret-env-cce.xml";
        // D8 pads the movement number, so 123 becomes 00000123.
        var nomeArquivoPdf =
          $"CC-e {Itens.Selecionado.Dto.Sequencia} da movimentacao {_movimentacao.Numero:D8}.pdf";

        // Both folders depend on the logged company's document and on the year-month read from the
        // access key.
        var geradorArquivos = new GeradorArquivos(DadosSistema.EmpresaLogada.CpfCnpj);
        var caminhoXml =
          Path.Combine(geradorArquivos.ObterPastaImpressosXmlAnoMes(TipoDocumento.CceEnvio,
              geradorArquivos.ObterAnoMesPorChaveAcesso(_movimentacao.ChaveAcesso)),
            nomeArquivoXml);

        var caminhoPdf =
          Path.Combine(geradorArquivos.ObterPastaImpressosPdfAnoMes(TipoDocumento.CceEnvio,
              geradorArquivos.ObterAnoMesPorChaveAcesso(_movimentacao.ChaveAcesso)),
            nomeArquivoPdf);

        // The XML is fetched from the service and written to disk before it is attached.
        var xmlCce = await _service.Canal<ICartaCorrecaoModuleService, Task<string>>(service => service.ObterXmlCartaCorrecaoAsync(_movimentacao.ChaveAcesso));
        HelperXml.CriarArquivoXml(xmlCce, caminhoXml);

        // Gerar PDF para envio por email
        IRelatorio relatorioCartaCorrecao = new RelatorioCartaCorrecao(Itens.Selecionado.Dto, _movimentacao);

        // Configuracao para proteger Pdf
        if (DadosSistema.ConfiguracaoDto.Geral.ProtegerPdfExportadoComSenha.Valor && HelperString.RemoveCaracteresAlfanumerico(_movimentacao.Pessoa.CpfCnpj).Length >= 6)
        {
          // The open password is the result of RemoveCaracteresAlfanumerico on the person's
          // CPF/CNPJ, cut to 6 by CopiarTexto; the length check above ensures at least 6
          // characters exist.
          relatorioCartaCorrecao.Processar()
            .ExportToPdf(caminhoPdf, new PdfExportOptions { PasswordSecurityOptions = { OpenPassword = HelperString.CopiarTexto(HelperString.RemoveCaracteresAlfanumerico(_movimentacao.Pessoa.CpfCnpj), 6) } });
        }
        else
        {
          relatorioCartaCorrecao.Processar().ExportToPdf(caminhoPdf);
        }

        // Both attachments point to the files just written to disk.
        var anexos = new List<AnexoEmail>
        {
          // Anexar Pdf
          new AnexoEmail(caminhoPdf, nomeArquivoPdf),

          // Anexar Xml
          new AnexoEmail(caminhoXml, nomeArquivoXml)
        };

        // The e-mail configuration is fetched again on every send.
        var configuracaoEmail = await _service.Canal<IConfiguracaoModuleService, Task<ConfiguracaoEmailDto>>(x => x.ObterConfiguracaoEmailCceAsync());

        // Changes the template body in place on this fetched dto.
        ProcessarCorpoEmailCce(configuracaoEmail);

        // The inner overload catches its own errors, so this catch only sees failures from
        // building the files or loading the configuration.
        await EnviarEmail(configuracaoEmail, anexos, emailDestinatario);
      }
      catch (Exception ex)
      {
        DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
      }
    }

    /// <summary>
    /// Replaces each tag, found by its enum description, with movement and letter values. The
    /// movement number is passed to ToStringLeftZero with width 9, and the date is formatted as
    /// yyMMdd.
    /// </summary>
    private void ProcessarCorpoEmailCce(ConfiguracaoEmailDto configuracaoEmail)
    {
      configuracaoEmail.ModeloEmail.Corpo = configuracaoEmail.ModeloEmail.Corpo
        // Trocando TAGS de e-mail Modelo padrao
        .Replace(HelperEnum.RetornarDescricao(TagEmailModeloDocumentoFiscalEletronico.NomePessoa), _movimentacao.Pessoa.Nome)
        .Replace(HelperEnum.RetornarDescricao(TagEmailModeloDocumentoFiscalEletronico.Movimento),
          HelperLong.ToStringLeftZero(_movimentacao.Numero, 9))
        .Replace(HelperEnum.RetornarDescricao(TagEmailModeloDocumentoFiscalEletronico.DataMovimento),
          HelperDate.FormatarData(_movimentacao.DataHoraEntradaSaida, FormatoData.yyMMdd))
        .Replace(HelperEnum.RetornarDescricao(TagEmailModeloDocumentoFiscalEletronico.Serie),
          _movimentacao.Serie)
        .Replace(HelperEnum.RetornarDescricao(TagEmailModeloDocumentoFiscalEletronico.ValorTotalMovimento),
          HelperDecimal.FormatarCampoValor(_movimentacao.Total))
        // Trocando TAGS de e-mail modelo CC-e
        .Replace(HelperEnum.RetornarDescricao(TagEmailModeloCce.DescricaoCartaCorrecao),
          Itens.Selecionado.Dto.Descricao)
        .Replace(HelperEnum.RetornarDescricao(TagEmailModeloCce.NumeroProtocoloCartaCorrecao),
          Itens.Selecionado.Dto.Protocolo);
    }

    /// <summary>
    /// Overload bound to EnviarEmailCommand, passing true.
    /// </summary>
    private async Task EnviarEmail() => await EnviarEmail(true);

    /// <summary>
    /// Registers the built factory as current, creates the sender from it and sends. A cancel from
    /// the recipient dialog reaches the catch as an exception, so its message appears as the dialog
    /// text.
    /// </summary>
    public async Task EnviarEmail(ConfiguracaoEmailDto configuracaoEmail, IEnumerable<AnexoEmail> caminho, string emailDestinatario)
    {
      try
      {
        EmailServiceFactory.SetCurrent(ObterEnvioEmailService(caminho, configuracaoEmail, emailDestinatario));
        _serviceEmail = EmailServiceFactory.Create();

        await _serviceEmail.Enviar();

        DialogoFactory.MostrarDialogoConfirma($"E-mail enviado com sucesso para {_emailDestinatario}", false, HorizontalAlignment.Center);
      }
      catch (Exception ex)
      {
        DialogoFactory.MostrarDialogoConfirma(ex.Message, false, HorizontalAlignment.Center);
      }
      finally
      {
        _serviceEmail?.Dispose();
      }
    }

    private EnvioEmailServiceFactory ObterEnvioEmailService(IEnumerable<AnexoEmail> anexos, ConfiguracaoEmailDto configuracaoEmail, string emailDestinatario)
    {
      // A template of the null-object type stops the send with a configuration message.
      if (configuracaoEmail.ModeloEmail.Is<EmailModeloDtoNull>())
      {
        throw new Exception("Verifique as configurações de modelo de e-mail!");
      }

      // A blind copy to the sender's own account only when EnviarCopiaRemetente is set.
      var emailOculto = configuracaoEmail.EnviarCopiaRemetente ? configuracaoEmail.UsuarioEmail : string.Empty;

      var emailConfigurado = new Email()
        .ComAssunto(configuracaoEmail.ModeloEmail.Assunto)
        .ComCorpo(configuracaoEmail.ModeloEmail.Corpo)
        .ComEmailResposta(configuracaoEmail.ModeloEmail.EmailParaResposta)
        .ComEmailDestinatario(emailDestinatario)
        .ComAnexos(new Lista<AnexoEmail>(anexos));

      // The dialog appears when automatic sending is off or no recipient was found. Later steps
      // read the recipient from emailConfigurado, not the local string.
      if (!configuracaoEmail.EnviarEmailAutomaticamente || emailDestinatario.IsEmpty())
      {
        var resultado = DialogoFactory.MostrarDialogoEmail(ref emailDestinatario, emailConfigurado, new EnviarEmail());

        if (resultado != MessageBoxResult.OK)
        {
          throw new Exception("O e-mail não será enviado.");
        }

        if (emailConfigurado.EmailDestinatario.IsNullOrEmpty())
        {
          throw new Exception("O e-mail não será enviado. Destinatário não informado.");
        }
      }

      // SMTP settings come from the configuration; sender and reply names use the logged company's
      // name, and the recipient name is the movement's person.
      var envioEmail = new EnvioEmailServiceFactory()
        .SetarServidorSmtp(configuracaoEmail.ServidorSmtp)
        .SetarAssunto(emailConfigurado.Assunto)
        .SetarEmailCopiaOculta(emailOculto, DadosSistema.EmpresaLogada.Nome)
        .SetarEmailRemetenteParaResposta(emailConfigurado.EmailResposta, DadosSistema.EmpresaLogada.Nome)
        .SetarEmailRemetente(configuracaoEmail.UsuarioEmail, DadosSistema.EmpresaLogada.Nome)
        .AdicionarDestinatarios(emailConfigurado.EmailDestinatario, _movimentacao.Pessoa.Nome)
        .SetarMensagem(emailConfigurado.Corpo)
        .SetarPorta(configuracaoEmail.PortaEmail)
        .SetarSenha(configuracaoEmail.SenhaEmail)
        .SetarUsaSsl(configuracaoEmail.UsaSsl)
        .SetarIgnorarCertificadoInvalido(configuracaoEmail.IgnorarCertificadoInvalido);

      // Null attachments are skipped.
      foreach (var item in emailConfigurado.Anexos.Itens.Where(x => x.IsNotNull()))
      {
        envioEmail.AdicionarAnexo(item.CaminhoArquivo, item.NomeArquivo);
      }

      // Saved only after every check passed, for use in the success message.
      _emailDestinatario = emailConfigurado.EmailDestinatario;
      return envioEmail;
    }

    private bool PodeEnviarEmail() => !HelperObject.IsNull(Itens) && Itens.SelecionadoValido && Itens.Selecionado.Dto.Efetivado;

    /// <summary>
    /// Refreshes the two visibility properties only when the Selecionado property changes.
    /// </summary>
    protected override void SelecionadoOnPropertyChanged(object sender, PropertyChangedEventArgs propertyChangedEventArgs)
    {
      base.SelecionadoOnPropertyChanged(sender, propertyChangedEventArgs);

      if (!propertyChangedEventArgs.PropertyName.Equals("Selecionado"))
      {
        return;
      }

      RaisePropertyChanged(() => EnviarEmailVisivel);
      RaisePropertyChanged(() => TransmitirVisivel);
    }

    /// <summary>
    /// Visibility mirrors the command predicates.
    /// </summary>
    public bool EnviarEmailVisivel => PodeEnviarEmail();
    public bool TransmitirVisivel => PodeTransmitir();

    protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
    {
      // Read before calling the base so the movement is already set when the base handles the
      // parameters.
      _movimentacao = navigationParameters["dto"] as MovimentacaoDto;

      base.OnParametroInformado(sender, navigationParameters);
    }

    /// <summary>
    /// A letter that is already Efetivado cannot be edited.
    /// </summary>
    public override bool PodeEditar() => base.PodeEditar() && !Itens.Selecionado.Dto.Efetivado;

    /// <summary>
    /// Opens the add form with a fresh view model and the movement; the list state changes to add
    /// only when navigation reports true.
    /// </summary>
    protected override void Adicionar() => Navegar(ViewAdicionarFicha, (navigationResult) =>
    {
      if (navigationResult.Result.GetValueOrDefault())
      {
        Itens.Estado.AlterarAdicao();
      }
    }, new NavigationParameters
    {
      { typeof(CartaCorrecaoViewModel).Name, new CartaCorrecaoViewModel() },
      { "movimentacao", _movimentacao }
    });

    /// <summary>
    /// Navigation is queued on the current synchronization context so it runs on the UI thread; the
    /// selected item is passed as the view model to edit.
    /// </summary>
    protected override Task Editar() => Task.Factory.StartNew(() => Navegar(ViewAtualizarFicha, (navigationResult) =>
    {
      if (navigationResult.Result.GetValueOrDefault())
      {
        Itens.Estado.AlterarEdicao();
      }
    }, new NavigationParameters
    {
      { typeof(CartaCorrecaoViewModel).Name, Itens.Selecionado },
      { "movimentacao", _movimentacao }
    }), CancellationToken.None, TaskCreationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());

    public ICommand TransmitirCommand { get; set; }

    public ICommand ImprimirCommand { get; set; }

    public ICommand EnviarEmailCommand { get; set; }
  }
}
