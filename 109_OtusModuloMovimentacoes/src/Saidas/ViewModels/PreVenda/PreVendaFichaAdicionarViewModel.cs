/*
 * Builds and saves a pre-sale document form, and can print it as a receipt or send it as a PDF
 * over WhatsApp before saving it. Printing and sharing follow the same order: check the customer,
 * build the document data from the selected tab and the form, output it, then call Gravar, which
 * persists the data and starts a new form. The _imprimindo flag is the state they share. While it
 * is set, a second print or share call returns at once, both commands are disabled and PodeGravar
 * refuses to save. The form itself is built by reflection in CriarFormulario, with callbacks into
 * the base class.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp.Classes;
using MelriRa.Infrastructure.Crosscutting.WinDevice.Interface;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.SistemaTransferencia;
using Otus.Infraestrutura.Reports.PreVenda;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Prism.Commands;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.XtraPrinting;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.PreVenda
{
    /// <summary>
    /// Specializes the movement form base for pre-sales. It adds the print and share commands and
    /// overrides save eligibility, persistence, closing and form creation.
    /// </summary>
    public class PreVendaFichaAdicionarViewModel : FichaMovimentacaoBase<PreVendaViewModel, IPreVendaModuleService>
    {
        /// <summary>
        /// Not used here directly; it is only handed to the form built in CriarFormulario.
        /// </summary>
        private readonly IBalancaService _balancaService;

        /// <summary>
        /// Receives the report once per configured copy, on a background task started in Imprimir.
        /// </summary>
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;

        /// <summary>
        /// Set at the start of Imprimir and CompartilharWhatsApp and cleared in their finally
        /// blocks, so it is reset even when an exception is thrown.
        /// </summary>
        private bool _imprimindo;

        public PreVendaFichaAdicionarViewModel(IWService service, IAutenticacaoService autenticacaoService,
            INotificacao notificacao, IBalancaService balancaService, IImpressoraNaoFiscalService impressoraNaoFiscalService)
            : base(string.Empty, service, autenticacaoService, notificacao)
        {
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            _balancaService = balancaService;
            _imprimindo = false;

            // Both commands share one can-execute predicate, so they are always enabled or
            // disabled together.
            ImprimirCommand = new AsyncCommand(Imprimir, PodeImprimirCompartilharWhatsApp);

            CompartilharWhatsAppCommand = new AsyncCommand(CompartilharWhatsApp, PodeImprimirCompartilharWhatsApp);
        }

        public ICommand ImprimirCommand { get; set; }

        public ICommand CompartilharWhatsAppCommand { get; set; }

        /// <summary>
        /// Saving needs all of these: not busy printing or sharing, a valid payment on the selected
        /// tab (only when pre-sale payment is configured), a document number above zero, and at
        /// least one item. If any check fails, control falls through to false.
        /// </summary>
        protected override bool PodeGravar()
        {
            var formulario = (FormularioEntity<MovimentacaoDto>) Formulario;

            if (!_imprimindo)
                if (!ConfiguracaoDto.Saida.UtilizarPagamentoNaPreVenda.Valor || formulario?.ViewModelAbaSelecionada
                        .To<PreVendaViewModel>()?.Pagamento?.Valido == true)
                    if (formulario?.Dto?.Numero > 0)
                        return formulario.ViewModelAbaSelecionada.To<PreVendaViewModel>()?.ListaItens?.Itens?.Itens
                            .Any() == true;

            return false;
        }

        private bool PodeImprimirCompartilharWhatsApp()
        {
            try
            {
                var formulario = (FormularioEntity<MovimentacaoDto>) Formulario;

                // Looks for the pre-sale tab among all tabs, not only the selected one as
                // PodeGravar does.
                var movimentacao = formulario?.Abas.FirstOrDefault(x => x is PreVendaAbaViewModel);

                if (movimentacao.IsNull())
                    return false;

                var viewModel = movimentacao.ViewModel as PreVendaViewModel;

                // Also disabled on a PAF system without NFC-e, and while the payment panel is
                // shown.
                return !_imprimindo && !viewModel.IsNull() && viewModel.PodeImprimir() &&
                       (!DadosSistema.IsPaf || DadosSistema.IsPafNfce) && !viewModel.MostrarPainelPagamento;
            }
            catch (Exception)
            {
                return false;
            }
        }

        private async Task Imprimir()
        {
            if (_imprimindo)
                return;

            try
            {
                _imprimindo = true;

                // Throws when a reserved consumer is not allowed. The catch below shows the error,
                // so nothing is printed or saved.
                ValidarPessoa();

                LoaderProcessoService.MostrarLoader("Imprimindo...");

                var dto = RetornarDtoPreenchido();

                if (dto.IsNotNull())
                {
                    var impresso = RetornarImpresso(dto);

                    // A configured count of zero means one copy. For example, 0 becomes 1, and 3
                    // gives three calls to Imprimir.
                    int quantidadeNumeroVias = ConfiguracaoDto.Saida.NumeroViasPreVenda.Valor;

                    if (quantidadeNumeroVias == 0)
                        quantidadeNumeroVias = 1;

                    #region ImplementarImpressora

                    // Started without being awaited, so Gravar runs at once. Exceptions thrown
                    // inside this task do not reach this method's catch.
                    Task.Factory.StartNew(() =>
                    {
                        for (int i = 0; i < quantidadeNumeroVias; i++)
                            _impressoraNaoFiscalService.Imprimir(impresso);
                    });

                    #endregion
                }

                // Runs even when no document data was returned. Gravar shows its own errors.
                await Gravar();
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
                _imprimindo = false;
            }
        }


        /// <summary>
        /// Returns at once when consumer pre-sales are allowed. Otherwise it reads the form's data
        /// and signals a rejection by throwing, which stops the caller.
        /// </summary>
        public void ValidarPessoa()
        {
            if (ConfiguracaoDto.Saida.PermitirPreVendaComClienteConsumidor.Valor)
                return;

            var dto = Formulario.To<IFormularioEntity>()?.ToDto<MovimentacaoDto>();

            if (dto.Pessoa.ConsumidorReservadoSistema)
                throw new Exception("Informe um cliente cadastrado.");
        }

        /// <summary>
        /// Takes the selected tab's data, applies the installment rule to it, then replaces its
        /// payment list with the form's. The printed or shared document therefore carries the
        /// form's payments.
        /// </summary>
        private MovimentacaoDto RetornarDtoPreenchido()
        {
            var formulario = (FormularioEntity<MovimentacaoDto>)Formulario;

            var dto = formulario?.ToDto<MovimentacaoDto>();

            var viewModel = formulario?.ViewModelAbaSelecionada?.To<PreVendaViewModel>()?.Dto;

            MovimentacaoDto movimentacaoDto = viewModel as MovimentacaoDto;

            // Throws when the person is the reserved consumer, there is a non-cash payment or more
            // than one payment, and any payment has a species code other than 29. For example, two
            // cash payments both with code 29 pass, but one installment with code 3 throws.
            if (movimentacaoDto.PagamentosRecebimentos.Any(recebimento => !recebimento.AVista)
                || movimentacaoDto.PagamentosRecebimentos.Count() > 1)
                if (movimentacaoDto.Pessoa.ConsumidorReservadoSistema)
                {
                    if (movimentacaoDto.PagamentosRecebimentos.Any(recebimento =>
                        recebimento.EspeciePagamento.Codigo != 29))
                        if (movimentacaoDto.Pessoa.ConsumidorReservadoSistema)
                            throw new Exception("Existem parcelas à prazo e não informado um cliente cadastrado.");
                }

            // Must follow the check, which inspects the tab's own payments.
            movimentacaoDto.PagamentosRecebimentos = dto.PagamentosRecebimentos;

            return movimentacaoDto;
        }

        /// <summary>
        /// The A4 setting comes first. Otherwise a 58 mm roll uses the narrow report and every
        /// other roll size uses the 79/80 mm report. The two constructors take the margin and the
        /// 40-column flag in opposite order.
        /// </summary>
        private static IRelatorio RetornarImpresso(MovimentacaoDto dto)
        {
            if (ConfiguracaoDto.Saida.ImprimirPreVendaEmFolhaA4.Valor)
                return new RelatorioPreVendaReduzido(dto);

            if (DadosSistema.TamanhoBobina != TamanhoBobina.Mm58)
                return new RelatorioPreVenda79Mm80Mm(dto, DadosSistema.ImprimirItemResumidoEm40Colunas,
                    DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper);
            else
                return new RelatorioPreVenda56Mm57Mm58Mm(dto, DadosSistema.MargemEsquerdaImpressoraNaoFiscal,
                    DadosSistema.ImprimirItemResumidoEm40Colunas, DadosSistema.RollPaper);
        }

        /// <summary>
        /// Follows the same guard, validation and save order as Imprimir, but sends a PDF to a
        /// chosen phone number instead of printing.
        /// </summary>
        public async Task CompartilharWhatsApp()
        {
            if (_imprimindo)
                return;

            try
            {
                _imprimindo = true;

                ValidarPessoa();

                LoaderProcessoService.MostrarLoader("Compartilhando...");

                var dto = RetornarDtoPreenchido();

                if (dto.IsNotNull())
                {
                    var telefone = RetornarNumeroWhatsAppDestinatario(dto);

                    // If the phone dialog is cancelled, this returns without saving. The finally
                    // block still hides the loader and clears the flag.
                    if (telefone.IsNull())
                        return;

                    var arquivoPdf = RetornarArquivoEnvioPdf(dto);

                    var arquivos = new List<DadosArquivoFtp>();

                    if (arquivoPdf.IsNotNull())
                        arquivos.Add(arquivoPdf);

                    #region Compartilhar

                    // Awaited, unlike printing. Send failures are reported in the continuation
                    // inside CompartilharArquivosAsync, so Gravar still runs after them.
                    await CompartilharArquivosAsync(arquivos, telefone);

                    #endregion
                }

                await Gravar();
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
                _imprimindo = false;
            }
        }

        /// <summary>
        /// Loads the person from the service by id and collects candidates in this order: the
        /// WhatsApp phone if it has a number, then all mobiles.
        /// </summary>
        private string RetornarNumeroWhatsAppDestinatario(MovimentacaoDto dto)
        {
            var pessoa = DadosSistema.GetService().Canal<IPessoaModuleService, PessoaDto>(service =>
                service.ObterPessoaPorId(dto.Pessoa.Id));

            List<TelefoneDto> telefones = new List<TelefoneDto>();

            if (!string.IsNullOrEmpty(pessoa.TelefoneWhatsApp.Numero))
                telefones.Add(pessoa.TelefoneWhatsApp);


            telefones.AddRange(pessoa.Celulares);


            // The main phone is added only as a fallback, so the list ends with at least one
            // entry.
            if (!(telefones?.Any() == true))
                telefones.Add(pessoa.TelefonePrincipal);


            // With several entries, for example a WhatsApp phone plus two mobiles, the user picks
            // one from a combo box. That number skips the input dialog below, and dismissing the
            // combo yields null.
            if (telefones.Count > 1)
                return DialogoFactory
                    .MostrarDialogoComboBox("Informe o celular com DDD e número.", "WhatsApp", telefones)
                    ?.Numero;


            string numeroTelefone = string.Empty;

            if (telefones.Count == 1)
                numeroTelefone = telefones.FirstOrDefault().Numero;


            // A single candidate is prefilled in an editable input dialog. Any result other than
            // OK cancels sharing.
            if (DialogoFactory.MostrarDialogoEntradaString(ref numeroTelefone,
                    "WhatsApp",
                    "Informe o celular com DDD e número.", null, false, false, true, numeroTelefone) !=
                MessageBoxResult.OK)
                return null;


            return numeroTelefone;
        }

        private DadosArquivoFtp RetornarArquivoEnvioPdf(MovimentacaoDto dto)
        {
            // A new Guid makes each shared file name unique.
            var nomeArquivo = $"Pré-Venda_{Guid.NewGuid()}.pdf";

            // Uses the same layout choice as printing, so the PDF matches the receipt.
            var relatorio = RetornarImpresso(dto);

            var memoryStream = new MemoryStream();

            // A password is set only when protection is enabled and the cleaned CpfCnpj has at
            // least six characters. The password is what CopiarTexto(6) returns for that string.
            if (ConfiguracaoDto.Geral.ProtegerPdfExportadoComSenha.Valor &&
                HelperString.RemoveCaracteresAlfanumerico(dto.Pessoa.CpfCnpj).Length >= 6)
            {
                relatorio.Processar().ExportToPdf(memoryStream, new PdfExportOptions
                {
                    PasswordSecurityOptions =
                        { OpenPassword = HelperString.RemoveCaracteresAlfanumerico(dto.Pessoa.CpfCnpj).CopiarTexto(6) }
                });
            }
            else
            {
                relatorio.Processar().ExportToPdf(memoryStream);
            }

            // The PDF bytes travel base64-encoded inside the file descriptor, marked as a PDF.
            return DadosArquivoFtp.Criar()
                .ComArquivoEnvio(Objeto<ArquivoEnvio>.Criar.ComNomeArquivo(nomeArquivo)
                    .ComArquivoBase64(Convert.ToBase64String(memoryStream.ToArray())))
                .ComTipoArquivoWhatsApp(TipoArquivoWhatsApp.Pdf)
                .ComTipoArquivoCompartilhando("Pré-venda");
        }

        private async Task CompartilharArquivosAsync(IEnumerable<DadosArquivoFtp> arquivos, string telefone)
        {
            // If a template reference is configured, the message text is fetched by that
            // reference, blocking on Result. Otherwise the general WhatsApp message setting is
            // used.
            var mensagem =
                !HelperString.IsNullOrEmpty(ConfiguracaoDto.Saida.ModeloMensagemPreVenda.Referencia)
                    ? DadosSistema.GetService()
                        .Canal<IMensagemWhatsappModeloModuleService,
                            Task<MensagemWhatsappModeloDto>>(service =>
                                service.ObterPorReferencia(DadosSistema.ConfiguracaoDto?.Saida
                                    ?.ModeloMensagemPreVenda?.Referencia))
                            .Result.Mensagem
                    : DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp.Valor;

            // The send carries the proxy, the server address and the logged company's CpfCnpj
            // along with the phone, files and message.
            await WhatsAppService.Criar()
                .ComProxy(DadosSistema.ObterProxy())
                .ComTelefone(telefone)
                .ComArquivos(arquivos)
                .ComMensagemWhatsApp(mensagem)
                .ComEnderecoServidor(DadosSistema.EnderecoServidorWhatsApp)
                .ComCpfCnpjEmitente(DadosSistema.EmpresaLogada.CpfCnpj)
                .Compartilhar()
                .ContinueWith(task =>
                {
                    // A failure is shown as an exception. On success, any text returned by the
                    // service is shown; otherwise a confirmation naming the phone is shown.
                    if (task.IsFaulted)
                    {
                        HelperException.ShowLastException(task.Exception);
                    }
                    else
                    {
                        if (!string.IsNullOrEmpty(task.Result))
                            DialogoFactory.MostrarDialogoConfirma(
                                task.Result);
                        else
                            DialogoFactory.MostrarDialogoConfirma(
                                $"Compartilhado com sucesso com: {telefone}");
                    }
                });
        }

        /// <summary>
        /// Repeats the installment rule on the form's data, so a plain save without printing is
        /// checked too.
        /// </summary>
        protected override async Task<MovimentacaoDto> Persistir(IFormularioEntity formulario)
        {
            MovimentacaoDto dto = formulario.ToDto<MovimentacaoDto>();

            if (dto.PagamentosRecebimentos.Any(recebimento => !recebimento.AVista)
                || dto.PagamentosRecebimentos.Count() > 1)
                if (dto.Pessoa.ConsumidorReservadoSistema)
                {
                    if (dto.PagamentosRecebimentos.Any(recebimento => recebimento.EspeciePagamento.Codigo != 29))
                        if (dto.Pessoa.ConsumidorReservadoSistema)
                            throw new Exception("Existem parcelas à prazo e não informado um cliente cadastrado.");
                }

            // A non-transient record is updated; a new one is added.
            if (!dto.IsTransient())
                return await Service
                    .Canal<IPreVendaModuleService, Task<MovimentacaoDto>>(service => service.AtualizarAsync(dto));

            return await Service.Canal<IPreVendaModuleService, Task<MovimentacaoDto>>(service =>
                service.AdicionarAsync(dto));
        }

        /// <summary>
        /// Checks the customer, stores the saved result in DtoAtualizado, then starts a fresh form.
        /// Any error is shown as a message only, and the form is then left unchanged.
        /// </summary>
        protected override async Task Gravar()
        {
            try
            {
                ValidarPessoa();

                DtoAtualizado = await Persistir(Formulario as IFormularioEntity);

                await (Formulario as PreVendaFormulario).CriarNova();
            }
            catch (Exception ex)
            {
                DialogoFactory.MostrarDialogoConfirma(ex.Message);
            }
        }

        /// <summary>
        /// Closing is refused while items exist and the user lacks the permission to cancel fiscal
        /// documents.
        /// </summary>
        public override void FecharView()
        {
            var dto = ((FormularioEntity<MovimentacaoDto>) Formulario).ToDto<MovimentacaoDto>();

            if (dto.Itens.Any() &&
                DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida,
                    PermitirCancelarDocumentoFiscal>().IsNull() == true)
                return;


            // An invalid form closes without the confirmation prompt.
            if (!Formulario.Valido)
                DisableConfirmOnClose();

            base.FecharView();
        }

        protected override void CriarFormulario()
        {
            // The form type comes from the view model. The arguments must match that type's
            // constructor in order: document, service, authentication, product search callback,
            // navigation callback and scale service.
            Formulario = Activator.CreateInstance(ViewModel.ObterTipoFormulario(), ViewModel.MovimentacaoDto,
                Service, AutenticacaoService, new Action<string, Action<ProdutoServicoEmpresaDto>>(PesquisarProdutoServico),
                new Action<ISelecaoCommandParameter, Action>(Navegar), _balancaService) as IFormulario;
        }
    }
}
