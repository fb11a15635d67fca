/*
 * Backs a boleto management screen. Its commands act on the boletos and the bank account picked in
 * the "possible remessa" tab of a child form. Every command's CanExecute and Execute first call
 * RetornarBoletoPossivelRemessaDetalheViewModel, which finds that tab and, as a side effect,
 * caches the tab's selected account in _contaSelecionada; the availability predicates then read
 * that cached account. The actions call backend services through DadosSistema.GetService().Canal
 * and usually refresh the tab with Pesquisar afterwards. Remessa generation and return-file
 * reading are handed to builders, which get callbacks for refreshing, persisting processed boletos
 * and showing a summary; summaries are shown by navigating to ResumoView.
 */
namespace Otus.Modulo.GestaoBoletos.ViewModels
{
    using Infraestrutura.Models;
    using Infraestrutura.ViewModels;
    using Interfaces;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;
    using System.Windows.Input;
    using BoletoDetalhesViewModel;
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
    using MelriRa.Application.Main.Dto.Financeiros.Boleto;
    using MelriRa.Application.Main.Dto.Financeiros.CentrosCusto;
    using MelriRa.Application.Main.Dto.Financeiros.Contas;
    using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;
    using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
    using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
    using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;
    using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.EspeciesPagamento;
    using MelriRa.Infrastructure.Crosscutting.Enum;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Service;
    using Prism.Regions;
    using Views;
    using BoletoDto = MelriRa.Application.Main.Dto.Financeiros.Boleto.BoletoDto;

    public class GestaoBoletoPrincipalViewModel : BaseMinimizar
    {
        #region Constructors

        /// <summary>
        /// Transmission code that marks remessa/retorno file exchange; it is compared with the
        /// account's boleto transmission type and with the transmission types of the account's
        /// bank.
        /// </summary>
        private const int CodigoTransmissaoRemessaRetorno = 1;
        private readonly IModoFuncionamentoService _modoFuncionamentoService;
        private readonly IExecutarProcessoService _executarProcessoService;
        /// <summary>
        /// Account cached by RetornarBoletoPossivelRemessaDetalheViewModel and
        /// ProcessarArquivoRetorno; it stays unset until the tab has been found once, and it is
        /// also used to restore the account selection after navigation.
        /// </summary>
        private ContaDto _contaSelecionada;

        /// <summary>
        /// Most commands take the command parameter and later pass it to RetornarItensSelecionados
        /// to get the boletos to act on; ProcessarArquivoRetornoCommand takes no parameter because
        /// it works on the selected account only.
        /// </summary>
        public GestaoBoletoPrincipalViewModel(IModoFuncionamentoService modoFuncionamentoService, IExecutarProcessoService executarProcessoService)
        {
            this._modoFuncionamentoService = modoFuncionamentoService;
            this._executarProcessoService = executarProcessoService;
            this.GerarArquivoRemessaCommand = new DelegateCommand<object>(this.GerarArquivoRemessa, this.PodeGerarArquivoRemessa);
            this.ProcessarArquivoRetornoCommand = new DelegateCommand(this.ProcessarArquivoRetorno, this.PodeProcessarArquivoRetorno);
            this.AtivarCommand = new DelegateCommand<object>(this.Ativar, this.PodeAtivar);
            this.DesativarCommand = new DelegateCommand<object>(this.Desativar, this.PodeDesativar);
            this.AnteciparCommand = new DelegateCommand<object>(this.Antecipar, this.PodeAntecipar);
            this.RemoverAntecipacaoCommand = new DelegateCommand<object>(this.RemoverAntecipacao, this.PodeRemoverAntecipacao);
            this.ConsultarStatusCommand = new DelegateCommand<object>(this.ConsultarStatus, this.PodeConsultarStatus);
        }

        #endregion

        #region Methods

        #region Override

        /// <summary>
        /// On each navigation the child list is rebuilt from the mode service and the first child
        /// is selected; the account combo is then moved back to the cached account, and any
        /// exception raised during that restore is discarded so navigation still completes.
        /// </summary>
        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);
            this.ViewModels = new Lista<IViewModelGestaoBoleto>();
            this.ViewModels.Adicionar(this._modoFuncionamentoService.ObterViewModels(navigationParameters));
            this.ViewModels.PosicionarNoPrimeiro();
            try
            {
                this.ViewModels.ItemSelecionado.Formulario.ViewModelAbaSelecionada.To<BoletoPossivelRemessaDetalheViewModel>()?.Contas.Posicionar(x => x.Id.Equals(this._contaSelecionada.Id));
            }
            catch (Exception e) { }
        }

        /// <summary>
        /// The &amp;&amp; evaluates the tab lookup first, which refreshes _contaSelecionada before
        /// its transmission type description is compared with "DePagar".
        /// </summary>
        private bool PodeConsultarStatus(object arg)
        {
            return RetornarBoletoPossivelRemessaDetalheViewModel().IsNotNull() && this._contaSelecionada.Agencia.Boleto.TipoTransmissao.Descricao == "DePagar";
        }

        #region ConsultarStatus
        /// <summary>
        /// The null-conditional chain turns any missing link (no account, agency, boleto config or
        /// type) into null, which never equals the code, so the result is false.
        /// </summary>
        private bool ContaSelecionadaTransmitePorRemessaRetorno() => _contaSelecionada?.Agencia?.Boleto?.TipoTransmissao?.Codigo == CodigoTransmissaoRemessaRetorno;
        /// <summary>
        /// Bank-level check: true when the bank lists at least one transmission type that is not
        /// the TipoTransmissaoDtoNull placeholder and has the remessa/retorno code; `?? false`
        /// covers a missing account, agency or bank.
        /// </summary>
        private bool BancoDaContaSelecionadaEmitePorRemessaRetorno() => _contaSelecionada?.Agencia?.Banco?.TiposTransmissao?.ToListEmptyWhenNull().Any(x => !x.Is<TipoTransmissaoDtoNull>() && x.Codigo == CodigoTransmissaoRemessaRetorno)??false;

        /// <summary>
        /// The loader is shown first and hidden in finally, so it also closes on the early returns
        /// and on exceptions. The synchronization call takes no account argument; the selected
        /// account only gates whether the call is made at all.
        /// </summary>
        private async void ConsultarStatus(object obj)
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Consultando status boletos...");

                var viewModel = RetornarBoletoPossivelRemessaDetalheViewModel();
                if (viewModel.IsNull() || !viewModel.Contas.PossuiItemSelecionado)
                {
                    DialogoFactory.MostrarDialogoConfirma("Nenhuma conta que emite boleto foi localizada", false, HorizontalAlignment.Center);
                    return;
                }

                // The awaited result is made into a list so the empty check and the summary loop
                // both read the same materialized items.
                var boletos = (await DadosSistema.GetService().Canal((IDePagarModuleService service) => service.SincronizarBoletos())).ToListEmptyWhenNull();
                if (!boletos.Any())
                {
                    DialogoFactory.MostrarDialogoConfirma("Sincronizado, nenhum registro a ser processado.", false);
                    return;
                }

                // Non-empty results are turned into summary rows and shown on the summary screen.
                MontarExibirResumos(boletos, "Resumo da operação de sincronização");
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
        #region GerarArquivoRemessa

        /// <summary>
        /// Enabled only when the tab is open and the cached account itself transmits by
        /// remessa/retorno (code 1).
        /// </summary>
        private bool PodeGerarArquivoRemessa(object arg)
        {
            return RetornarBoletoPossivelRemessaDetalheViewModel().IsNotNull() && this.ContaSelecionadaTransmitePorRemessaRetorno();
        }

        /// <summary>
        /// The builder gets the selected account, the process and data services, a callback that
        /// re-runs the search and reloads the accounts, and a callback that persists processed
        /// boletos; each selected boleto is wrapped in a GerenciadorBoletoViewModel before
        /// generation.
        /// </summary>
        private void GerarArquivoRemessa(object obj)
        {
            try
            {
                var viewModel = RetornarBoletoPossivelRemessaDetalheViewModel();
                if (viewModel.IsNull() || !viewModel.Contas.PossuiItemSelecionado)
                {
                    DialogoFactory.MostrarDialogoConfirma("Nenhuma conta que emite boleto foi localizada", false, HorizontalAlignment.Center);
                    return;
                }

                GeracaoArquivoRemessa
                    .Init()
                    .ComConta(viewModel.Contas.ItemSelecionado)
                    .ComExecutarProcessoService(_executarProcessoService)
                    .ComService(DadosSistema.GetService())
                    .ComActioLimparPesquisa(LimparPesquisaEObterContas(viewModel))
                    .ComActionAtualizarBoletosProcessados(AtualizarBoletosProcessados)
                    .GerarArquivoRemessa(viewModel.RetornarItensSelecionados(obj).Select(x => new GerenciadorBoletoViewModel(x)));
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Returns a closure instead of running now, so the builder decides when to refresh; the
        /// search runs before the account reload.
        /// </summary>
        private static Action LimparPesquisaEObterContas(BoletoPossivelRemessaDetalheViewModel viewModel)
        {
            return () =>
            {
                viewModel.Pesquisar();
                viewModel.ObterContas();
            };
        }

        /// <summary>
        /// Only the first child that is a BoletoViewModel is inspected, and only when its currently
        /// selected tab is a BoletoPossivelRemessaDetalheViewModel; any other tab gives null.
        /// Because CanExecute predicates call this, merely querying command availability overwrites
        /// _contaSelecionada with the tab's current account.
        /// </summary>
        private BoletoPossivelRemessaDetalheViewModel RetornarBoletoPossivelRemessaDetalheViewModel()
        {
            var formulario = this.ViewModels?.Itens?.FirstOrDefault(x => x.Is<BoletoViewModel>())?.Formulario;
            if (!formulario.IsNotNull())
                return null;

            var viewModelAbaSelecionada = formulario.ViewModelAbaSelecionada;
            if (viewModelAbaSelecionada.Is<BoletoPossivelRemessaDetalheViewModel>())
            {
                var viewModel = (BoletoPossivelRemessaDetalheViewModel)viewModelAbaSelecionada;
                _contaSelecionada = viewModel.Contas.ItemSelecionado;
                return viewModel;
            }

            return null;
        }
        #endregion
        #endregion
        #region ProcessarArquivoRetorno
        /// <summary>
        /// Unlike remessa generation, this checks the bank's transmission types rather than the
        /// account's own type.
        /// </summary>
        private bool PodeProcessarArquivoRetorno()
        {
            return RetornarBoletoPossivelRemessaDetalheViewModel().IsNotNull() && this.BancoDaContaSelecionadaEmitePorRemessaRetorno();
        }

        /// <summary>
        /// The account is cached again here and passed to the reader together with NavegarResumo,
        /// so the reader itself shows the summary. Failures appear as a plain message dialog with
        /// the exception text, not through HelperException.
        /// </summary>
        private void ProcessarArquivoRetorno()
        {
            try
            {
                var viewModel = RetornarBoletoPossivelRemessaDetalheViewModel();
                if (viewModel.IsNull() || !viewModel.Contas.PossuiItemSelecionado)
                {
                    DialogoFactory.MostrarDialogoConfirma("Nenhuma conta que emite boleto foi localizada", false, HorizontalAlignment.Center);
                    return;
                }
                _contaSelecionada = viewModel.Contas.ItemSelecionado;

                LeituraArquivoRetorno
                    .Init()
                    .ComExecutarProcessoService(_executarProcessoService)
                    .ComService(DadosSistema.GetService())
                    .ComActioNavegarResumo(this.NavegarResumo)
                    .ComConta(_contaSelecionada)
                    .ComActionAtualizarBoletosProcessados(AtualizarBoletosProcessados)
                    .LerArquivoRetorno();
            }
            catch (Exception e)
            {
                DialogoFactory.MostrarDialogoConfirma(e.Message, false, HorizontalAlignment.Center);
            }
        }
        #endregion

        #region MontarExibirResumos
        /// <summary>
        /// Builds one summary row per boleto. The document number joins Documento and Ordem with a
        /// hyphen, e.g. 1234 and 2 give "1234-2". ValorQuitacao fills both the value and the
        /// credited value, and every row is flagged as settled in the system.
        /// </summary>
        private void MontarExibirResumos(List<BoletoDto> boletos, string descricao)
        {
            var itensResumo = new List<ItemResumoViewModel>();
            foreach (var boleto in boletos)
            {
                itensResumo.Add(ItemResumoViewModel.Init()
                            .ComStatusProcessamento(boleto.SituacaoBoleto.RetornarDescricao())
                            .ComNumeroDocumento($"{boleto.ParcelaRecebimento.Documento}-{boleto.ParcelaRecebimento.Ordem}")
                            .ComNossoNumero(boleto.NossoNumero)
                            .ComSacado(boleto.ParcelaRecebimento.Pessoa.Nome)                            
                            .ComValor(boleto.ParcelaRecebimento.ValorQuitacao)
                            .ComDataVencimento(boleto.ParcelaRecebimento.DataVencimento)
                            .ComDataCredito(boleto.ParcelaRecebimento.DataQuitacao)
                            .ComValorCredito(boleto.ParcelaRecebimento.ValorQuitacao)
                            .SetarQuitadoNoSistema(true)
                            .ComAntecipado(boleto.Antecipado)
                            .ComDataAntecipacao(boleto.DataAntecipacao)
                            .Criar());
            }

            this.NavegarResumo(itensResumo, descricao);
        }

        /// <summary>
        /// A fresh Guid is sent as "ID" on each call, so two summaries with the same description
        /// still get distinct navigation ids; the rows go under "dto", and the navigation callback
        /// does nothing.
        /// </summary>
        private void NavegarResumo(IEnumerable<ItemResumoViewModel> itens, string descricao)
        {
            var parametros = new NavigationParameters {
                { "ID", Guid.NewGuid().ToString() },
                { "dto", itens },
                { "descricao", descricao }
            };
            this.Navegar(nameof(ResumoView), _ => { }, parametros);
        }
        #endregion

        /// <summary>
        /// Any boleto whose payment species is not exactly an EspeciePagamentoDto (a subtype or
        /// placeholder) gets a new EspeciePagamentoDtoNull before sending; the whole sequence,
        /// including unchanged boletos, is then sent to the boleto service.
        /// </summary>
        private void AtualizarBoletosProcessados(IEnumerable<BoletoDto> dtos)
        {
            var boletosConcluidos = dtos.Where(x => !x.ParcelaRecebimento.EspeciePagamento.IsExactlyObject<EspeciePagamentoDto>());
            foreach (var boleto in boletosConcluidos)
                boleto.ParcelaRecebimento.EspeciePagamento = new EspeciePagamentoDtoNull();

            DadosSistema.GetService().Canal((IBoletoModuleService service) => { service.AtualizarBoletosProcessados(dtos); });
        }

        /// <summary>
        /// For each selected boleto, an inactive one with a non-exact payment species has that
        /// species replaced by the placeholder. The activation call is issued for every returned
        /// item whether or not that condition held, and the tab is searched again afterwards.
        /// </summary>
        public void Ativar(object obj)
        {
            try
            {
                var viewModel = RetornarBoletoPossivelRemessaDetalheViewModel();
                if (viewModel.IsNull() || !viewModel.Contas.PossuiItemSelecionado)
                {
                    DialogoFactory.MostrarDialogoConfirma("Nenhuma conta que emite boleto foi localizada", false, HorizontalAlignment.Center);
                    return;
                }

                foreach (var boleto in viewModel.RetornarItensSelecionados(obj))
                {
                    if (boleto.IsNotNull() && !boleto.Ativo && !boleto.ParcelaRecebimento.EspeciePagamento.IsExactlyObject<EspeciePagamentoDto>())
                        boleto.ParcelaRecebimento.EspeciePagamento = new EspeciePagamentoDtoNull();

                    DadosSistema.GetService().Canal((IBoletoModuleService service) => service.AtivarAsync(boleto));
                }

                viewModel.Pesquisar();
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Enabled only while the tab's active/inactive filter shows inactive boletos.
        /// </summary>
        private bool PodeAtivar(object obj)
        {
            var viewModel = RetornarBoletoPossivelRemessaDetalheViewModel();
            return viewModel.IsNotNull() && viewModel.FiltrosAtivoInativo.ItemSelecionado.Value == FiltroAtivoInativo.Inativo;
        }

        /// <summary>
        /// Each deactivation call is awaited before the next one starts, so the boletos are
        /// processed one at a time under the loader; the species normalization mirrors Ativar but
        /// applies to active boletos.
        /// </summary>
        public async void Desativar(object obj)
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Realizando baixa nos boletos...");
                var viewModel = RetornarBoletoPossivelRemessaDetalheViewModel();
                if (viewModel.IsNull() || !viewModel.Contas.PossuiItemSelecionado)
                {
                    DialogoFactory.MostrarDialogoConfirma("Nenhuma conta que emite boleto foi localizada", false, HorizontalAlignment.Center);
                    return;
                }

                var boletos = viewModel.RetornarItensSelecionados(obj);
                foreach (var boleto in boletos)
                {
                    if (boleto.IsNotNull() && boleto.Ativo && !boleto.ParcelaRecebimento.EspeciePagamento.IsExactlyObject<EspeciePagamentoDto>())
                        boleto.ParcelaRecebimento.EspeciePagamento = new EspeciePagamentoDtoNull();
                    
                    await DadosSistema.GetService().Canal((IBoletoModuleService service) => service.DesativarAsync(boleto));
                }

                viewModel.Pesquisar();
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
        /// Accounts whose transmission type description is "DePagar" never allow deactivation;
        /// otherwise the filter must show active boletos.
        /// </summary>
        private bool PodeDesativar(object obj)
        {
            var viewModel = RetornarBoletoPossivelRemessaDetalheViewModel();
            if (!viewModel.IsNotNull())
                return false;

            if (_contaSelecionada.Agencia.Boleto.TipoTransmissao.Descricao == "DePagar")
                return false;

            return viewModel.FiltrosAtivoInativo.ItemSelecionado.Value == FiltroAtivoInativo.Ativo;
        }

        /// <summary>
        /// The user is asked whether to create a payable to the bank. A "Yes" is downgraded to "No"
        /// after a warning when the account's agency lacks the bank person, account plan or cost
        /// center (placeholder objects); the boletos are still anticipated, only without the
        /// payable. Boletos that are already anticipated are skipped.
        /// </summary>
        public void Antecipar(object obj)
        {
            try
            {
                var viewModel = RetornarBoletoPossivelRemessaDetalheViewModel();
                if (viewModel.IsNull() || !viewModel.Contas.PossuiItemSelecionado)
                {
                    DialogoFactory.MostrarDialogoConfirma("Nenhuma conta que emite boleto foi localizada", false, HorizontalAlignment.Center);
                    return;
                }

                var boletos = viewModel.RetornarItensSelecionados(obj);

                var resultado = DialogoFactory.MostrarDialogoSimNao("Gerar conta a pagar para o banco na data de vencimento do boleto?", false);
                if (resultado == MessageBoxResult.Yes)
                {
                    if (viewModel.Contas.ItemSelecionado.Agencia.BancoPessoa.IsExactlyObject<PessoaDtoNull>() ||
                        viewModel.Contas.ItemSelecionado.Agencia.PlanoConta.IsExactlyObject<PlanoContaDtoNull>() ||
                        viewModel.Contas.ItemSelecionado.Agencia.CentroCusto.IsExactlyObject<CentroCustoDtoNull>())
                    {
                        DialogoFactory.MostrarDialogoConfirma("Dados para geração de contas a pagar de boleto antecipado não indicados no cadastro da conta", false, HorizontalAlignment.Center);
                        resultado = MessageBoxResult.No;
                    }
                }

                foreach (var boleto in boletos)
                {
                    if (boleto.IsNotNull() && !boleto.Antecipado)
                        DadosSistema.GetService().Canal((IBoletoModuleService service) => service.Antecipar(boleto, resultado == MessageBoxResult.Yes, viewModel.Contas.ItemSelecionado.Agencia.BancoPessoa, viewModel.Contas.ItemSelecionado.Agencia.PlanoConta, viewModel.Contas.ItemSelecionado.Agencia.CentroCusto));
                }
                viewModel.Pesquisar();
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Enabled only while the anticipation filter shows boletos that are not anticipated.
        /// </summary>
        private bool PodeAntecipar(object obj)
        {
            var viewModel = RetornarBoletoPossivelRemessaDetalheViewModel();
            return viewModel.IsNotNull() && viewModel.FiltrosSituacaoAntecipacaoBoleto.ItemSelecionado.Value == SituacaoAntecipacaoBoleto.NaoAntecipado;
        }

        /// <summary>
        /// Only boletos flagged as anticipated are sent for removal; the others in the selection
        /// are ignored.
        /// </summary>
        public void RemoverAntecipacao(object obj)
        {
            try
            {
                var viewModel = RetornarBoletoPossivelRemessaDetalheViewModel();
                if (viewModel.IsNull() || !viewModel.Contas.PossuiItemSelecionado)
                {
                    DialogoFactory.MostrarDialogoConfirma("Nenhuma conta que emite boleto foi localizada", false, HorizontalAlignment.Center);
                    return;
                }

                var boletos = viewModel.RetornarItensSelecionados(obj);
                foreach (var boleto in boletos)
                {
                    if (boleto.IsNotNull() && boleto.Antecipado)
                        DadosSistema.GetService().Canal((IBoletoModuleService service) => service.RemoverAntecipacao(boleto));
                }
                viewModel.Pesquisar();
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }

        /// <summary>
        /// Enabled only while the anticipation filter shows anticipated boletos.
        /// </summary>
        private bool PodeRemoverAntecipacao(object obj)
        {
            var viewModel = RetornarBoletoPossivelRemessaDetalheViewModel();
            return viewModel.IsNotNull() && viewModel.FiltrosSituacaoAntecipacaoBoleto.ItemSelecionado.Value == SituacaoAntecipacaoBoleto.Antecipado;
        }

        /// <summary>
        /// Unsubscribes from the navigation-parameter event before disposing the children, and
        /// clears the list so later lookups return null, before the base cleanup runs.
        /// </summary>
        public override void Dispose()
        {
            this.ParametroInformado -= this.OnParametroInformado;
            this.ViewModels?.Dispose();
            this.ViewModels = null;

            base.Dispose();
        }
        #endregion
        #endregion

        #region Properties

        #region Commands

        public ICommand AtivarCommand { get; set; }

        public ICommand DesativarCommand { get; set; }

        public ICommand AnteciparCommand { get; set; }

        public ICommand ConsultarStatusCommand { get; set; }

        public ICommand RemoverAntecipacaoCommand { get; set; }

        public ICommand GerarArquivoRemessaCommand { get; set; }

        public ICommand ProcessarArquivoRetornoCommand { get; set; }
        #endregion

        #region Viewmodels

        /// <summary>
        /// Stored through the base GetProperty/SetProperty helpers; it is replaced on every
        /// navigation and set to null on dispose, so readers such as the tab lookup must tolerate
        /// null.
        /// </summary>
        public Lista<IViewModelGestaoBoleto> ViewModels
        {
            get => this.GetProperty(() => this.ViewModels);
            set => this.SetProperty(() => this.ViewModels, value);
        }
        #endregion
        #endregion
    }
}
