/*
 * Extends the paged search with an advanced filter panel and a toggle between a basic and an
 * advanced mode, held as the string state EstadoDaAnimacao. The toggle command flips the state and
 * moves the focus flags between the two search areas. It is enabled only for users allowed by
 * DadosSistema.PodeExecutarFuncao. Results from the advanced filter are appended to the same paged
 * item list as the basic options. When the list reaches the end of a page, the next page is
 * requested from whichever mode is active.
 */
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels.Options;
using Otus.Infraestrutura.Models;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;

namespace Otus.Infraestrutura.ViewModels
{
    public class PesquisaAvancadaViewModel : PesquisaPaginacao
    {
        #region Atributos

        /// <summary>
        /// These two strings are the only values EstadoDaAnimacao takes in this class; the mode
        /// checks and the button caption both compare against them.
        /// </summary>
        public const string PesquisaBasica = "PesquisaBasica";
        public const string PesquisaAvancada = "PesquisaAvancada";

        #endregion

        #region Construtores

        public PesquisaAvancadaViewModel(IItens itens, FiltroAvancadoBase filtroAvancadoBase, params OpcaoBase[] opcoes) : base(itens)
        {
            // PodeTrocarPesquisa is the command's can-execute check.
            TrocarPesquisaCommand = new DelegateCommand(TrocarPesquisa, PodeTrocarPesquisa);
            EstadoDaAnimacao = PesquisaBasica;
            FocoNaBuscaBasica = EstadoDaAnimacao == PesquisaBasica;
            
            ContextoFiltroAvancado = filtroAvancadoBase;

            // The advanced filter uses the same page size as the item list, and its results are
            // added through the same handler used for paged options.
            ContextoFiltroAvancado.SetarRegistrosPorPagina(_itens.RegistrosPorPagina);
            ContextoFiltroAvancado.ResultadoEvent += ItemOnResultadoEvent;

            AdicionarOpcoes(opcoes);
        }

        #endregion

        #region Propriedades

        public bool FocoNaBuscaAvancada
        {
            get { return GetProperty(() => FocoNaBuscaAvancada); }
            set { SetProperty(() => FocoNaBuscaAvancada, value); }
        }

        public bool FocoNaBuscaBasica
        {
            get { return GetProperty(() => FocoNaBuscaBasica); }
            set { SetProperty(() => FocoNaBuscaBasica, value); }
        }

        public bool BuscaAvancadaRecebeFoco
        {
            get { return EstadoDaAnimacao == PesquisaAvancada; }
        }

        public string DescricaoBotaoTrocarPesquisa
        {
            get
            {
                if (EstadoDaAnimacao == PesquisaAvancada) return "Pesquisa básica";
                return "Pesquisa detalhada";
            }
        }

        public string EstadoDaAnimacao
        {
            get { return GetProperty(() => EstadoDaAnimacao); }
            set
            {
                SetProperty(() => EstadoDaAnimacao, value, () =>
                {                    
                    // The button caption is computed from the state, so its change has to be
                    // raised here for the view to refresh it.
                    RaisePropertyChanged(() => DescricaoBotaoTrocarPesquisa);
                });
            }
        }

        public FiltroAvancadoBase ContextoFiltroAvancado
        {
            get { return GetProperty(() => ContextoFiltroAvancado); }
            set { SetProperty(() => ContextoFiltroAvancado, value); }
        }

        #endregion

        #region Commands

        /// <summary>
        /// Clears the advanced filter, returns to basic mode and then clears the current basic
        /// option through the base class.
        /// </summary>
        public override void Limpar()
        {
            ContextoFiltroAvancado.Limpar();
            EstadoDaAnimacao = PesquisaBasica;
            base.Limpar();
        }

        public System.Windows.Input.ICommand TrocarPesquisaCommand { get; set; }

        #endregion

        #region Métodos

        public override void Dispose()
        {
            ContextoFiltroAvancado.ResultadoEvent -= ItemOnResultadoEvent;
            ContextoFiltroAvancado.Dispose();
            base.Dispose();
        }

        private void TrocarPesquisa()
        {
            // Example: from PesquisaBasica the state becomes PesquisaAvancada, FocoNaBuscaAvancada
            // becomes true and FocoNaBuscaBasica false. BuscaAvancadaRecebeFoco is computed, so
            // its change is raised by hand.
            EstadoDaAnimacao = EstadoDaAnimacao == PesquisaAvancada ? PesquisaBasica : PesquisaAvancada;

            FocoNaBuscaAvancada = EstadoDaAnimacao == PesquisaAvancada;
            FocoNaBuscaBasica = EstadoDaAnimacao == PesquisaBasica;

            RaisePropertyChanged(() => BuscaAvancadaRecebeFoco);
        }

        /// <summary>
        /// Método responsável por verificar se é possivel trocar de campo de busca
        /// </summary>
        private bool PodeTrocarPesquisa() => 
            DadosSistema.PodeExecutarFuncao(typeof(Gerencial),typeof(Administrador),typeof (AdministradorIndustria));

        protected override void ItensOnFinalPaginaEvent(object sender, short pagina)
        {
            // In advanced mode the requested page comes from the advanced filter; otherwise the
            // base class runs the current option.
            if (EstadoDaAnimacao == PesquisaAvancada)
            {
                ContextoFiltroAvancado.PesquisarCommand.Execute(pagina);
                return;
            }

            base.ItensOnFinalPaginaEvent(sender, pagina);
        }

        private void AdicionarOpcoes(OpcaoBase[] opcoes)
        {
            foreach (var opcao in opcoes)
            {
                AdicionarOpcao(opcao);
            }
        }

        #endregion
    }
}
