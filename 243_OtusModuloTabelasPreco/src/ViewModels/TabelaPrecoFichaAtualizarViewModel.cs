/*
 * Drives the screen that updates an existing price table. It builds the same form as the add
 * screen, but adds two checks. PodeGravar requires items to be selected and valid when the form's
 * list is the selected-items view model. Gravar asks for confirmation before saving when the
 * percentage changed and items exist.
 */
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Enums;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.TabelasPreco.ViewModels
{
    public class TabelaPrecoFichaAtualizarViewModel : FichaBaseAtualizar<TabelaPrecoDto, TabelaPrecoViewModel,ITabelaPrecoModuleService>
    {
        private TabelaPrecoViewModel _tabelaPrecoViewModel;

        public TabelaPrecoFichaAtualizarViewModel(IWService service) : base(service)
        {
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // Stored before the base handler runs, so the view model is already set for any later
            // step the base takes.
            _tabelaPrecoViewModel = navigationParameters[typeof(TabelaPrecoViewModel).Name] as TabelaPrecoViewModel;
            base.OnParametroInformado(sender, navigationParameters);
        }
         
        protected override void CriarFormulario()
            => Formulario = new TabelaPrecoFormulario(_tabelaPrecoViewModel.Dto, Service);

        protected override async Task Gravar()
        {
            // When the user declines, the method returns without calling base.Gravar, so nothing
            // is saved.
            if (!ConfirmarAtualizacao())
                return;
            await base.Gravar();
        }

        protected override bool PodeGravar()
        {
            // This branch applies only when the form's list view model is
            // TabelaPrecoItensSelecionadosViewModel. Otherwise the base rule decides.
            if ((Formulario as TabelaPrecoFormulario)?.ViewModelLista?.Is<TabelaPrecoItensSelecionadosViewModel>() == true)
            {
                // All three must hold: the selected items' Data is non-empty,
                // ItensTabelaPreco.Itens is non-empty, and the list is Valido. An empty selection
                // disables saving.
                return ((Itens<ItemTabelaPrecoPesquisaDto, ItemTabelaPrecoViewModel>)(Formulario as TabelaPrecoFormulario).ViewModelLista.To<TabelaPrecoItensSelecionadosViewModel>().Itens).Data.Any() && (Formulario as TabelaPrecoFormulario).ViewModelLista.To<TabelaPrecoItensSelecionadosViewModel>().ItensTabelaPreco.Itens.Any() && (Formulario as TabelaPrecoFormulario).ViewModelLista.To<TabelaPrecoItensSelecionadosViewModel>().Valido;
            }

            return base.PodeGravar();
        }

        private bool ConfirmarAtualizacao()
        {
            var formulario = (Formulario as TabelaPrecoFormulario);

            // Short-circuit order means the dialog appears only if the percentage changed and
            // items exist. Example: AlterouPercentual true with one item shows the dialog, and
            // "No" cancels. With zero items, the method returns true silently.
            return !formulario.ViewModel.AlterouPercentual
                   || !formulario.ViewModelLista.To<TabelaPrecoItensViewModel>().ItensTabelaPreco.Any()
                   || (DialogoFactory.MostrarDialogoSimNao("Todos os itens serão recalculados! Deseja continuar?", false, alignment: HorizontalAlignment.Center)
                       == MessageBoxResult.Yes);
        }
    }
} 
