/*
 * Backs the right-hand panel that shows a single service order and exposes keyboard-shortcut
 * commands for it. Preencher stores the order in Movimentacao, and every command's enable check
 * reads that property, so UnLoad clearing it disables them. Editing shortcuts hand the order to
 * other right-hand panels through _seletorDireito, and status changes refresh the left-hand list
 * through _seletorEsquerdo. Printing goes to the non-fiscal printer service. E-mail and WhatsApp
 * sharing export the delivery receipt as a PDF, password-protected when configured, and send it
 * through the e-mail factory or the WhatsApp service.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Dtos.Identidade;
using MelriRa.Infrastructure.Crosscutting.Email;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Interfaces.EnvioEmail;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Extensions;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp.Classes;
using MelriRa.Infrastructure.Crosscutting.Service.EnvioEmail;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Metodos;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Icones;
using Otus.Infraestrutura.Properties;
using Otus.Infraestrutura.Reports.DavOs;
using Prism.Regions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using HorizontalAlignment = System.Windows.HorizontalAlignment;

namespace Otus.Modulo.OrdensServico.ViewModels.Paineis
{
    public class PainelDireitoOrdemServico : UpdateViewBindableBase, IPainel
    {
        /// <summary>
        /// Switches between sibling right-hand panels; each editing shortcut fills the target panel
        /// before selecting it.
        /// </summary>
        private readonly Seletor<IPainel> _seletorDireito;
        /// <summary>
        /// Reaches the left-hand list panel so it can re-run its search or refresh one order after
        /// a status change.
        /// </summary>
        private readonly Seletor<IPainel> _seletorEsquerdo;
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        /// <summary>
        /// Navigation callback for the label view; ImprimirEtiqueta is its only caller here.
        /// </summary>
        private readonly Action<NavigationParameters> _navegarEtiquetaView;
        /// <summary>
        /// Used here only to pass on to the rental contract panel, as is _boletoProxyService below.
        /// </summary>
        private readonly IWService _service;
        private readonly IBoletoProxyService _boletoProxyService;

        public PainelDireitoOrdemServico(Seletor<IPainel> seletorDireito, Seletor<IPainel> seletorEsquerdo, IImpressoraNaoFiscalService impressoraNaoFiscalService, IWService service, IBoletoProxyService boletoProxyService, Action<NavigationParameters> navegarEtiquetaView)
        {
            _seletorDireito = seletorDireito;
            _seletorEsquerdo = seletorEsquerdo;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            _navegarEtiquetaView = navegarEtiquetaView;
            _service = service;
            _boletoProxyService = boletoProxyService;

            // Each command pairs an action with an enable predicate. Several predicates require a
            // real order, meaning non-null and not a MovimentacaoDtoNull.
            CtrlF5Command = new DelegateCommand(AdicionarItens, PodeAdicionarItens);
            CtrlF6Command = new DelegateCommand(AdicionarOutrasInformacoes, PodeAdicionarOutrasInformacoes);
            CtrlF7Command = new DelegateCommand(AdicionarDetalhes, PodeAdicionarDetalhes);
            CtrlTCommand = new DelegateCommand(AdicionarStatus, PodeAdicionarStatus);
            CtrlQCommand = new DelegateCommand(AdicionarDadosLocacao, PodeAdicionarDadosLocacao);
            CtrlPCommand = new DelegateCommand(Imprimir, () => Movimentacao != null && Movimentacao.IsNot<MovimentacaoDtoNull>());
            CtrlLCommand = new DelegateCommand(ImprimirContratoLocacao, PodeImprimirContratoLocacao);
            CtrlECommand = new AsyncCommand(EnviarEmail, () => Movimentacao != null && Movimentacao.IsNot<MovimentacaoDtoNull>());
            CtrlWCommand = new AsyncCommand(CompartilharWhatsApp, () => Movimentacao != null && Movimentacao.IsNot<MovimentacaoDtoNull>());
            // Anexos additionally stays disabled in pet mode and without the attachment-view
            // permission.
            ExibirAnexosCommand = new DelegateCommand(Anexos, () => Movimentacao != null && Movimentacao.IsNot<MovimentacaoDtoNull>() && !DadosSistema.IsPet && DadosSistema.VerificarPermissao<OrdemServico, PermitirVisualizarAnexos>());
            CtrlAltECommand = new DelegateCommand(ImprimirEtiqueta, PodeImprimirEtiqueta);
        }

        #region Atalhos

        private void AdicionarItens()
        {
            // Waits for the server to return a refreshed copy of the order, so the items panel
            // edits current data rather than the possibly stale bound instance.
            var movimentacao = DadosSistema.GetService().Canal<IMovimentacaoSaidaModuleService, Task<MovimentacaoBaseDto>>(x => x.AtualizarDtoAsync(Movimentacao)).Result as MovimentacaoDto;
            _seletorDireito.Get<PainelDireitoProdutosServicosOrdemServico>().Preencher(movimentacao);
            _seletorDireito.Selecionar<PainelDireitoProdutosServicosOrdemServico>();
        }

        private bool PodeAdicionarItens()
        {
            // Allowed only with the add-item permission and while the situation code is 1, 19 or
            // 3.
            var podeModificar = DadosSistema.VerificarPermissao<OrdemServico, PermitirAdicionarItem>() && Movimentacao != null && (Movimentacao.Situacao.Codigo == 1 || Movimentacao.Situacao.Codigo == 19 || Movimentacao.Situacao.Codigo == 3);
            // It also requires at least one object or animal, so an order with neither cannot take
            // items.
            return podeModificar && (Movimentacao.Objetos.Any() || Movimentacao.Animais.Any());
        }

        private void AdicionarOutrasInformacoes()
        {
            _seletorDireito.Get<PainelDireitoOutrasInformacoesOrdemServico>().Preencher(Movimentacao);
            _seletorDireito.Selecionar<PainelDireitoOutrasInformacoesOrdemServico>();
        }

        private bool PodeAdicionarOutrasInformacoes()
        {
            // Uses the same situation codes and object/animal rule as PodeAdicionarItens, but
            // checks the ManterDavOs permission instead.
            var podeModificar = DadosSistema.VerificarPermissao<OrdemServico, ManterDavOs>() && Movimentacao != null && (Movimentacao.Situacao.Codigo == 1 || Movimentacao.Situacao.Codigo == 19 || Movimentacao.Situacao.Codigo == 3);
            return podeModificar && (Movimentacao.Objetos.Any() || Movimentacao.Animais.Any());
        }

        private bool PodeAdicionarDadosLocacao()
        {
            // Rental data applies only to orders whose TipoDavOs code is 1.
            return DadosSistema.VerificarPermissao<OrdemServico, ManterDavOs>() && Movimentacao is not null && Movimentacao.TipoDavOs.Codigo == 1;
        }

        private void AdicionarDetalhes()
        {
            _seletorDireito.Get<PainelDireitoDetalhesOrdemServico>().Preencher(Movimentacao);
            _seletorDireito.Selecionar<PainelDireitoDetalhesOrdemServico>();
        }

        private bool PodeAdicionarDetalhes()
        {
            // Unlike the item and other-info checks, details are not restricted by situation code.
            return DadosSistema.VerificarPermissao<OrdemServico, ManterDavOs>() && Movimentacao is not null && (Movimentacao.Objetos.Any() || Movimentacao.Animais.Any());
        }

        private async void AdicionarStatus()
        {
            // Picks the next situation code. A TipoDavOs code of 1 always goes to 23; otherwise 18
            // moves to 5, and any other situation moves to 18. For example, a type-2 order
            // currently at 3 becomes 18, and pressing again moves it to 5.
            var situacaoApta = Movimentacao.TipoDavOs.Codigo == 1 ? new SituacaoMovimentacaoDto { Codigo = 23 } :
                                Movimentacao.Situacao.Codigo == 18 ? new SituacaoMovimentacaoDto { Codigo = 5 } : new SituacaoMovimentacaoDto { Codigo = 18 };

            // Maps the chosen code to a situation object so the type checks below can classify it.
            var situacaoObservacao = SituacoesMovimentacao.ObterPorCodigo(situacaoApta.Codigo);
            var observacao = string.Empty;

            // For an Entregue target, a null result from the delivery permission check aborts
            // silently before any dialog.
            if (situacaoObservacao.Is<Entregue>() && DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirEntregarDavDavOs>() is null)
                return;

            // These target situations make the observation field mandatory in the dialog below.
            var obrigatorioObservacao = situacaoObservacao.Is<Cancelado>() || situacaoObservacao.Is<Inutilizado>() || situacaoObservacao.Is<Rejeitado>() || situacaoObservacao.Is<Entregue>() || situacaoObservacao.Is<Aprovado>() || situacaoObservacao.Is<Recebido>() || situacaoObservacao.Is<Devolvido>();
            // Cancelling the observation dialog or the confirmation below leaves the order
            // unchanged.
            if (DialogoFactory.MostrarDialogoEntradaString(ref observacao, "Observação", situacaoObservacao.ObterDescricao(), new MelriRa.Infrastructure.Crosscutting.Icones.Pergunta(), false, false, obrigatorioObservacao, null, false, true) != MessageBoxResult.OK)
                return;

            if (DialogoFactory.MostrarDialogoSimNao(string.Format("Tem certeza que deseja alterar a situação da movimentação para {0}?", situacaoObservacao.Descricao)) != MessageBoxResult.Yes)
                return;

            // A Pronto change without an observation records the situation's description as its
            // observation.
            if (observacao == null && situacaoObservacao.Is<Pronto>())
                observacao = situacaoObservacao.Descricao;

            LoaderProcessoService.MostrarLoader(string.Format("Adicionando situação {0}...", situacaoObservacao.ObterDescricao()));

            // The new history entry carries the target situation and a zero cancellation reason. A
            // null observation becomes an empty string.
            var historico = new HistoricoDto
            {
                MovimentacaoReferencia = Movimentacao.Id,
                SituacaoMovimentacao = situacaoApta,
                Observacao = observacao.ToStringEmptyWhenNull(),
                MotivoCancelamento = 0
            };

            // The server returns the updated order, which is used below when the left panel
            // refreshes only this entry.
            var movimentacao = await DadosSistema.GetService().Canal<IMovimentacaoSaidaModuleService, Task<MovimentacaoBaseDto>>(service => service.AdicionarHistoricoAsync(historico));

            LoaderProcessoService.EsconderLoader();

            // For targets 5 and 23 the left panel re-runs its search with argument 1 instead of
            // updating one row.
            if (situacaoObservacao.Codigo == 5 || situacaoObservacao.Codigo == 23)
            {
                _seletorEsquerdo.Get<PainelEsquerdoOrdemServico>().PesquisarCommand.Execute(1);
                return;
            }

            _seletorEsquerdo.Get<PainelEsquerdoOrdemServico>().AtualizarOs(movimentacao.To<MovimentacaoDto>());
        }

        private bool PodeAdicionarStatus()
        {
            return DadosSistema.VerificarPermissao<OrdemServico, ManterDavOs>() && Movimentacao != null && Movimentacao.IsNot<MovimentacaoDtoNull>() && Movimentacao.Situacao.Codigo != 2 && Movimentacao.Situacao.Codigo != 5 && Movimentacao.Situacao.Codigo != 4;
        }

        private void AdicionarDadosLocacao()
        {
            _seletorDireito.Get<PainelDireitoContratoLocacaoOrdemServico>().Preencher(Movimentacao, _service, _boletoProxyService, _impressoraNaoFiscalService);
            _seletorDireito.Selecionar<PainelDireitoContratoLocacaoOrdemServico>();
        }

        #endregion

        /// <summary>
        /// Prints the delivery receipt. The finally block hides the loader on every path, including
        /// the early return after roll-paper printing.
        /// </summary>
        private void Imprimir()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo comprovante de entrega...");

                // When the 40-column setting is on, it prints a roll-paper layout. Any roll width
                // other than 56/57/58 mm uses the 79/80 mm layout.
                if (DadosSistema.ConfiguracaoDto.Saida.UsarImpresso40ColunasComprovanteEntrega.Valor)
                {
                    IRelatorio relatorio = DadosSistema.TamanhoBobina != TamanhoBobina.Bobina56Mm57Mm58Mm
                        ? new RelatorioComprovanteEntregaOrdemServico79Mm80Mm(Movimentacao, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper)
                        : new RelatorioComprovanteEntregaOrdemServico56Mm57Mm58Mm(Movimentacao, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper);
                    _impressoraNaoFiscalService.Imprimir(relatorio);
                    return;
                }

                // Otherwise it prints the general receipt report through the other-printouts path.
                var relatorioNaoFiscal = new ComprovanteEntregaOrdemServico(Movimentacao);

                _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(relatorioNaoFiscal);
            }
            catch (Exception e)
            {
                // Print errors are shown as a plain message dialog rather than through
                // HelperException.
                DialogoFactory.MostrarDialogoConfirma(e.Message);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        public bool PodeImprimirContratoLocacao()
        {
            // The contract exists only for TipoDavOs code 1, matching PodeAdicionarDadosLocacao,
            // but no permission is checked.
            return Movimentacao != null && Movimentacao.IsNot<MovimentacaoDtoNull>() && Movimentacao.TipoDavOs.Codigo.Equals(1);
        }

        private void ImprimirContratoLocacao()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Imprimindo contrato...");
                _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(new RelatorioContratoLocacao(Movimentacao));
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        /// <summary>
        /// Exports the receipt to a temporary PDF and e-mails it. Any exception is shown through
        /// HelperException, including the "will not be sent" exceptions raised when the user
        /// cancels the e-mail dialog.
        /// </summary>
        public async Task EnviarEmail()
        {
            try
            {
                var relatorio = new ComprovanteEntregaOrdemServico(Movimentacao);

                // A random GUID in the name keeps repeated sends from colliding in the temp
                // folder.
                var nomeArquivo = $"Comprovante_Entrega_{Guid.NewGuid()}.pdf";
                var caminhoArquivoTemporario = Path.Combine(Path.GetTempPath(), nomeArquivo);

                // The PDF is password-protected only when the setting is on and the customer's
                // CpfCnpj, after RemoveCaracteresAlfanumerico, has at least 6 characters. The open
                // password is what CopiarTexto returns for that value with 6.
                if (DadosSistema.ConfiguracaoDto.Geral.ProtegerPdfExportadoComSenha.Valor && HelperString.RemoveCaracteresAlfanumerico(Movimentacao.Pessoa.CpfCnpj).Length >= 6)
                {
                    relatorio.Processar().ExportToPdf(caminhoArquivoTemporario, new DevExpress.XtraPrinting.PdfExportOptions
                    {
                        PasswordSecurityOptions = { OpenPassword = HelperString.CopiarTexto(HelperString.RemoveCaracteresAlfanumerico(Movimentacao.Pessoa.CpfCnpj), 6) }
                    });
                }
                else
                {
                    relatorio.Processar().ExportToPdf(caminhoArquivoTemporario);
                }

                // The configured factory is installed as current before Create, so Create builds
                // the sender from this message's settings.
                EmailServiceFactory.SetCurrent(ObterEnvioEmailService(caminhoArquivoTemporario, nomeArquivo));
                await EmailServiceFactory.Create().Enviar();

                DialogoFactory.MostrarDialogoConfirma("E-mail enviado com sucesso!");
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Builds the SMTP sender for the receipt. The boleto parameter receives the temporary PDF
        /// path, and the attachment is added only when both path and name are non-empty.
        /// </summary>
        private EnvioEmailServiceFactory ObterEnvioEmailService(string boleto, string nomeArquivo)
        {
            var configuracaoEmail = ObterConfiguracoesEmail();
            // A blind copy goes to the configured sender account only when EnviarCopiaRemetente is
            // set; otherwise an empty address is passed.
            var emailParaCopiaOculta = configuracaoEmail.EnviarCopiaRemetente ? configuracaoEmail.UsuarioEmail : string.Empty;
            var emailDestinatario = Movimentacao.Pessoa.EmailPrincipal.Endereco;

            var anexoEmail = new Lista<AnexoEmail>();

            if (!boleto.IsNullOrEmpty() && !nomeArquivo.IsNullOrEmpty())
            {
                anexoEmail.Adicionar(new AnexoEmail(boleto, nomeArquivo));
            }

            // Placeholders are replaced in place inside the fetched configuration, so the body
            // must be filled before it is copied into the Email below.
            PreencherCorpoEmail(configuracaoEmail);

            var email = new Email()
                .ComAssunto(configuracaoEmail.ModeloEmail.Assunto)
                .ComCorpo(configuracaoEmail.ModeloEmail.Corpo)
                .ComEmailResposta(configuracaoEmail.ModeloEmail.EmailParaResposta)
                .ComEmailDestinatario(emailDestinatario)
                .ComAnexos(anexoEmail);

            // The user reviews the message in a dialog unless automatic sending is on and the
            // customer has an address. Cancelling, or leaving the recipient empty, throws and
            // stops the send.
            if (!configuracaoEmail.EnviarEmailAutomaticamente || emailDestinatario.IsEmpty())
            {
                if (DialogoFactory.MostrarDialogoEmail(ref emailDestinatario, email, new EnviarEmail()) != MessageBoxResult.OK)
                {
                    throw new Exception("O e-mail não será enviado.");
                }

                if (emailDestinatario.IsNullOrEmpty())
                {
                    throw new Exception("O e-mail não será enviado. Destinatário não informado.");
                }
            }

            // Sender, reply-to and blind-copy addresses all carry the logged-in company's name as
            // display name; the recipient carries the customer's name.
            var envioEmailServiceFactory = new EnvioEmailServiceFactory()
                .SetarServidorSmtp(configuracaoEmail.ServidorSmtp)
                .SetarAssunto(email.Assunto)
                .SetarEmailCopiaOculta(emailParaCopiaOculta, DadosSistema.EmpresaLogada.Nome)
                .SetarEmailRemetenteParaResposta(email.EmailResposta, DadosSistema.EmpresaLogada.Nome)
                .SetarEmailRemetente(configuracaoEmail.UsuarioEmail, DadosSistema.EmpresaLogada.Nome)
                .AdicionarDestinatarios(email.EmailDestinatario, Movimentacao.Pessoa.Nome)
                .SetarMensagem(email.Corpo)
                .SetarPorta(configuracaoEmail.PortaEmail)
                .SetarSenha(configuracaoEmail.SenhaEmail)
                .SetarUsaSsl(configuracaoEmail.UsaSsl)
                .SetarIgnorarCertificadoInvalido(configuracaoEmail.IgnorarCertificadoInvalido);

            // Null attachment entries are skipped.
            foreach (AnexoEmail anexo in email.Anexos.Itens.Where(x => x.IsNotNull()))
            {
                envioEmailServiceFactory.AdicionarAnexo(anexo.CaminhoArquivo, anexo.NomeArquivo);
            }

            return envioEmailServiceFactory;
        }

        private ConfiguracaoEmailDto ObterConfiguracoesEmail()
        {
            // Blocks until the server returns the e-mail settings for delivery receipts.
            return DadosSistema.GetService().Canal<IConfiguracaoModuleService, Task<ConfiguracaoEmailDto>>(x => x.ObterConfiguracaoEmailComprovanteEntregaAsync()).Result;
        }

        /// <summary>
        /// Fills the template's placeholders with order data. Lists are joined with HTML line
        /// breaks, and newlines inside each object's full data are turned into breaks too.
        /// </summary>
        private void PreencherCorpoEmail(ConfiguracaoEmailDto configuracaoEmail)
        {
            // The number goes through ToStringLeftZero with 9. The date is DataHoraEntradaSaida,
            // or DataHoraEmissao when that is DateTime.MinValue. The total is formatted with 2
            // decimals.
            configuracaoEmail.ModeloEmail.Corpo = configuracaoEmail.ModeloEmail.Corpo
            .Replace(TagEmailModeloDocumentoFiscalEletronico.Cliente.RetornarDescricao(), Movimentacao.Pessoa.Nome)
            .Replace(TagEmailModeloDocumentoFiscalEletronico.Numero.RetornarDescricao(), Movimentacao.Numero.ToStringLeftZero(9))
            .Replace(TagEmailModeloDocumentoFiscalEletronico.Serie.RetornarDescricao(), Movimentacao.Serie)
            .Replace(TagEmailModeloDocumentoFiscalEletronico.DataEmissao.RetornarDescricao(), (Movimentacao.DataHoraEntradaSaida == DateTime.MinValue ? Movimentacao.DataHoraEmissao : Movimentacao.DataHoraEntradaSaida).FormatarData())
            .Replace(TagEmailModeloDocumentoFiscalEletronico.ValorTotal.RetornarDescricao(), Movimentacao.Total.FormatarCampoValor(2, 0, false))
            .Replace(TagEmailModeloDocumentoFiscalEletronico.Produtos.RetornarDescricao(), string.Join("<br />", Movimentacao.Objetos.Select(x => x.Objeto.Descricao)))
            .Replace(TagEmailModeloDocumentoFiscalEletronico.DadosCompletosProdutos.RetornarDescricao(), string.Join("<br />", Movimentacao.Objetos.Select(x => x.DadosCompletosToText.Replace("\n", "<br />"))));
        }

        /// <summary>
        /// Asks for a phone number, builds the receipt PDF in memory, and shares it. A null number
        /// means the user cancelled, so it returns without a message; errors show as a plain
        /// message dialog.
        /// </summary>
        public async Task CompartilharWhatsApp()
        {
            try
            {
                var telefone = RetornarNumeroWhatsAppDestinatario();

                if (telefone.IsNull())
                    return;

                var arquivos = new List<DadosArquivoFtp>();
                var arquivo = RetornarArquivoEnvioPdf();

                if (arquivo.IsNotNull())
                    arquivos.Add(arquivo);

                await CompartilharArquivosAsync(arquivos, telefone);
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message);
            }
        }

        /// <summary>
        /// Collects candidate numbers from the freshly loaded person: the WhatsApp number if it has
        /// digits, then every cell phone. The main phone is used only when both are missing.
        /// </summary>
        private string RetornarNumeroWhatsAppDestinatario()
        {
            var pessoa = DadosSistema.GetService().Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(Movimentacao.Pessoa.Id));

            var telefones = new List<TelefoneDto>();
            if (!string.IsNullOrEmpty(pessoa.TelefoneWhatsApp.Numero))
                telefones.Add(pessoa.TelefoneWhatsApp);

            telefones.AddRange(pessoa.Celulares);

            if (!telefones.Any())
                telefones.Add(pessoa.TelefonePrincipal);

            // With two or more candidates, the user picks one from a combo box. Cancelling yields
            // null through the null-conditional.
            if (telefones.Count > 1)
                return DialogoFactory.MostrarDialogoComboBox("Informe o celular com DDD e número.", "WhatsApp", telefones, "ToText", true)?.Numero;

            var telefone = string.Empty;

            // At this point the list holds exactly one entry, because an empty list got the main
            // phone above; its number prefills the input dialog.
            if (telefones.Count == 1)
                telefone = telefones.FirstOrDefault().Numero;

            // The input is required. Cancelling returns null, which CompartilharWhatsApp treats as
            // abort.
            if (DialogoFactory.MostrarDialogoEntradaString(ref telefone, "WhatsApp", "Informe o celular com DDD e número.", null, false, false, true, telefone) != MessageBoxResult.OK)
                return null;

            return telefone;
        }

        /// <summary>
        /// Renders the same receipt as the e-mail path with the same password rule, but into a
        /// memory stream. The bytes are Base64-encoded for the WhatsApp service.
        /// </summary>
        private DadosArquivoFtp RetornarArquivoEnvioPdf()
        {
            var relatorioNaoFiscal = new ComprovanteEntregaOrdemServico(Movimentacao);
            var nomeArquivo = $"Comprovante_Entrega_{Guid.NewGuid()}.pdf";
            var memoryStream = new MemoryStream();

            if (DadosSistema.ConfiguracaoDto.Geral.ProtegerPdfExportadoComSenha.Valor && HelperString.RemoveCaracteresAlfanumerico(Movimentacao.Pessoa.CpfCnpj).Length >= 6)
            {
                relatorioNaoFiscal.Processar().ExportToPdf(memoryStream, new DevExpress.XtraPrinting.PdfExportOptions
                {
                    PasswordSecurityOptions = { OpenPassword = HelperString.CopiarTexto(HelperString.RemoveCaracteresAlfanumerico(Movimentacao.Pessoa.CpfCnpj), 6) }
                });
            }
            else
            {
                relatorioNaoFiscal.Processar().ExportToPdf(memoryStream);
            }

            return DadosArquivoFtp.Criar()
                .ComArquivoEnvio(Objeto<ArquivoEnvio>.Criar.ComNomeArquivo(nomeArquivo)
                    .ComArquivoBase64(Convert.ToBase64String(memoryStream.ToArray())))
                .ComTipoArquivoWhatsApp(TipoArquivoWhatsApp.Pdf)
                .ComTipoArquivoCompartilhando("Comprovante de entrega - Ordem de serviço");
        }

        private async Task CompartilharArquivosAsync(IEnumerable<DadosArquivoFtp> arquivos, string telefone)
        {
            // Uses the message template referenced in the output settings when a reference exists,
            // fetched synchronously from the server; otherwise it falls back to the auxiliary
            // WhatsApp message setting.
            var mensagemWhatsApp = DadosSistema.ConfiguracaoDto.Saida.ModeloMensagemComprovanteEntrega.Referencia.IsNullOrEmpty()
                                    ? DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp.Valor
                                    : DadosSistema.GetService().Canal<IMensagemWhatsappModeloModuleService, Task<MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo.MensagemWhatsappModeloDto>>(service =>
                                                                                                        service.ObterPorReferencia(DadosSistema.ConfiguracaoDto?.Saida?.ModeloMensagemComprovanteEntrega?.Referencia)).Result.Mensagem;

            // The request carries the proxy, the server address and the logged-in company's
            // CpfCnpj along with the phone, files and message.
            await WhatsAppService.Criar().ComProxy(DadosSistema.ObterProxy()).ComTelefone(telefone).ComArquivos(arquivos)
                .ComMensagemWhatsApp(mensagemWhatsApp).ComEnderecoServidor(DadosSistema.EnderecoServidorWhatsApp)
                .ComCpfCnpjEmitente(DadosSistema.EmpresaLogada.CpfCnpj).Compartilhar().ContinueWith(task =>
                {
                    // A faulted share is reported through HelperException, and nothing else is
                    // shown.
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                        return;
                    }

                    // A non-empty result string from the service is shown as-is in place of the
                    // success message.
                    if (!string.IsNullOrEmpty(task.Result))
                    {
                        DialogoFactory.MostrarDialogoConfirma($"{task.Result}");
                        return;
                    }

                    DialogoFactory.MostrarDialogoConfirma($"Compartilhado com sucesso com: {telefone}");
                });
        }

        #region Metodos Auxiliar

        /// <summary>
        /// Opens the attachments panel for the current order; ExibirAnexosCommand gates it.
        /// </summary>
        public void Anexos()
        {
            _seletorDireito.Get<PainelDireitoAnexosOrdemServico>().Preencher(Movimentacao);
            _seletorDireito.Selecionar<PainelDireitoAnexosOrdemServico>();
        }

        /// <summary>
        /// Enabled whenever Movimentacao is set.
        /// </summary>
        private bool PodeImprimirEtiqueta()
        {
            return Movimentacao.IsNotNull();
        }

        private void ImprimirEtiqueta()
        {
            // A new GUID under "ID" gives each navigation a distinct identifier. The order travels
            // under "dtoSaida".
            var parametros = new NavigationParameters
            {
                {"ID", Guid.NewGuid().ToString()},
                {"dtoSaida", Movimentacao}
            };

            _navegarEtiquetaView.Invoke(parametros);
        }

        #endregion

        /// <summary>
        /// Caption of the status button, set in Preencher from the order type.
        /// </summary>
        public string BotaoTrocarStatus
        {
            get { return GetProperty(() => BotaoTrocarStatus); }
            set { SetProperty(() => BotaoTrocarStatus, value); }
        }

        /// <summary>
        /// Movimentacao must be assigned first because the custom fields and caption below read it.
        /// </summary>
        public void Preencher(MovimentacaoDto movimentacaoDto)
        {
            Movimentacao = movimentacaoDto;
            // In pet mode the custom fields come from the first animal, otherwise from the first
            // object. They are null when that list is empty.
            CamposPersonalizados = IsPet ? Movimentacao.Animais.FirstOrDefault()?.Personalizado.Campos : Movimentacao.Objetos.FirstOrDefault()?.Personalizado.Campos;
            // TipoDavOs code 1 gets the "Devolver" caption, matching AdicionarStatus sending those
            // orders to code 23.
            BotaoTrocarStatus = Movimentacao?.TipoDavOs?.Codigo == 1 ? "Devolver" : "Terminar/Entregar";
        }

        /// <summary>
        /// View focus trigger for the print button; SetarFocoImprimir flips it.
        /// </summary>
        public bool FocoImprimir
        {
            get { return GetProperty(() => FocoImprimir); }
            set { SetProperty(() => FocoImprimir, value); }
        }

        public MovimentacaoDto Movimentacao
        {
            get { return GetProperty(() => Movimentacao); }
            set { SetProperty(() => Movimentacao, value); }
        }

        public IEnumerable<CampoPersonalizadoDto> CamposPersonalizados
        {
            get { return GetProperty(() => CamposPersonalizados); }
            set { SetProperty(() => CamposPersonalizados, value); }
        }

        /// <summary>
        /// Height limit for the defect/diagnosis area, from the main window's current height. A 900
        /// px window gives 900 − 670 = 230 &gt; 200, so the limit is 200; an 800 px window gives
        /// 130, so it is 60.
        /// </summary>
        public double AlturaMaximaDefeitoDiagnostico => Application.Current.MainWindow.ActualHeight - 670 > 200 ? 200 : 60;

        public bool IsPet => DadosSistema.IsPet;

        #region Foco
        /// <summary>
        /// Plain auto-property without change notification, unlike the GetProperty-backed
        /// properties.
        /// </summary>
        public bool FocoAdicionarDavOs { get; set; }

        public void SetarFocoAdicionarDavOs(bool valor)
        {
            FocoAdicionarDavOs = valor;
        }

        /// <summary>
        /// After the 100 delay it flips the flag rather than setting it true, so every call changes
        /// the value and the bound view can react even if focus was requested before.
        /// </summary>
        public void SetarFocoImprimir()
        {
            DormirAsync(100, o =>
            {
                FocoImprimir = !FocoImprimir;
            });
        }
        #endregion

        #region Interface IPainel

        /// <summary>
        /// Closing and loading need no work in this panel.
        /// </summary>
        public void FecharMethod()
        {
            ;
        }

        public void Load()
        {
            ;
        }

        /// <summary>
        /// Clearing the order makes every command predicate that checks Movimentacao report false.
        /// </summary>
        public void UnLoad()
        {
            Movimentacao = null;
        }

        /// <summary>
        /// Leaving this panel is always permitted.
        /// </summary>
        public bool PodeVoltar()
        {
            return true;
        }

        #endregion

        #region Comandos

        /// <summary>
        /// Commands are assigned once in the constructor; the setters exist only on the public
        /// surface.
        /// </summary>
        public ICommand CtrlF5Command { get; set; }
        public ICommand CtrlF6Command { get; set; }
        public ICommand CtrlF7Command { get; set; }
        public ICommand CtrlTCommand { get; set; }
        public ICommand CtrlPCommand { get; set; }
        public ICommand CtrlLCommand { get; set; }
        public ICommand CtrlECommand { get; set; }
        public ICommand CtrlWCommand { get; set; }
        public ICommand CtrlQCommand { get; set; }
        public ICommand ExibirAnexosCommand { get; set; }
        public ICommand CtrlAltECommand { get; set; }

        #endregion

    }
}
