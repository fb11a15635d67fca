/*
 * View model for the hospedagem screen, holding two panel selectors: a left one for the room list,
 * the room map and reservations, and a right one for hospedagem and fiche panels. Its Pode*
 * predicates gate actions on permissions, on whether the fiche panel is saving and on whether
 * rooms are being searched. Add actions project an empty DTO into a fiche panel and then select
 * it. Navigation goes through the base Navegar with callbacks that update or reset Resolucao. A
 * change of the right panel re-enables the left panels against it.
 */
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Right;
using Otus.Infraestrutura;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Hospedagens.ViewModels.Paineis;
using Prism.Regions;
using System;
using System.Linq;
using System.Windows.Input;

namespace Otus.Modulo.Hospedagens.ViewModels
{
    public class HospedagemViewModel : BaseMinimizar
    {
        /// <summary>
        /// Holds the pending stock navigation between NavegarEstoque and NavegarEstoqueView; the
        /// navigation callback sets it back to null.
        /// </summary>
        private ISelecaoCommandParameter _navegarCommandParameter;

        /// <summary>
        /// If the fiche panel is absent, `?.Gravando == false` compares null with false and yields
        /// false, so closing is refused. Closing is allowed only when the base agrees, the map
        /// panel reports PodeFechar, and the fiche panel exists and is not saving.
        /// </summary>
        protected override bool PodeFecharView()
        {
            return base.PodeFecharView() &&
                   SeletorEsquerdo.Get<PainelEsquerdoMapaQuartos>().PodeFechar &&
                   SeletorDireito.Get<PainelFichaHospedagem>()?.Gravando == false &&
                   SeletorDireito.Get<PainelFichaHospedagem>()?.Gravando == false;
        }

        private void Visualizar()
        {
            var parameters = new NavigationParameters { { "ItemModuloCreator", 143 } };

            // Opens the report view with a fixed parameter and ignores the navigation result.
            Navegar("RelatorioFichaView", navigationResult => { }, parameters);
        }

        private bool PodeVisualizar()
        {
            // Requires the report permission, one of the two administrator function types, a fiche
            // panel that exists and is not saving, and a room list that is not searching. The list
            // panel is read without `?.`, so it must be present.
            return DadosSistema.VerificarPermissao<Hospedagem, VisualizarRelatorio>() &&
                   DadosSistema.PodeExecutarFuncao(
                       typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.Administrador),
                       typeof(MelriRa.Infrastructure.Crosscutting.Model.Sistemas.AdministradorIndustria)) &&
                   SeletorDireito.Get<PainelFichaHospedagem>()?.Gravando == false &&
                   SeletorDireito.Get<PainelFichaHospedagem>()?.Gravando == false &&
                   !SeletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisandoQuartos;
        }

        protected override void Navegar(object parametro)
        {
            // A null argument or one of the wrong type leaves this null and triggers the exception
            // below.
            ISelecaoCommandParameter navegacaoCommandParameter = parametro as ISelecaoCommandParameter;

            if (navegacaoCommandParameter == null)
                throw new Exception("Parâmetros do comando inválidos");

            Navegar(navegacaoCommandParameter.View, result =>
            {
                // A navigation parameter whose value is the access-denied text means the view
                // refused access. Resolucao is then updated and not reset.
                if (result.Context.Parameters.Any(x => x.Value.Equals("Acesso negado!")))
                {
                    Resolucao?.Update();
                    return;
                }
                Resolucao?.Reset();
            },
                navegacaoCommandParameter.Parametros);
        }

        private void NavegarEstoque(ISelecaoCommandParameter commandParameter, Action callback)
        {
            _navegarCommandParameter = commandParameter;

            // If the journal's current entry is exactly the product/service list view, the method
            // only subscribes to Navigated and returns without navigating now.
            if (VerificarNavegandoProdutoServicoListaView())
            {
                AssinarEventoFimNavegacaoProdutoServicoListaView();
                return;
            }

            NavegarEstoqueView();
        }

        private bool VerificarNavegandoProdutoServicoListaView()
        {
            return NavigationService.Journal.CurrentEntry.Uri.ToString() == "ProdutoServicoListaView";
        }

        private void AssinarEventoFimNavegacaoProdutoServicoListaView()
        {
            NavigationService.Navigated += NavigationServiceOnNavigated;
        }

        private void NavegarEstoqueView()
        {
            // The callback clears the stored parameter once navigation completes, so a later call
            // starts fresh.
            Navegar(_navegarCommandParameter.View, o => { _navegarCommandParameter = null; }, _navegarCommandParameter.Parametros);
        }

        private void NavigationServiceOnNavigated(object sender, RegionNavigationEventArgs regionNavigationEventArgs)
        {
            // The handler detaches itself on first call, so each subscription fires once.
            NavigationService.Navigated -= NavigationServiceOnNavigated;
        }
        private void MostrarPainelDireito()
        {
            // Flips between "0" and "1"; any other value, including null, becomes "0".
            EstadoDaAnimacao = EstadoDaAnimacao == "0" ? "1" : "0";
        }

        public string EstadoDaAnimacao
        {
            get { return GetProperty(() => EstadoDaAnimacao); }
            set { SetProperty(() => EstadoDaAnimacao, value); }
        }
        private bool PodeAdicionarReserva()
        {
            // The same conditions as PodeAdicionar: at least one room in the list, the hospedagem
            // right panel and the list left panel selected, add permission, fiche not saving and
            // no room search running.
            return SeletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.Itens.Count > 0 &&
                   SeletorDireito.Painel.Is<PainelDireitoHospedagem>() &&
                   SeletorEsquerdo.Painel.Is<PainelEsquerdoListaQuartos>() &&
                   DadosSistema.VerificarPermissao<Hospedagem, Adicionar>() &&
                   SeletorDireito.Get<PainelFichaHospedagem>()?.Gravando == false &&
                   SeletorDireito.Get<PainelFichaHospedagem>()?.Gravando == false &&
                   !SeletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisandoQuartos;
        }

        private void AdicionarReservaHospedagem()
        {
            // The empty DTO is projected before selection, so the panel already holds its data
            // when it becomes the selected right panel.
            SeletorDireito.Get<PainelFichaReservaHospedagem>().ProjetarHospedagem(new HospedagemDtoNull());
            SeletorDireito.Selecionar<PainelFichaReservaHospedagem>();
        }
        private bool PodeAdicionar()
        {
            return SeletorEsquerdo.Get<PainelEsquerdoListaQuartos>().Quartos.Itens.Count > 0 &&
                   SeletorDireito.Painel.Is<PainelDireitoHospedagem>() &&
                   SeletorEsquerdo.Painel.Is<PainelEsquerdoListaQuartos>() &&
                   DadosSistema.VerificarPermissao<Hospedagem, Adicionar>() &&
                   SeletorDireito.Get<PainelFichaHospedagem>()?.Gravando == false &&
                   SeletorDireito.Get<PainelFichaHospedagem>()?.Gravando == false &&
                   !SeletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisandoQuartos;
        }

        private void AdicionarHospedagem()
        {
            SeletorDireito.Get<PainelFichaHospedagem>().ProjetarHospedagem(new HospedagemDtoNull());
            SeletorDireito.Selecionar<PainelFichaHospedagem>();
        }

        private void SeletorDireitoOnPainelChanged(object sender, IPainel e)
        {
            // Each left panel that exists is enabled against the current right selector; `?.`
            // skips panels the selector does not hold. The reservations panel is checked against
            // both right panel types.
            SeletorEsquerdo.Get<PainelEsquerdoListaQuartos>()
                 ?.Habilitar<PainelDireitoHospedagem>(SeletorDireito);

            SeletorEsquerdo.Get<PainelEsquerdoMapaQuartos>()
                ?.Habilitar<PainelDireitoHospedagem>(SeletorDireito);

            SeletorEsquerdo.Get<PainelEsquerdoReservasHunit>()
                ?.Habilitar<PainelDireitoHospedagem>(SeletorDireito);

            SeletorEsquerdo.Get<PainelEsquerdoReservasHunit>()
                ?.Habilitar<PainelDireitoHunit>(SeletorDireito);
        }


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
        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);
            // Runs after the base has processed the parameters; skipped when Resolucao is null.
            Resolucao?.Update();
        }

        public override void Dispose()
        {
            // Detaching before base disposal stops the selector from calling back into a disposed
            // view model.
            SeletorDireito.PainelChanged -= SeletorDireitoOnPainelChanged;
            base.Dispose();
        }

        public ICommand F3Command { get; set; }
        public ICommand F4Command { get; set; }
        public ICommand F5Command { get; set; }

        public ICommand F8Command { get; set; }

        public ICommand MostrarPainelDireitoCommand { get; set; }

        public ICommand VisualizarRelatorioCommand { get; set; }

        private bool EstaNoPainelDireitoHospedagem()
        {
            return SeletorDireito.Painel.Is<PainelDireitoHospedagem>();
        }
    }
}
