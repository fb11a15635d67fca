/*
 * View model of the service-order screen: it holds a left and a right panel selector and drives
 * navigation inside the module region. After navigating, it updates or resets the shared Resolucao
 * depending on whether an access-denied value came back. Stock navigation can be deferred while
 * the product/service list is showing, and the caller's callback runs only after
 * OnParametroInformado finds the request cleared. Adding a DAV/OS asks a remote service for a
 * prepared blank movement and loads it into the matching right-hand form.
 */
using MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Pessoas;
using MelriRa.Distributed.Wcf.Main;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.EstoquesModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.MovimentacoesModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.PessoasModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;
using MelriRa.Infrastructure.Crosscutting.Validation.Main.Movimentacoes.MovimentacaoModuleValidator;
using Microsoft.Win32;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.OrdensServico.ViewModels.Paineis;
using Otus.Modulo.OrdensServico.Views;
using Otus.Modulo.ProdutosServicos.ViewModels;
using Otus.Modulo.ProdutosServicos.Views;
using Otus.Modulo.PropriedadesSerial;
using Otus.Modulo.PropriedadesSerial.Views;
using Prism.Regions;
using System;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Otus.Modulo.OrdensServico.ViewModels
{
    public class OrdemServicoViewModel : BaseMinimizar
    {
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

        public bool FocoAdicionarDavOs
        {
            get { return GetProperty(() => FocoAdicionarDavOs); }

            set { SetProperty(() => FocoAdicionarDavOs, value); }
        }
        /// <summary>
        /// Flipping the flag instead of setting it true makes every call a real change of value, so
        /// anything watching the property sees each request, even two in a row.
        /// </summary>
        public void SetarFocoAdicionarDavOs()
        {
            FocoAdicionarDavOs = !FocoAdicionarDavOs;
        }

        public string EstadoDaAnimacao
        {
            get { return GetProperty(() => EstadoDaAnimacao); }

            set { SetProperty(() => EstadoDaAnimacao, value); }
        }

        private void MostrarPainelDireito()
        {
            // Toggles between "0" and "1"; any other value, including an initial null, becomes "0"
            // on the first call.
            EstadoDaAnimacao = EstadoDaAnimacao == "0" ? "1" : "0";
        }


        #region Construtor

        private readonly IWService _service;

        #endregion

        #region Navegação

        /// <summary>
        /// Throws unless given an ISelecaoCommandParameter. After navigation, if any returned
        /// parameter value equals "Acesso negado!" the Resolucao is updated, otherwise it is reset;
        /// both calls are skipped when Resolucao is null.
        /// </summary>
        protected override void Navegar(object parametro)
        {
            var paramentro = parametro as ISelecaoCommandParameter;

            if (paramentro == null)
            {
                throw new Exception("Parâmetros do comando inválidos");
            }

            Navegar(paramentro.View, result =>
            {
                if (result.Context.Parameters.Any(x => x.Value.Equals("Acesso negado!")))
                {
                    Resolucao?.Update();
                }
                else
                {
                    Resolucao?.Reset();
                }
            }, paramentro.Parametros);

        }

        private void AlterarFocoParaOCampoDeBusca()
        {
            SeletorEsquerdo.Get<PainelEsquerdoOrdemServico>()?.SetarFocoNaBusca();
        }

        private void NavegarEtiquetaView(NavigationParameters parametros)
        {
            Navegar("EtiquetaImpressaoFichaView", x => { }, parametros);
            Resolucao.Reset();
        }

        #endregion

        #region NavegarEstoqueCommand

        private Action _callbackNavegar;

        /// <summary>
        /// Stores the request and callback in fields shared with the Navigated handler and
        /// ProcessarCallbackEstoqueView. If the product/service list is the current journal entry,
        /// navigation waits for a later Navigated event; otherwise it happens at once.
        /// </summary>
        private void NavegarEstoque(ISelecaoCommandParameter commandParameter, Action callback)
        {
            _callbackNavegar = callback;
            _navegarCommandParameter = commandParameter;

            if (VerificarNavegandoProdutoServicoListaView())
            {
                AssinarEventoFimNavegacaoProdutoServicoListaView();
                return;
            }
            NavegarEstoqueView();
        }

        private bool VerificarNavegandoProdutoServicoListaView()
        {
            // Exact string equality, so the current entry's URI must be exactly this view name to
            // count.
            return NavigationService.Journal.CurrentEntry.Uri.ToString() == "ProdutoServicoListaView";
        }

        private void AssinarEventoFimNavegacaoProdutoServicoListaView()
        {
            NavigationService.Navigated += NavigationServiceOnNavigated;
        }

        /// <summary>
        /// Arrivals at the product/service list are ignored and the handler stays subscribed. Once
        /// another view is reached with a request pending, it unsubscribes before navigating, so
        /// the deferred navigation runs once.
        /// </summary>
        private void NavigationServiceOnNavigated(object sender, RegionNavigationEventArgs regionNavigationEventArgs)
        {
            if (regionNavigationEventArgs.Uri.ToString() == "ProdutoServicoListaView")
            {
                return;
            }

            if (_navegarCommandParameter.IsNull())
            {
                return;
            }

            NavigationService.Navigated -= NavigationServiceOnNavigated;

            NavegarEstoqueView();
        }

        private ISelecaoCommandParameter _navegarCommandParameter;
        private void NavegarEstoqueView()
        {
            // Clearing the stored parameter when navigation completes is what lets
            // ProcessarCallbackEstoqueView release the caller's callback.
            Navegar(_navegarCommandParameter.View, o =>
            {
                _navegarCommandParameter = null;

            }, _navegarCommandParameter.Parametros);
        }

        /// <summary>
        /// While a stock request is still stored this does nothing; otherwise it runs the saved
        /// callback and drops it, so the callback fires a single time.
        /// </summary>
        private void ProcessarCallbackEstoqueView()
        {
            if (_navegarCommandParameter.IsNotNull())
            {
                return;
            }
            _callbackNavegar?.Invoke();
            _callbackNavegar = null;
        }

        #endregion

        #region ICommands

        public ICommand F4Command { get; set; }

        public ICommand F5Command { get; set; }

        public ICommand CtrlFCommand { get; set; }

        public ICommand MostrarPainelDireitoCommand { get; set; }

        #endregion

        #region Eventos

        /// <summary>
        /// Each right-panel change makes the left panel update its enabled state against the right
        /// selector. If the new panel is the order panel with its focus flag set, that flag is
        /// cleared and this model's own flag is toggled after DormirAsync(100).
        /// </summary>
        private void SeletorDireitoOnPainelChanged(object sender, IPainel e)
        {
            SeletorEsquerdo.Get<PainelEsquerdoOrdemServico>()?.Habilitar<PainelDireitoOrdemServico>(SeletorDireito);

            if (e.Is<PainelDireitoOrdemServico>())
                if (e.To<PainelDireitoOrdemServico>().FocoAdicionarDavOs)
                {
                    e.To<PainelDireitoOrdemServico>().SetarFocoAdicionarDavOs(false);
                    DormirAsync(100, o =>
                    {
                        FocoAdicionarDavOs = !FocoAdicionarDavOs;
                    });
                }

        }

        #endregion

        #region Processamentos

        /// <summary>
        /// Order: base handling, then the deferred stock callback, then a list refresh when the
        /// current entry is the outgoing-movement list, then a Resolucao update. The refresh task
        /// is not awaited.
        /// </summary>
        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);

            ProcessarCallbackEstoqueView();

            if (NavigationService.Journal.CurrentEntry.Uri.ToString() == "MovimentacaoSaidaListaView")
            {
                AtualizarLista();
            }

            Resolucao?.Update();
        }


        private Task AtualizarLista()
        {
            // Returns null instead of a task when the left selector holds no
            // PainelEsquerdoOrdemServico.
            return SeletorEsquerdo.Get<PainelEsquerdoOrdemServico>()?.Pesquisar();
        }
        #endregion

        #region Dispose

        public override void Dispose()
        {
            SeletorDireito.PainelChanged -= SeletorDireitoOnPainelChanged;
            SeletorEsquerdo.Get<PainelEsquerdoOrdemServico>()?.FecharMethod();
            base.Dispose();
        }

        #endregion

        #region DavOs

        //DavOs
        private bool PodeAdicionarDavOs()
        {
            // Requires both the ManterDavOs permission on OrdemServico and the order panel showing
            // on the right.
            return DadosSistema.VerificarPermissao<OrdemServico, ManterDavOs>() && SeletorDireito.Painel.Is<PainelDireitoOrdemServico>();
        }
        /// <summary>
        /// This is async void, so the catch below is the only handler for its exceptions; a failed
        /// remote call has no caller to report to.
        /// </summary>
        private async void AdicionarDavOs()
        {
            try
            {
                var movimentacaoDto = new MovimentacaoDto
                {
                    Tipo = TipoMovimentacao.DavOs
                };

                // The service fills in a new movement of type DavOs. The result is cast back with
                // as, so dto is null if a different MovimentacaoBaseDto subtype comes back.
                var movimentacaoBaseDto = await _service
                    .Canal<IMovimentacaoSaidaModuleService, Task<MovimentacaoBaseDto>>(service => service.AtualizarDtoAsync(movimentacaoDto));

                var dto = movimentacaoBaseDto as MovimentacaoDto;

                // Pet installations use the animal form. Others use the standard form, which is
                // filled, selected and then given the object data, in that order.
                if (DadosSistema.IsPet)
                {
                    SeletorDireito.Get<PainelDireitoFichaOrdemServicoAnimal>().Preencher(dto);
                    SeletorDireito.Selecionar<PainelDireitoFichaOrdemServicoAnimal>();
                }
                else
                {
                    SeletorDireito.Get<PainelDireitoFichaOrdemServico>().Preencher(dto);
                    SeletorDireito.Selecionar<PainelDireitoFichaOrdemServico>();
                    SeletorDireito.Get<PainelDireitoFichaOrdemServico>().PreencherObjeto(dto);
                }
                    
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e, "", false, false);
            }
        }

        private bool PainelDireitoOrdemServicoSelecionado()
        {
            return SeletorDireito.Painel.Is<PainelDireitoOrdemServico>();
        }
        #endregion
    }
}
