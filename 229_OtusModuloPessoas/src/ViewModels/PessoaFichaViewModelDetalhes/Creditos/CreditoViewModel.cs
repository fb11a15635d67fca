/*
 * Drives a customer's credit tab. It loads the customer's credit and debit items on a background
 * thread, totals them, and offers commands to zero the credit, add a manual credit, print a
 * receipt and generate a receivable for an item already posted. Listing, zeroing, adding and
 * generating go through delegates given to the constructor, while person refresh and installment
 * updates go through the service channel. When a change returns a credit tied to an installment,
 * the settlement view opens and a one-shot ParametroInformado handler later confirms or cancels
 * that installment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Application.Main.Dto.Financeiros.PagamentosRecebimentos;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Pessoas.Reports;
using Prism.Regions;
using LoaderProcessoService = Otus.Infraestrutura.Models.LoaderProcessoService;

namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Creditos
{
    public class CreditoViewModel : ViewModelDtoBase<PessoaDto>
    {
        #region Atributo(s)

        /// <summary>
        /// View name passed to _navigation.Navegar to open settlement of the credit's installments.
        /// </summary>
        private const string ViewQuitacaoRecebimento = "QuitacaoRecebimentoFichaView";

        /// <summary>
        /// Listing and zeroing take the person Id. Generating and adding return the resulting item,
        /// whose ParcelaReferencia decides whether settlement is opened.
        /// </summary>
        private readonly Func<string, IEnumerable<ItemCreditoDebitoClienteDto>> _obterItensCreditoDebitoCliente;
        private readonly Func<string, Task> _zerarCreditoCliente;
        private readonly Func<ItemCreditoDebitoClienteDto, ItemCreditoDebitoClienteDto> _gerarRecebimentoCreditoCliente;
        private readonly Func<ItemCreditoDebitoClienteDto, Task<ItemCreditoDebitoClienteDto>> _adicionarCreditoCliente;
        private readonly IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        private readonly NavigationBase _navigation;
        /// <summary>
        /// Credit whose installment was sent to settlement. It is set just before navigating and
        /// cleared by OnRetornoQuitacao when the view reports back.
        /// </summary>
        private ItemCreditoDebitoClienteDto _creditoAguardandoQuitacao;

        #endregion

        #region Construtor(es)

        public CreditoViewModel(PessoaDto dto, Func<string, IEnumerable<ItemCreditoDebitoClienteDto>> obterItensCreditoDebitoCliente, Func<string, 
            Task> zerarCreditoCliente, Func<ItemCreditoDebitoClienteDto, ItemCreditoDebitoClienteDto> gerarRecebimentoCreditoCliente, 
            Func<ItemCreditoDebitoClienteDto, Task<ItemCreditoDebitoClienteDto>> adicionarCreditoCliente, IImpressoraNaoFiscalService impressoraNaoFiscalService, 
            NavigationBase navigation)
            : base(dto)
        {
            _obterItensCreditoDebitoCliente = obterItensCreditoDebitoCliente;
            _zerarCreditoCliente = zerarCreditoCliente;
            _gerarRecebimentoCreditoCliente = gerarRecebimentoCreditoCliente;
            _adicionarCreditoCliente = adicionarCreditoCliente;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            _navigation = navigation;
            // Each command is gated by its Pode predicate. Zerar and Adicionar return tasks, so
            // they use AsyncCommand.
            this.ZerarCommand = new AsyncCommand(this.Zerar, this.PodeZerar);
            this.AdicionarCommand = new AsyncCommand(this.Adicionar, this.PodeAdicionar);
            this.ImprimirCommand = new DelegateCommand(this.Imprimir, this.PodeImprimir);
            this.GerarRecebimentoCommand = new DelegateCommand(this.GerarRecebimentoCreditoJaLancado, this.PodeGerarRecebimento);
        }


        #endregion

        #region Método(s)

        private void Imprimir()
        {
            try
            {
                //Solicitar tipo de impressão
                var tiposImpressao = new List<KeyValuePair<int, string>>
                {
                    new KeyValuePair<int, string>(0, "Folha A4"),
                    new KeyValuePair<int, string>(1, "Não fiscal 80mm")
                };

                // The Key of the returned pair selects the format. A key other than 0 or 1 matches
                // no case, and nothing is printed.
                var tipoImpressaoSelecionado = DialogoFactory.MostrarDialogoComboBox("Formato de impressão", "Imprimir", tiposImpressao, "Value");
                switch (tipoImpressaoSelecionado.Key)
                {
                    //Folha A4
                    case 0:
                    {
                        // A4 receipt built from the current total and the person's document text,
                        // opened in a preview dialog.
                        var relatorio = new Comprovante(this.TotalCredito, this.Dto.NomeDocumentoToText);
                        relatorio.Processar().ShowPreviewDialog();
                    }
                        break;
                    //Impressora não fiscal 80mm
                    case 1:
                    {
                        // 40-column layout for the 80mm printer, sent straight to the non-fiscal
                        // printer service.
                        var relatorio = new Comprovante40Colunas(this.TotalCredito, this.Dto.NomeDocumentoToText);
                        _impressoraNaoFiscalService.Imprimir(relatorio);
                    }
                        break;
                }
            }
            catch (Exception exception)
            {
                HelperException.ShowLastException(exception);
            }
        }

        private bool PodeImprimir()
        {
            // Only a positive total can be printed. Zero or negative totals disable the command.
            return this.TotalCredito > 0;
        }

        private bool PodeAdicionar()
        {
            return DadosSistema.VerificarPermissao<Pessoa, PermitirAdicionarCreditoManual>();
        }

        private async Task Adicionar()
        {
            var valor = 0m;
            // If the dialog is not confirmed with OK, nothing is added.
            if (DialogoFactory.MostrarDialogoEntradaDecimal(ref valor, "Valor", "Informe o valor do crédito que deseja adicionar") != MessageBoxResult.OK)
            {
                return;
            }

            // Zero and negative amounts are refused before the text fields are asked for.
            if (valor <= 0)
            {
                DialogoFactory.MostrarDialogoConfirma("Informe um valor maior que zero para adicionar o crédito.");
                return;
            }

            // Description and document come prefilled with suggestions. Observation starts blank.
            var descricaoRecebimento = new CampoTextoDialogo("Descrição", DescricaoRecebimentoSugerida);
            var documentoRecebimento = new CampoTextoDialogo("Documento", DocumentoRecebimentoSugerido);
            var observacao = new CampoTextoDialogo("Observação");
            if (!DialogoFactory.MostrarDialogoCampos("Crédito manual", new[] { descricaoRecebimento, documentoRecebimento, observacao }))
            {
                return;
            }

            try
            {
                // Text answers are made null-safe and trimmed. GerarRecebimento holds the yes/no
                // answer to whether the customer paid, asked while the object is built.
                var dto = new ItemCreditoDebitoClienteDto
                {
                    Cancelado = false,
                    Manual = true,
                    Valor = valor,
                    Origem = "Inclusão manual",
                    PessoaReferencia = this.Dto.Id,
                    Observacao = HelperString.ToStringEmptyWhenNull(observacao.Valor).Trim(),
                    DescricaoRecebimento = HelperString.ToStringEmptyWhenNull(descricaoRecebimento.Valor).Trim(),
                    Documento = HelperString.ToStringEmptyWhenNull(documentoRecebimento.Valor).Trim(),
                    GerarRecebimento = DialogoFactory.MostrarDialogoSimNao("O cliente pagou por este crédito?") == MessageBoxResult.Yes
                };

                // After the add completes, Versao is refreshed and the list reloaded. Settlement
                // opens only if the returned credit references an installment.
                var credito = await _adicionarCreditoCliente(dto);
                this.AtualizarVersaoPessoa();
                this.ProjectedAsViewModel();
                this.NavegarParaQuitacao(credito);
            }
            catch (Exception exception)
            {
                HelperException.ShowLastException(exception);
            }
        }

        private bool PodeZerar()
        {
            // Any nonzero total, negative included, enables zeroing, but only with the permission.
            return this.TotalCredito != 0 && DadosSistema.VerificarPermissao<Pessoa, PermitirZerarTotalCreditoDevolucoes>();
        }

        private Task Zerar()
        {
            if (DialogoFactory.MostrarDialogoSimNao("Deseja zerar o crédito deste cliente?") != MessageBoxResult.Yes)
            {
                return Task.CompletedTask;
            }

            LoaderProcessoService.EsconderLoader();
            // Errors from zeroing are passed to ShowLastException in a continuation rather than
            // thrown through the command.
            return _zerarCreditoCliente(this.Dto.Id).ContinueWith(task => HelperException.ShowLastException(task.Exception));
        }

        private bool PodeGerarRecebimento()
        {
            // Only a selected item that has MovimentoConta false, is not cancelled and has a
            // positive value can generate a receivable.
            return HelperObject.IsNotNull(this.Itens.ItemSelecionado) && !this.Itens.ItemSelecionado.MovimentoConta
                && !this.Itens.ItemSelecionado.Cancelado && this.Itens.ItemSelecionado.Valor > 0;
        }

        private static string DescricaoRecebimentoSugerida => "Crédito gerado manualmente";

        /// <summary>
        /// "CRE" followed by today's day, month and four-digit year, with no separators.
        /// </summary>
        private static string DocumentoRecebimentoSugerido => string.Format("CRE{0:ddMMyyyy}", DateTime.Now);

        private void GerarRecebimentoCreditoJaLancado()
        {
            //Gerar recebimento de crédito já lançado e informar que será quitado
            try
            {
                // The selected item is edited in place below. PodeGerarRecebimento has already
                // ensured it exists.
                var itemSelecionado = this.Itens.ItemSelecionado;
                var descricaoRecebimento = new CampoTextoDialogo("Descrição", DescricaoRecebimentoSugerida);
                var documentoRecebimento = new CampoTextoDialogo("Documento", DocumentoRecebimentoSugerido);
                // Observation starts from the item's current text, unlike Adicionar, where it
                // starts blank.
                var observacao = new CampoTextoDialogo("Observação", itemSelecionado.Observacao);
                if (!DialogoFactory.MostrarDialogoCampos("Crédito manual", new[] { descricaoRecebimento, documentoRecebimento, observacao }))
                {
                    return;
                }

                itemSelecionado.DescricaoRecebimento = HelperString.ToStringEmptyWhenNull(descricaoRecebimento.Valor).Trim();
                itemSelecionado.Documento = HelperString.ToStringEmptyWhenNull(documentoRecebimento.Valor).Trim();
                itemSelecionado.Observacao = HelperString.ToStringEmptyWhenNull(observacao.Valor).Trim();
                itemSelecionado.GerarRecebimento = true;

                // A synchronous call. The list is not reloaded here; OnRetornoQuitacao reloads it
                // once settlement reports back.
                var credito = _gerarRecebimentoCreditoCliente(itemSelecionado);
                this.AtualizarVersaoPessoa();
                this.NavegarParaQuitacao(credito);
            }
            catch (Exception exception)
            {
                HelperException.ShowLastException(exception);
            }
        }

        private void NavegarParaQuitacao(ItemCreditoDebitoClienteDto credito)
        {
            // Credits without an installment reference need no settlement.
            if (HelperObject.IsNull(credito) || HelperString.IsNullOrEmpty(credito.ParcelaReferencia))
            {
                return;
            }

            // Loads the referenced installment by Id. If none comes back, the view is not opened.
            var parcelas = HelperIEnumerable.ToListEmptyWhenNull(DadosSistema.GetService().Canal<IRecebimentoModuleService, IEnumerable<PagamentoRecebimentoDto>>(service => service.ObterPorId(new[] { credito.ParcelaReferencia })));
            if (!parcelas.Any())
            {
                return;
            }

            // The credit is stored and the handler subscribed before navigating, so the handler
            // can see which credit it concerns.
            _creditoAguardandoQuitacao = credito;
            _navigation.ParametroInformado += OnRetornoQuitacao;
            // The installments are passed with ValoresTravados set to true, and the navigation
            // callback does nothing.
            _navigation.Navegar(ViewQuitacaoRecebimento, resultado => { }, new NavigationParameters { { "Parcelas", parcelas }, { "ValoresTravados", true } });
        }

        private void OnRetornoQuitacao(object sender, NavigationParameters parametros)
        {
            // Unsubscribing first makes the handler run once per navigation, so later events from
            // the shared navigation are ignored.
            _navigation.ParametroInformado -= OnRetornoQuitacao;
            // The pending credit is taken and cleared. A null here means no settlement was
            // waiting, and nothing is done.
            var credito = _creditoAguardandoQuitacao;
            _creditoAguardandoQuitacao = null;
            if (HelperObject.IsNull(credito))
            {
                return;
            }

            // A missing value, or one of another type, becomes null through the as cast and then
            // an empty list, which leads to cancellation below.
            var parcelasQuitadas = HelperIEnumerable.ToListEmptyWhenNull(parametros["ParcelasQuitadas"] as IEnumerable<PagamentoRecebimentoDto>);
            // If the credit's ParcelaReferencia is among the settled installments, its account
            // movement is updated. Otherwise that installment is cancelled.
            if (parcelasQuitadas.Any(x => x.Id.Equals(credito.ParcelaReferencia)))
            {
                DadosSistema.GetService().Canal<IPessoaModuleService, Task>(service => service.AtualizarMovimentoContaCreditosCliente(credito.Id));
            }
            else
            {
                DadosSistema.GetService().Canal<IPessoaModuleService, Task>(service => service.CancelarParcelaCreditoCliente(credito.ParcelaReferencia));
            }

            // The person's version and the item list are refreshed after either outcome.
            this.AtualizarVersaoPessoa();
            this.ProjectedAsViewModel();
        }

        private void AtualizarVersaoPessoa()
        {
            // Only Versao is copied from the stored person. A PessoaDtoNull result leaves the Dto
            // unchanged.
            var pessoa = DadosSistema.GetService().Canal<IPessoaModuleService, PessoaDto>(service => service.ObterPessoaPorId(this.Dto.Id));
            if (HelperObject.IsNot<PessoaDtoNull>(pessoa))
            {
                this.Dto.Versao = pessoa.Versao;
            }
        }

        #endregion

        #region Propriedade(s)

        public Lista<ItemCreditoDebitoClienteDto> Itens
        {
            get { return this.GetProperty(() => this.Itens); }
            set { this.SetProperty(() => this.Itens, value); }
        }

        public decimal TotalCredito
        {
            get { return this.GetProperty(() => this.TotalCredito); }
            set { this.SetProperty(() => this.TotalCredito, value); }
        }

        #endregion

        #region Sobrescrita(s)

        public override void ProjectedAsViewModel()
        {
            // The loader is shown here and hidden in the finally block, whether loading succeeds
            // or fails.
            LoaderProcessoService.MostrarLoader("Processando...");

            // Items are fetched on a new thread so the UI stays responsive. Property changes are
            // sent back to the main thread.
            new Thread(() =>
            {
                try
                {
                    var itens = _obterItensCreditoDebitoCliente(this.Dto.Id);
                    ThreadPrincipal.Executar(() =>
                    {
                        // A fresh list replaces the old one instead of clearing it.
                        this.Itens = new Lista<ItemCreditoDebitoClienteDto>();
                        this.Itens.Adicionar(itens);
                        // The total sums every item's Valor, so negative values lower it: items of
                        // 50 and -20 give 30.
                        this.TotalCredito = itens.Sum(item => item.Valor);
                    });
                }
                catch (Exception exception)
                {
                    ThreadPrincipal.Executar(() => HelperException.ShowLastException(exception));
                }
                finally
                {
                    // The first item, if any, is selected, so the receivable command can be
                    // evaluated without a user click.
                    this.Itens.ItemSelecionado = this.Itens.Itens.FirstOrDefault();
                    ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
                }
            }).Start();
        }

        public ICommand ZerarCommand { get; set; }
        public ICommand AdicionarCommand { get; set; }
        public ICommand ImprimirCommand { get; set; }
        public ICommand GerarRecebimentoCommand { get; set; }

        /// <summary>
        /// There are no fields to validate, so the tab is always valid.
        /// </summary>
        public override bool Valido => true;

        public override void Dispose()
        {
            // Removes the handler in case settlement is still pending when the view model is
            // disposed.
            _navigation.ParametroInformado -= OnRetornoQuitacao;
            this.Itens.Dispose();
            base.Dispose();
        }

        #endregion
    }
}
