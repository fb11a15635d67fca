/*
 * View-model for the rental work screen, holding the left and right panel selectors. It toggles
 * the right panel through an animation state string and routes navigation requests to other views.
 * Navigation results and incoming parameters feed the Resolucao object, which is either updated or
 * reset. Permission checks against DadosSistema decide whether objects can be added and whether
 * reports can be viewed.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Windows.Input;
using Prism.Regions;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Locacoes;
using MelriRa.Application.Main.Dto.Cadastros.Objetos;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Constant;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.Locacoes.ViewModels.Paineis;
using Otus.Modulo.Locacoes.Views;

namespace Otus.Modulo.Locacoes.ViewModels
{
    public class LocacaoViewModel : BaseMinimizar
    {
        #region Propriedades

        /// <summary>
        /// Evaluated on every read, so the permission is checked again each time a binding or
        /// ObjetoAdicionarCommandParameter asks for it.
        /// </summary>
        public bool PodeAdicionarObjeto => DadosSistema
            .VerificarPermissao<Objeto, Adicionar>();

        /// <summary>
        /// A new parameter is built on each read, and its accept callback does nothing, so a
        /// selection made in ObjetoFichaAdicionarView is not used here.
        /// </summary>
        public ISelecaoCommandParameter ObjetoAdicionarCommandParameter => new SelecaoCommandParameter<ObjetoDto>("ObjetoFichaAdicionarView", x => { }, PodeAdicionarObjeto);

        public string EstadoDaAnimacao
        {
            get => GetProperty(() => EstadoDaAnimacao);
            set => SetProperty(() => EstadoDaAnimacao, value);
        }

        #endregion

        #region Commands

        public ICommand F3Command { get; set; }

        public ICommand F4Command { get; set; }

        public ICommand F5Command { get; set; }

        public ICommand F8Command { get; set; }

        public ICommand MostrarPainelDireitoCommand { get; set; }

        public ICommand VisualizarRelatorioCommand { get; set; }

        #endregion Commands

        #region Navegacao

        /// <summary>
        /// Removes itself from Navigated on its first call, so it handles only one navigation per
        /// subscription.
        /// </summary>
        private void NavigationServiceOnNavigated(object sender, RegionNavigationEventArgs regionNavigationEventArgs)
        {
            NavigationService.Navigated -= NavigationServiceOnNavigated;
        }

        private void Visualizar()
        {
            var parametros = new NavigationParameters
            {
                { "ItemModuloCreator", 159 }
            };
            Navegar("RelatorioFichaView", (navigationResult) => { }, parametros);
        }

        private bool PodeVisualizar()
        {
            // True when the user can run the Administrador or the AdministradorIndustria function.
            return DadosSistema.PodeExecutarFuncao(typeof(Administrador), typeof(AdministradorIndustria));
        }

        protected override void Navegar(object parametro)
        {
            #region Validação dos parametros

            // Only an ISelecaoCommandParameter is accepted; any other argument, null included,
            // ends in an exception.
            var parametros = parametro as ISelecaoCommandParameter;
            if (parametros == null)
            {
                throw new Exception("Parâmetros do comando inválidos");
            }

            #endregion

            Navegar(parametros.View, result =>
            {
                // A navigation whose context carries the value "Acesso negado!" among its
                // parameters is treated as refused: Resolucao is updated and not reset, and ?.
                // skips both calls when there is no Resolucao.
                if (result.Context.Parameters.Any(x => x.Value.Equals("Acesso negado!")))
                {
                    Resolucao?.Update();
                    return;
                }
                Resolucao?.Reset();

            }, parametros.Parametros);

        }

        #endregion Navegacao

        #region Métodos privados

        private void MostrarPainelDireito()
        {
            // Toggles between "0" and "1"; any other value, null included, becomes "0", e.g. null
            // → "0" → "1".
            EstadoDaAnimacao = EstadoDaAnimacao == "0" ? "1" : "0";
        }

        private bool PodeAdicionar()
        {
            return true;
        }

        private bool PainelDireitoLocacaoSelecionado()
        {
            return SeletorDireito.Painel.Is<PainelDireitoLocacao>();
        }

        #endregion

        #region Métodos

        private void AdicionarLocacao()
        {
            // The empty LocacaoDtoNull is projected before the panel is selected, so the ficha
            // already holds a blank rental when it becomes the current panel.
            SeletorDireito.Get<PainelFichaLocacao>().ProjetarLocacao(new LocacaoDtoNull());
            SeletorDireito.Selecionar<PainelFichaLocacao>();
        }

        private void SeletorDireitoOnPainelChanged(object sender, IPainel iPainel)
        {
            // Calls Habilitar on the left map panel with the right selector and
            // PainelDireitoLocacao as its type argument; ?. skips the call when Get returns null.
            SeletorEsquerdo.Get<PainelEsquerdoMapaLocacoes>()?.Habilitar<PainelDireitoLocacao>(SeletorDireito);
        }

        #endregion Métodos

        #region Seletores

        public Seletor<IPainel> SeletorEsquerdo
        {
            get => GetProperty(() => SeletorEsquerdo);
            set => SetProperty(() => SeletorEsquerdo, value);
        }

        public Seletor<IPainel> SeletorDireito
        {
            get => GetProperty(() => SeletorDireito);
            set => SetProperty(() => SeletorDireito, value);
        }

        #endregion Fim Seletores

        #region Eventos

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);
            // Resolucao is refreshed only after the base class has processed the parameters.
            Resolucao?.Update();
        }

        #endregion Eventos

        #region Destruição

        public override void Dispose()
        {
            // Unhooked before base.Dispose, so this handler is no longer called on a disposed
            // view-model.
            SeletorDireito.PainelChanged -= SeletorDireitoOnPainelChanged;
            base.Dispose();
        }

        #endregion Destruição
    }
}
