/*
 * Drives the hospitalization screen: it holds a left and a right panel selector, follows
 * navigation through the Prism navigation service and reacts to panel changes by moving keyboard
 * focus. Navigation to a stock view is deferred. NavegarEstoque stores the command parameter and a
 * callback, waits while the product and service list is shown, then navigates. Clearing the
 * parameter on completion lets the next OnParametroInformado run the callback once. Dispose
 * detaches the right selector handler and closes the left panel. Several flags are toggled rather
 * than set, so every change reaches the bindings.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Internacoes;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Criteria;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Internacoes.ViewModels.Paineis;
using Otus.Modulo.Internacoes.Views;
using Prism.Regions;

namespace Otus.Modulo.Internacoes.ViewModels
{
    public class InternacaoViewModel : BaseMinimizar
    {
        private readonly IWService _service;
        /// <summary>
        /// Set by NavegarEstoque and run by ProcessarCallbackEstoqueView only after the pending
        /// stock navigation has cleared _navegarCommandParameter.
        /// </summary>
        private Action _callbackNavegar;
        /// <summary>
        /// Stays non-null while a stock navigation is pending; NavegarEstoqueView sets it to null
        /// in its completion callback.
        /// </summary>
        private ISelecaoCommandParameter _navegarCommandParameter;

        public Seletor<IPainel> SeletorEsquerdo
        {
            get { return GetProperty(() => SeletorEsquerdo); }
            set { SetProperty(() => SeletorEsquerdo, value); }
        }

        public Seletor<IPainel> SeletorDireito
        {
            get { return GetProperty(() => SeletorDireito); }
            set { SetProperty(() => SeletorDireito, value); }
        }

        public bool FocoAdicionarInternacao
        {
            get { return GetProperty(() => FocoAdicionarInternacao); }
            set { SetProperty(() => FocoAdicionarInternacao, value); }
        }

        public ICommand F4Command { get; set; }

        public ICommand F5Command { get; set; }

        public ICommand CtrlFCommand { get; set; }

        public ICommand MostrarPainelDireitoCommand { get; set; }

        private void MostrarPainelDireito()
        {
            // Flips between "0" and "1". A null start value becomes "0", so successive calls give
            // "0", "1", "0".
            EstadoDaAnimacao = EstadoDaAnimacao == "0" ? "1" : "0";
        }

        public string EstadoDaAnimacao
        {
            get { return GetProperty(() => EstadoDaAnimacao); }
            set { SetProperty(() => EstadoDaAnimacao, value); }
        }

        protected override void Navegar(object parametro)
        {
            // Any other argument type, including null, throws instead of navigating.
            if (parametro is ISelecaoCommandParameter == false)
            {
                throw new Exception("Parâmetros do comando inválidos");
            }

            var navegarCommandParameter = parametro as ISelecaoCommandParameter;

            Navegar(navegarCommandParameter.View, result =>
            {
                // A navigation result that carries the "Acesso negado!" value refreshes the
                // resolution instead of resetting it.
                if (result.Context.Parameters.Any(x => x.Value.Equals("Acesso negado!")))
                {
                    Resolucao?.Update();

                    return;
                }

                Resolucao?.Reset();

            }, navegarCommandParameter.Parametros);
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // Base handling runs first and the pending stock callback is processed next. The list
            // is refreshed only when the journal's current entry is MovimentacaoSaidaListaView.
            base.OnParametroInformado(sender, navigationParameters);

            ProcessarCallbackEstoqueView();

            if (NavigationService.Journal.CurrentEntry.Uri.ToString() == "MovimentacaoSaidaListaView")
            {
                AtualizarLista();
            }

            Resolucao?.Update();
        }

        public override void Dispose()
        {
            // Detaching the handler stops the selector from calling into this disposed view model.
            SeletorDireito.PainelChanged -= SeletorDireitoOnPainelChanged;

            SeletorEsquerdo.Get<PainelEsquerdoInternacao>()?.FecharMethod();

            base.Dispose();
        }

        private void AlterarFocoParaOCampoDeBusca()
        {
            SeletorEsquerdo.Get<PainelEsquerdoInternacao>()?.SetarFocoNaBusca();
        }

        private bool EstaNoPainelDireitoInternacao()
        {
            return SeletorDireito.Painel.Is<PainelDireitoInternacao>();
        }

        private void NavegarEstoque(ISelecaoCommandParameter commandParameter, Action callback)
        {
            // Both values are kept in fields because the navigation may start later, from
            // NavigationServiceOnNavigated.
            _callbackNavegar = callback;
            _navegarCommandParameter = commandParameter;

            // If the product and service list is the current view, navigation waits until the
            // region has moved away from it.
            if (VerificarNavegandoProdutoServicoListaView())
            {
                AssinarEventoFimNavegacaoProdutoServicoListaView();
            }
            else
            {
                NavegarEstoqueView();
            }
        }

        private bool VerificarNavegandoProdutoServicoListaView()
        {
            return NavigationService.Journal.CurrentEntry.Uri.ToString() == "ProdutoServicoListaView";
        }

        private void AssinarEventoFimNavegacaoProdutoServicoListaView()
        {
            NavigationService.Navigated += NavigationServiceOnNavigated;
        }

        private void NavigationServiceOnNavigated(object sender, RegionNavigationEventArgs regionNavigationEventArgs)
        {
            // A navigation that lands on the product list itself is ignored, so the handler keeps
            // waiting.
            if (regionNavigationEventArgs.Uri.ToString() == "ProdutoServicoListaView")
            {
                return;
            }

            if (HelperObject.IsNull(_navegarCommandParameter))
            {
                return;
            }

            // Unsubscribing before navigating stops the navigation started next from re-entering
            // this handler.
            NavigationService.Navigated -= NavigationServiceOnNavigated;

            NavegarEstoqueView();
        }

        private void NavegarEstoqueView()
        {
            Navegar(_navegarCommandParameter.View, o =>
            {
                // Clearing the parameter marks the stock navigation as finished, and
                // ProcessarCallbackEstoqueView checks for that.
                _navegarCommandParameter = null;
            }, _navegarCommandParameter.Parametros);
        }

        private void ProcessarCallbackEstoqueView()
        {
            // While a navigation is still pending, the callback is kept. Once the parameter is
            // null, the callback runs at most once and is then discarded.
            if (HelperObject.IsNotNull(_navegarCommandParameter))
            {
                return;
            }

            _callbackNavegar?.Invoke();
            _callbackNavegar = null;
        }

        private void SeletorDireitoOnPainelChanged(object sender, IPainel e)
        {
            var painelEsquerdo = SeletorEsquerdo.Get<PainelEsquerdoInternacao>();
            // Every panel change re-enables the left panel against the current right selector
            // before the focus logic below runs.
            painelEsquerdo?.Habilitar<PainelDireitoInternacao>(SeletorDireito);

            if (e.Is<PainelDireitoInternacao>() == false)
            {
                return;
            }

            var painelDireitoInternacao = e.To<PainelDireitoInternacao>();

            // Focus moves only when the right panel has asked for it. Clearing the flag makes each
            // request fire once.
            if (painelDireitoInternacao.FocoAdicionarInternacao == false)
            {
                return;
            }

            painelDireitoInternacao.SetarFocoAdicionarInternacao(false);

            // After a delay of 100 the property is toggled. Its value therefore always changes,
            // and the binding is notified.
            DormirAsync(100, o =>
            {
                FocoAdicionarInternacao = !FocoAdicionarInternacao;
            });
        }

        private Task AtualizarLista()
        {
            var painelEsquerdo = SeletorEsquerdo.Get<PainelEsquerdoInternacao>();
            // Returns null instead of a task when the left selector holds no
            // PainelEsquerdoInternacao.
            return painelEsquerdo?.Pesquisar();
        }

        private bool PodeAdicionarInternacao()
        {
            return SeletorDireito.Painel.Is<PainelDireitoInternacao>();
        }

        private async void AdicionarInternacao()
        {
            try
            {
                var internacaoDto = new InternacaoDto();

                // An empty dto is sent to the service, and the service returns the filled version
                // used for the new record.
                var dto = await _service.Canal<IInternacaoModuleService, Task<InternacaoDto>>(service => service.AtualizarDtoAsync(internacaoDto));

                // The form panel is filled before it is selected, so it appears with the service
                // data. On any failure HelperException shows the error and the selection is
                // skipped.
                await SeletorDireito.Get<PainelDireitoFichaInternacao>().Preencher(dto);

                SeletorDireito.Selecionar<PainelDireitoFichaInternacao>();

            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e);
            }
        }
    }
}
