/*
 * Drives a sales-support record form. OnParametroInformado reads the return action, layout,
 * non-fiscal printer service and DTOs from navigation and builds the child
 * ApoioEstrategicoVendaViewModel once. Gravar only closes the form, and FecharView runs the return
 * action before the base close. Imprimir turns the child's ApoioEstrategicoVenda into a report and
 * sends it to the printer service. Maximizar flips the layout between two sets of values, and
 * Minimizar moves the work region to "IniciaisView" without closing this form. The commands depend
 * on fields set by OnParametroInformado, so it must run first.
 */
using System;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Reports;
using Prism.Regions;

namespace Otus.Infraestrutura.ViewModels.ApoioEstrategicoVendas
{
    public class ApoioEstrategicoVendaFichaViewModel : FichaBase<ApoioEstrategicoVendaDto, ApoioEstrategicoVendaViewModel>
    {
        private Action _voltarAction;
        private IImpressoraNaoFiscalService _impressoraNaoFiscalService;
        /// <summary>
        /// Kept from navigation only to build the child view model.
        /// </summary>
        private ItemDto _itemDto;
        private MovimentacaoDto _movimentacaoDto;

        public ApoioEstrategicoVendaFichaViewModel()
            : base("Apoio estratégico de venda")
        {
            GravarCommand = new AsyncCommand(Gravar, PodeGravar);
            ImprimirCommand = new DelegateCommand(Imprimir, PodeImprimir);
            MinimizarCommand = new DelegateCommand(Minimizar);
            MaximizarCommand = new DelegateCommand(Maximizar);
        }

        public ApoioEstrategicoVendaViewModel ViewModel
        {
            get { return GetProperty(() => ViewModel); }
            set { SetProperty(() => ViewModel, value); }
        }

        private bool PodeImprimir()
        {
            // Enabled only when navigation supplied a printer service; without one the command
            // stays disabled.
            return _impressoraNaoFiscalService.IsNotNull();
        }

        private void Imprimir()
        {
            try
            {
                // The finally block hides the loader even if building or printing the report
                // throws, and the catch shows the error instead of letting it escape the command.
                LoaderProcessoService.MostrarLoader("Imprimindo...");
                var reportApoioVenda = new RelatorioApoioEstrategico(ViewModel.ApoioEstrategicoVenda);
                _impressoraNaoFiscalService.ImprimirImpressoraNaoFiscalOutrosImpressos(reportApoioVenda);                
            }
            catch (Exception ex)
            {
                HelperException.ShowLastException(ex);
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        private bool PodeGravar()
        {
            // Gravar is enabled only when a form exists and reports itself valid.
            return Formulario.IsNotNull() && Formulario.Valido;
        }

        private async Task Gravar()
        {
            try
            {
                // Nothing is saved here; closing runs the return action given by the caller.
                FecharView();
            }
            catch (Exception ex)
            {
                System.Console.WriteLine(ex);
                // Rethrows after logging so the AsyncCommand still sees the failure; the finally
                // still runs first.
                throw;
            }
            finally
            {
                ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
            }
        }

        public override void FecharView()
        {
            // Turns off the close confirmation first so the base close does not prompt, then runs
            // the caller's return action before the view closes.
            DisableConfirmOnClose();
            _voltarAction?.Invoke();
            base.FecharView();
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            LoaderProcessoService.MostrarLoader("Processando...");
            // The as casts give null when a value has another type, so a missing printer leaves
            // printing disabled.
            _voltarAction = navigationParameters["VoltarAction"] as Action;
            Resolucao = navigationParameters["Resolucao"] as ResolucaoBase;
            var impressoraNaoFiscalService = navigationParameters["ImpressoraNaoFiscal"] as IImpressoraNaoFiscalService;
            _impressoraNaoFiscalService = impressoraNaoFiscalService;
            var apoioEstrategicoVendaDto = navigationParameters["Dto"] as ApoioEstrategicoVendaDto;
            // Without a DTO nothing else is read and no child view model is built.
            if (apoioEstrategicoVendaDto.IsNull())
                return;
            _itemDto = navigationParameters["ItemDto"] as ItemDto;
            _movimentacaoDto = navigationParameters["MovimentacaoDto"] as MovimentacaoDto;
            // The child view model is built only once; later navigations refresh the fields above
            // but keep the existing ViewModel.
            if (!ViewModel.IsNull())
                return;
            // A missing movement becomes a MovimentacaoDtoNull, so the child always gets a
            // non-null movement.
            ViewModel = new ApoioEstrategicoVendaViewModel(apoioEstrategicoVendaDto, _itemDto, _movimentacaoDto ?? new MovimentacaoDtoNull(), _impressoraNaoFiscalService);
            ViewModel.ProjectedAsViewModel();
            ThreadPrincipal.Executar(LoaderProcessoService.EsconderLoader);
        }

        protected void Maximizar()
        {
            // Each value toggles between two states, for example PosicaoZ 11 becomes 1 and any
            // other value becomes 11, and Largura "auto" becomes "902" and anything else becomes
            // "auto". The margin is only set to 10 when its top is 0, otherwise it is kept.
            Resolucao.ToDo<ResolucaoBase>(resolucao =>
            {
                resolucao.PosicaoZ = resolucao.PosicaoZ == 11 ? 1 : 11;
                resolucao.Largura = resolucao.Largura == "auto" ? "902" : "auto";
                resolucao.Altura = resolucao.Altura == "auto" ? "616" : "auto";
                resolucao.Linha = resolucao.Linha == 0 ? 1 : 0;
                resolucao.Coluna = resolucao.Coluna == 0 ? 1 : 0;
                resolucao.LinhaSpan = resolucao.LinhaSpan == 3 ? 0 : 3;
                resolucao.ColunaSpan = resolucao.ColunaSpan == 3 ? 0 : 3;
                resolucao.Margem = resolucao.Margem.Top.ToInt() == 0 ? new Thickness(10) : resolucao.Margem;
            });
        }

        private void Minimizar()
        {
            // Navigates the work region with the same Parameters and an empty callback; this view
            // is not closed.
            NavigationService.Region.RegionManager.Regions[Regioes.TrabalhoRegion].RequestNavigate("IniciaisView",(result) => { }, Parameters);
        }

        public ApoioEstrategicoVendaDto Dto { get; set; }
        public ICommand GravarCommand { get; set; }
        public ICommand ImprimirCommand { get; set; }
        public ICommand MinimizarCommand { get; set; }
        public ICommand MaximizarCommand { get; set; }
    }
}
