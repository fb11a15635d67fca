/*
 * Drives the screen for updating an existing pre-sale: it prints or shares the sale as a PDF over
 * WhatsApp, then saves it and resets the form to a new one. Imprimir and CompartilharWhatsApp
 * follow the same steps. They set _imprimindo, check the customer, build the dto from the selected
 * tab, produce the report and finally call Gravar. Gravar checks the customer again, calls
 * Persistir and then CriarNova on the form. While _imprimindo is set, PodeGravar and
 * PodeImprimirCompartilharWhatsApp both return false, so saving and a second print or share are
 * blocked until the finally block clears the flag.
 */
using DevExpress.Mvvm;
using DevExpress.Xpf.Core.ConditionalFormatting;
using MelriRa.Application.Main.Dto.Auxiliares;
using MelriRa.Application.Main.Dto.Auxiliares.MensagensWhatsappModelo;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo.Movimentacoes;
using MelriRa.Domain.Main;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ImpressoraFiscal;
using MelriRa.Infrastructure.Crosscutting.ImpressoraFiscal.Adapter.ImpressoraPLUg;
using MelriRa.Infrastructure.Crosscutting.ImpressoraFiscal.Dto;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp;
using MelriRa.Infrastructure.Crosscutting.Service.ApiZenrizoWhatsApp.Classes;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Modulo.Movimentacoes.Base.ViewModels;
using Otus.Modulo.Movimentacoes.Base.ViewModels.FichaVendedor;
using Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Item;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.PreVenda.Cancelar;
using Otus.Modulo.Movimentacoes.Saidas.ViewModels.PreVenda.Servicos;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.PreVenda
{
    public class PreVendaFichaAtualizarViewModel : FichaMovimentacaoBase<PreVendaViewModel, IPreVendaModuleService>
    {
        private readonly IBalancaService _balancaService;
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        /// <summary>
        /// Re-entry guard shared by Imprimir and CompartilharWhatsApp; it also makes both command
        /// can-execute checks and PodeGravar return false while set.
        /// </summary>
        private bool _imprimindo;

        public PreVendaFichaAtualizarViewModel(IWService service, IAutenticacaoService autenticacaoService, INotificacao notificacao, IBalancaService balancaService, IImpressoraNaoFiscalService impressoraNaoFiscalService) : base(string.Empty, service, autenticacaoService, notificacao)
        {
            _balancaService = balancaService;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            _imprimindo = false;

            // Both commands share one can-execute predicate, so printing and sharing are enabled
            // and disabled together.
            ImprimirCommand = new AsyncCommand(Imprimir, PodeImprimirCompartilharWhatsApp);
            CompartilharWhatsAppCommand = new AsyncCommand(CompartilharWhatsApp, PodeImprimirCompartilharWhatsApp);
        }

        protected override bool PodeGravar()
        {
            // While a print or share is running, saving is refused so Gravar cannot be triggered a
            // second time from the UI.
            if (!_imprimindo)
            {
                var formulario = Formulario as FormularioEntity<MovimentacaoDto>;

                // When pre-sale payment is enabled in configuration, the selected tab's payment
                // must be valid. A missing tab or payment makes the comparison with true fail, so
                // saving is refused.
                if (DadosSistema.ConfiguracaoDto.Saida.UtilizarPagamentoNaPreVenda.Valor &&
                    formulario?.ViewModelAbaSelecionada.To<PreVendaViewModel>()?.Pagamento?.Valido != true)
                    return false;
                
                // Saving also needs at least one item; a null anywhere along the chain counts as
                // no items.
                return formulario?.ViewModelAbaSelecionada.To<PreVendaViewModel>()?.ListaItens?.Itens?.Itens?.Any() == true;
            }

            return false;
        }

        private bool PodeImprimirCompartilharWhatsApp()
        {
            try
            {
                var formulario = Formulario as FormularioEntity<MovimentacaoDto>;

                // Looks for the pre-sale tab among all tabs rather than the selected one, so the
                // commands stay available while another tab is in front.
                var abaPreVenda = formulario?.Abas.FirstOrDefault(x => x is PreVendaAbaViewModel);

                if (abaPreVenda.IsNull()) return false;

                var viewModel = abaPreVenda.ViewModel as PreVendaViewModel;

                // Enabled only when not busy, the view model allows printing, the payment panel is
                // hidden, and the system is either not PAF or is PAF-NFC-e.
                return !_imprimindo &&
                        !viewModel.IsNull() &&
                        viewModel.PodeImprimir() &&
                        (!DadosSistema.IsPaf || DadosSistema.IsPafNfce) &&
                        !viewModel.MostrarPainelPagamento;
            }
            catch (Exception)
            {
                // Any exception while evaluating disables the commands instead of surfacing to the
                // command infrastructure.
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
                // Runs before the loader is shown; a rejected customer jumps to the catch, and the
                // finally block still clears the flag.
                ValidarPessoa();

                LoaderProcessoService.MostrarLoader("Imprimindo...");

                var dto = RetornarDtoPreenchido();
                if (dto.IsNotNull())
                {
                    // The report is built once and reused for every copy.
                    var impresso = RetornarImpresso(dto);

                    // Seta a quantidade de vias ou 1 caso o valor seja 0
                    var numeroVias = DadosSistema.ConfiguracaoDto.Saida.NumeroViasPreVenda.Valor;
                    // Example: a configured value of 3 prints three copies in the loop below, and
                    // 0 prints one.
                    if (numeroVias == 0) numeroVias = 1;

                    // Printing runs on a separate task that is not awaited, so Gravar below starts
                    // without waiting for the copies to finish.
                    Task.Factory.StartNew(() =>
                    {
                        for (int i = 0; i < numeroVias; i++)
                        {
                            _impressoraNaoFiscalService.Imprimir(impresso);
                        }
                    });
                }

                // Saving happens even when no dto was produced; Gravar reports its own errors in a
                // dialog rather than throwing here.
                await Gravar();
            }
            catch (Exception e)
            {
                e.ShowLastException();
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
                _imprimindo = false;
            }
        }

        /// <summary>
        /// Public and also called by Gravar, so on the print and share paths the customer is
        /// checked twice. It does nothing when configuration allows pre-sales to the
        /// system-reserved consumer customer.
        /// </summary>
        public void ValidarPessoa()
        {
            if (DadosSistema.ConfiguracaoDto.Saida.PermitirPreVendaComClienteConsumidor.Valor)
                return;

            var dto = Formulario.To<IFormularioEntity>().ToDto<MovimentacaoDto>();

            if (dto?.Pessoa?.ConsumidorReservadoSistema == true)
                throw new Exception("Informe um cliente cadastrado.");
        }

        /// <summary>
        /// Builds the dto used for printing and sharing from the selected tab's dto, with its
        /// payments replaced by those taken from the form.
        /// </summary>
        private MovimentacaoDto RetornarDtoPreenchido()
        {
            var formulario = Formulario as FormularioEntity<MovimentacaoDto>;
            var dto = formulario?.ToDto<MovimentacaoDto>();
            var dtoPreenchido = (formulario?.ViewModelAbaSelecionada.To<PreVendaViewModel>()?.Dto as MovimentacaoDto);

            // Instalment rule checked on the tab dto's payments before they are replaced. A
            // non-cash payment or more than one payment, with the reserved consumer customer,
            // throws if any payment's species code differs from 29. Persistir applies a similar
            // rule using due dates instead of the AVista flag.
            if (dtoPreenchido.PagamentosRecebimentos.Any(recebimento => !recebimento.AVista) || dtoPreenchido.PagamentosRecebimentos.Count() > 1)
                if (dtoPreenchido.Pessoa.ConsumidorReservadoSistema)
                    if (dtoPreenchido.PagamentosRecebimentos.Any(recebimento => recebimento.EspeciePagamento.Codigo != 29))
                        throw new Exception("Existem parcelas à prazo e não informado um cliente cadastrado.");

            // The form's payment list replaces the tab's, so the report reflects the payments the
            // form holds.
            dtoPreenchido.PagamentosRecebimentos = dto.PagamentosRecebimentos;

            return dtoPreenchido;
        }

        /// <summary>
        /// Chooses the layout from configuration: A4 uses the reduced report; otherwise the receipt
        /// roll width picks the 79/80 mm or the 56/57/58 mm layout. The last two constructors take
        /// the column and margin arguments in different orders.
        /// </summary>
        private static IRelatorio RetornarImpresso(MovimentacaoDto dto)
        {
            if (DadosSistema.ConfiguracaoDto.Saida.ImprimirPreVendaEmFolhaA4.Valor)
                return new Infraestrutura.Reports.PreVenda.RelatorioPreVendaReduzido(dto);
            else
            {
                if (DadosSistema.TamanhoBobina != TamanhoBobina.T56Mm)
                    return new Infraestrutura.Reports.PreVenda.RelatorioPreVenda79Mm80Mm(dto, DadosSistema.ImprimirItemResumidoEm40Colunas, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.RollPaper);
                else
                    return new Infraestrutura.Reports.PreVenda.RelatorioPreVenda56Mm57Mm58Mm(dto, DadosSistema.MargemEsquerdaImpressoraNaoFiscal, DadosSistema.ImprimirItemResumidoEm40Colunas, DadosSistema.RollPaper);
            }
        }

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

                    // If the phone dialog is cancelled, the method returns here, so nothing is
                    // shared and Gravar is not called, though the finally block still runs.
                    if (telefone.IsNull()) return;

                    var arquivos = new List<DadosArquivoFtp>();

                    var arquivoPdf = RetornarArquivoEnvioPdf(dto);
                    if (arquivoPdf.IsNotNull())
                        arquivos.Add(arquivoPdf);
                    
                    // Failures inside the share are handled by the continuation in
                    // CompartilharArquivosAsync, so they do not reach the catch below and Gravar
                    // still runs.
                    await CompartilharArquivosAsync(arquivos, telefone);
                }

                await Gravar();
            }
            catch (Exception e)
            {
                e.ShowLastException();
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();

                _imprimindo = false;
            }
        }

        /// <summary>
        /// Gathers candidate numbers in this order: the WhatsApp number if it has digits, then
        /// every mobile number. The principal phone is used only when that list is empty. Example:
        /// WhatsApp number plus two mobiles gives three entries and a combo box; one entry opens a
        /// text prompt prefilled with it.
        /// </summary>
        private string RetornarNumeroWhatsAppDestinatario(MovimentacaoDto dto)
        {
            var pessoaDto = DadosSistema.GetService().Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(dto.Pessoa.Id));

            var celulares = new List<TelefoneDto>();

            if (!string.IsNullOrEmpty(pessoaDto.TelefoneWhatsApp.Numero))
                celulares.Add(pessoaDto.TelefoneWhatsApp);

            celulares.AddRange(pessoaDto.Celulares);

            if (!celulares.Any())
                celulares.Add(pessoaDto.TelefonePrincipal);

            if (celulares.Count > 1)
            {
                var telefoneSelecionado = DialogoFactory.MostrarDialogoComboBox("Informe o celular com DDD e número.", "WhatsApp", celulares, "ToText", true);

                // A cancelled combo selection yields null, which the caller treats as no
                // recipient.
                return telefoneSelecionado?.Numero;
            }

            var telefone = string.Empty;

            if (celulares.Count == 1)
                telefone = celulares.FirstOrDefault().Numero;

            // The user can edit the prefilled number; anything other than OK returns null.
            if (DialogoFactory.MostrarDialogoEntradaString(ref telefone, "WhatsApp", "Informe o celular com DDD e número.",
                    null) != MessageBoxResult.OK)
                return null;

            return telefone;
        }

        private DadosArquivoFtp RetornarArquivoEnvioPdf(MovimentacaoDto dto)
        {
            // A GUID in the name keeps each exported file name distinct.
            var nomeArquivo = $"Pré-Venda_{Guid.NewGuid()}.pdf";

            var impresso = RetornarImpresso(dto);

            var stream = new MemoryStream();

            // The PDF is password-protected only when configuration asks for it and the customer's
            // CPF/CNPJ has at least six characters after RemoveCaracteresAlfanumerico. The open
            // password is CopiarTexto(6) applied to that cleaned value. Example: a five-character
            // value falls through to the unprotected export.
            if(DadosSistema.ConfiguracaoDto.Geral.ProtegerPdfExportadoComSenha.Valor &&
               dto.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().Length >= 6)
                impresso.Processar().ExportToPdf(stream, new DevExpress.XtraPrinting.PdfExportOptions
                    {PasswordSecurityOptions = {OpenPassword = dto.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().CopiarTexto(6)}});
            else
                impresso.Processar().ExportToPdf(stream);

            // The stream's buffer is sent Base64-encoded as the file content.
            var arquivoEnvio = Objeto<ArquivoEnvio>.Criar
                                .ComNomeArquivo(nomeArquivo)
                                .ComArquivoBase64(Convert.ToBase64String(stream.GetBuffer()));

            return DadosArquivoFtp.Criar().ComArquivoEnvio(arquivoEnvio).ComTipoArquivoWhatsApp(TipoArquivoWhatsApp.PDF)
                .ComTipoArquivoCompartilhando("Pré-venda");
        }

        private async Task CompartilharArquivosAsync(IEnumerable<DadosArquivoFtp> arquivos, string telefone)
        {
            // With no template reference configured, the default WhatsApp message from
            // configuration is used. Otherwise the template is fetched by reference and the call
            // blocks on .Result until it returns.
            var mensagem = HelperString.IsNullOrEmpty(DadosSistema.ConfiguracaoDto.Saida.ModeloMensagemPreVenda.Referencia)
                ? DadosSistema.ConfiguracaoDto?.Auxiliar?.MensagemWhatsApp.Valor
                : DadosSistema.GetService().Canal<IMensagemWhatsappModeloModuleService, Task<MensagemWhatsappModeloDto>>(service =>
                    service.ObterPorReferencia(DadosSistema.ConfiguracaoDto?.Saida?.ModeloMensagemPreVenda?.Referencia)).Result.Mensagem;

            await WhatsAppService.Criar()
                .ComProxy(DadosSistema.ObterProxy())
                .ComTelefone(telefone)
                .ComArquivos(arquivos)
                .ComMensagemWhatsApp(mensagem)
                .ComEnderecoServidor(DadosSistema.EnderecoServidorWhatsApp)
                .ComCpfCnpjEmitente(DadosSistema.EmpresaLogada.CpfCnpj)
                .Compartilhar().ContinueWith(task =>
                {
                    // A faulted share shows the exception and ends the continuation, so the
                    // awaiting caller completes normally.
                    if (task.IsFaulted)
                    {
                        task.Exception.ShowLastException();
                        return;
                    }

                    // A non-empty result string is shown as-is; an empty one means success and
                    // shows the phone number it was sent to.
                    if (!string.IsNullOrEmpty(task.Result))
                        MelriRa.Infrastructure.Crosscutting.Mvvm.DialogoFactory.MostrarDialogoConfirma(task.Result,
                            HorizontalAlignment: HorizontalAlignment.Center);
                    else
                        MelriRa.Infrastructure.Crosscutting.Mvvm.DialogoFactory.MostrarDialogoConfirma(
                            $"Compartilhado com sucesso com: {telefone}",
                            HorizontalAlignment: HorizontalAlignment.Center);
                });
        }

        protected override async Task<MovimentacaoDto> Persistir(IFormularioEntity formulario)
        {
            var dto = formulario.ToDto<MovimentacaoDto>();

            // Due dates in the past are moved to today before saving; for example, a payment due
            // yesterday is saved as due today.
            foreach (var recebimento in dto.PagamentosRecebimentos)
            {
                if (recebimento.DataVencimento.Date < DateTime.Today.Date)
                    recebimento.DataVencimento = DateTime.Today;
            }

            // Rejects instalment sales to the reserved consumer: any payment due on a day other
            // than its inclusion day, or more than one payment, throws if any payment's species
            // code differs from 29. This runs after the date adjustment, so a past due date equal
            // to today's inclusion day no longer counts.
            if(dto.PagamentosRecebimentos.Any(recebimento => !recebimento.DataVencimento.Date.Equals(recebimento.DataInclusao.Date)) ||
                dto.PagamentosRecebimentos.Count() > 1)
                if (dto.Pessoa.ConsumidorReservadoSistema)
                    if (dto.PagamentosRecebimentos.Any(recebimento => recebimento.EspeciePagamento.Codigo != 29))
                        throw new Exception("Existem parcelas à prazo e não informado um cliente cadastrado.");

            return await Service.Canal<IPreVendaModuleService, Task<MovimentacaoDto>>(service => service.AtualizarAsync(dto));
        }

        protected override async Task Gravar()
        {
            try
            {
                ValidarPessoa();

                // Persistence errors, including the checks in Persistir and ValidarPessoa, are
                // shown as a message dialog and not rethrown, so callers continue to their finally
                // blocks.
                DtoAtualizado = await Persistir(Formulario as IFormularioEntity);
                // After a successful save, the form is reset for a new pre-sale; on failure the
                // current data stays on screen.
                await (Formulario as PreVendaFormulario).CriarNova();
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message, HorizontalAlignment: HorizontalAlignment.Center);
            }
        }

        public override void FecharView()
        {
            var dto = (Formulario as FormularioEntity<MovimentacaoDto>).ToDto<MovimentacaoDto>();

            // When the sale has items and the user lacks the permission to cancel fiscal
            // documents, the close request is ignored and the view stays open.
            if (dto.Itens.Any() && DadosSistema.AutenticacaoService.Instancia.VerificarPermissao<MovimentacaoSaida, PermitirCancelarDocumentoFiscal>().IsNull())
                return;

            // For an invalid form, the confirmation on close is disabled before the base close
            // runs.
            if (!Formulario.Valido)
                DisableConfirmOnClose();

            base.FecharView();
        }

        protected override void CriarFormulario()
        {
            // The form type is supplied by the view model and created through reflection, so these
            // arguments must match one of its constructors in order and type. The delegate casts
            // fix the parameter types that constructor selection matches against.
            Formulario = Activator.CreateInstance(ViewModel.ObterTipoFormulario(), 
                (ViewModel as PreVendaViewModel)?.MovimentacaoDto, Service, AutenticacaoService, (Action<string, Action<ProdutoServicoEmpresaDto>>)PesquisarProdutoServico,
                (Action<ISelecaoCommandParameter, Action>)Navegar, 
                _balancaService) as IFormulario;
        }

        public ICommand ImprimirCommand { get; set; }

        public ICommand CompartilharWhatsAppCommand { get; set; }
    }
}
