/*
 * Drives the restaurant screen, which has a left selector for menu, quick-menu, code-entry and
 * open-tab panels and a right selector for the table/tab panels. Navigation parameters arrive in
 * OnParametroInformado. They either open a tab tied to a room with its items and person, or just
 * open a tab by number. Whenever the right panel changes, the left panels are re-enabled against
 * the right selector's PainelMesaConta. Delivery navigation publishes events through the event
 * publisher. Dispose detaches the handlers for the panel change, delivery items and parameters.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Common;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Event;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Events;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Models.Cores;
using Otus.Infraestrutura.ViewModels;
using Otus.Infraestrutura.ViewModels.MenuRapido;
using Otus.Infraestrutura.ViewModels.Restaurante;
using Otus.Modulo.Restaurantes.Events;
using Otus.Modulo.Restaurantes.ViewModels.Paineis;
using Prism.Commands;
using Prism.Regions;

namespace Otus.Modulo.Restaurantes.ViewModels
{
    public class RestauranteViewModel : BaseMinimizar
    {
        /// <summary>
        /// Publishes the logo visibility and delivery generation events.
        /// </summary>
        private readonly IEventPublisher _eventPublisher;
        /// <summary>
        /// Screen width that Width compares against 1280.
        /// </summary>
        private readonly double _largura;

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // The indexer and the "as" casts give null when a key is missing or holds another
            // type, and each branch below checks for that.
            var pessoaDto = navigationParameters["PessoaComanda"] as PessoaDto;
            // LastOrDefault takes the most recent "Comanda" entry. When this parameters object is
            // handled again, that entry is the empty string added near the end of this method, so
            // the same tab is not reopened.
            var comanda = navigationParameters.LastOrDefault(x => x.Key.Equals("Comanda")).Value as string;

            var bloquearNavegacaoPessoa = navigationParameters["BloquearNavegacaoPessoa"];
            // The close callback is cleared first. It is set again only when person navigation is
            // blocked or a room is given, so a callback from an earlier navigation does not
            // linger.
            SeletorDireito.Get<PainelMesaConta>()?.SetarFecharView(null);
            if (bloquearNavegacaoPessoa != null)
            {
                SeletorDireito.Get<PainelPessoa>()?.SetarBloquearNavegacaoPessoa(true);
                SeletorDireito.Get<PainelMesaConta>()?.SetarFecharView(VerificarFecharPainelMesaConta);
            }

            var quarto = navigationParameters["Quarto"];
            var itens = navigationParameters["Itens"] as IEnumerable<ItemMesaContaDto>;
            // Room path: the tab number goes to PainelInformarMesaConta and the room number to
            // PainelIndicarMesa. The items are loaded into PainelMesaConta, closing goes through
            // the confirmation, and PainelMesaConta is selected last, after its data is in place.
            if (quarto != null)
            {
                SeletorDireito.Get<PainelInformarMesaConta>()?.SetarNumero(comanda.ToInt());
                SeletorDireito.Get<PainelIndicarMesa>()?.SetarNumero(quarto.ToInt());
                SeletorDireito.Get<PainelMesaConta>()?.AdicionarItens(itens);
                SeletorDireito.Get<PainelMesaConta>()?.SetarFecharView(VerificarFecharPainelMesaConta);
                if (HelperObject.IsNotNull(pessoaDto) || HelperObject.IsNot<PessoaDtoNull>(pessoaDto))
                {
                    SeletorDireito.Get<PainelPessoa>()?.CallbackPessoa(pessoaDto);
                }

                SeletorDireito.Selecionar<PainelMesaConta>();
            }
            else if (comanda != null && !comanda.IsNullOrEmpty())
            {
                SeletorDireito.Get<PainelInformarMesaConta>()?.SetarNumero(comanda.ToInt());
                SeletorDireito.Get<PainelInformarMesaConta>()?.AbrirMesaConta();
            }

            base.OnParametroInformado(sender, navigationParameters);
            navigationParameters.Add("Comanda", string.Empty);
            Resolucao?.Update();

            _eventPublisher.Publish(new OcultarLogo(false));
            var configuracaoCores = ConfiguracaoCores.Carregar();
            // Uses the configured output color, or "#015e81" when no configuration loads.
            Cor = new CorSaida(configuracaoCores.IsNull() ? "#015e81" : configuracaoCores.CodigoCorSaidas).Codigo;
        }

        public string Cor
        {
            get { return GetProperty(() => Cor); }
            set { SetProperty(() => Cor, value); }
        }

        /// <summary>
        /// Close callback handed to PainelMesaConta. It routes through FecharView so the discard
        /// confirmation applies.
        /// </summary>
        private void VerificarFecharPainelMesaConta()
        {
            FecharView();
        }
        /// <summary>
        /// Handler for PainelMesaConta's delivery event. It does nothing when no navigation service
        /// is available. Otherwise it navigates to the delivery view, then publishes the delivery
        /// to generate, then hides the logo.
        /// </summary>
        private void NavegarNovoDelivery(object sender, ChamarDeliveryEvent chamarDeliveryEvent)
        {
            if (NavigationService is null)
            {
                return;
            }

            var parametro = new NavigationParameters
            {
                {"ItemModuloCreator", ModuloItemCreator.DELIVERY}
            };

            Navegar("EntregasDeliveryFichaPrincipalView", r => { }, parametro);

            _eventPublisher.Publish(new GerarEntregaRestaurante(chamarDeliveryEvent.ChamarDelivery));

            _eventPublisher.Publish(new OcultarLogo(true));
        }

        /// <summary>
        /// The painel argument is ignored. On any right-side change, all four left panels are
        /// re-enabled against the right selector's PainelMesaConta, and each missing panel is
        /// skipped.
        /// </summary>
        private void SeletorDireitoOnPainelChanged(object sender, IPainel painel)
        {
            SeletorEsquerdo.Get<PainelCardapioBase>()?.Habilitar<PainelMesaConta>(SeletorDireito);
            SeletorEsquerdo.Get<PainelMenuRapidoBase>()?.Habilitar<PainelMesaConta>(SeletorDireito);
            SeletorEsquerdo.Get<PainelLancamentoCodigo>()?.Habilitar<PainelMesaConta>(SeletorDireito);
            SeletorEsquerdo.Get<PainelMesasContasAbertas>()?.Habilitar<PainelMesaConta>(SeletorDireito);
        }

        /// <summary>
        /// Same delivery navigation as NavegarNovoDelivery, but it publishes no delivery to
        /// generate.
        /// </summary>
        private void Entregar()
        {
            var parametro = new NavigationParameters
            {
                {"ItemModuloCreator", ModuloItemCreator.DELIVERY}
            };

            Navegar("EntregasDeliveryFichaPrincipalView", r => { }, parametro);
            _eventPublisher.Publish(new OcultarLogo(true));
        }

        /// <summary>
        /// Binds the quick-menu panel to the current tab before selecting it.
        /// </summary>
        private void PainelMenuRapido()
        {
            SeletorEsquerdo.Get<PainelMenuRapidoRetaguarda>()?.Habilitar<PainelMesaConta>(SeletorDireito);
            SeletorEsquerdo.Selecionar<PainelMenuRapidoRetaguarda>();
        }

        private void PainelCardapio()
        {
            SeletorEsquerdo.Get<PainelCardapioRetaguarda>()?.Habilitar<PainelMesaConta>(SeletorDireito);
            SeletorEsquerdo.Selecionar<PainelCardapioRetaguarda>();
        }

        public ICommand EntregarCommand { get; set; }
        public ICommand AltMCommand { get; set; }
        public ICommand CtrlF1Command { get; set; }
        public IPainelTitulo PainelTitulo
        {
            get { return GetProperty(() => PainelTitulo); }
            set { SetProperty(() => PainelTitulo, value); }
        }

        public Seletor<IPainel> SeletorEsquerdo
        {
            get { return GetProperty(() => SeletorEsquerdo); }
            // The callback runs Load on the newly selected left panel after the selector value
            // changes.
            set { SetProperty(() => SeletorEsquerdo, value, () => SeletorEsquerdo.Painel.Load()); }
        }

        public Seletor<IPainel> SeletorDireito
        {
            get { return GetProperty(() => SeletorDireito); }
            set { SetProperty(() => SeletorDireito, value); }
        }

        /// <summary>
        /// When the right selector exists and is not on PainelInformarMesaConta, closing asks for
        /// confirmation. Any answer but Yes cancels. Yes clears the tab and resets the left
        /// selector before closing. From PainelInformarMesaConta, the view closes at once.
        /// </summary>
        public override void FecharView()
        {
            if (SeletorDireito.IsNotNull() && SeletorDireito.Painel is not PainelInformarMesaConta)
            {
                if (DialogoFactory.MostrarDialogoSimNao("Sair e abandonar alterações?") != MessageBoxResult.Yes)
                {
                    return;
                }

                SeletorDireito.Get<PainelMesaConta>().Limpar();
                SeletorEsquerdo.VoltarTudo();
            }

            base.FecharView();
        }

        /// <summary>
        /// For example, a width of 1366 gives 600 and 1024 gives 410.
        /// </summary>
        public int Width
        {
            get
            {
                if (_largura >= 1280)
                {
                    return 600;
                }

                return 410;
            }
        }

        public override void Dispose()
        {
            SeletorDireito.PainelChanged -= SeletorDireitoOnPainelChanged;
            SeletorDireito.Get<PainelMesaConta>().PublicouItensDeliveryEvent -= NavegarNovoDelivery;
            ParametroInformado -= OnParametroInformado;
            base.Dispose();
        }

        /// <summary>
        /// The parameter must be an ISelecaoCommandParameter, or the method throws. After
        /// navigation it refreshes the resolution and hides the logo.
        /// </summary>
        protected override void Navegar(object parametro)
        {
            if (parametro is not ISelecaoCommandParameter selecaoCommandParameter)
            {
                throw new Exception("Parâmetros do comando inválidos");
            }

            Navegar(selecaoCommandParameter.View, result =>
            {
                Resolucao?.Update();
                _eventPublisher.Publish(new OcultarLogo(true));
            }, selecaoCommandParameter.Parametros);
        }
    }
}
