/*
 * Defines the auxiliary tab for menu items, wrapping another view model and passing the base class
 * the texts "Itens do menu" and "Grupos e observações".
 */
namespace Otus.Modulo.MenusRapido.ViewModels {
    using System.Linq.Expressions;
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
    using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
    using MelriRa.Application.Main.Dto.Consultas;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using MelriRa.Infrastructure.Crosscutting.Ui.Binding.Dto;
    using Infraestrutura.ViewModels;

    public class ItensMenuAbaViewModel : AbaAuxiliarViewModelBase
    {
        /// <summary>
        /// The class adds no members, so everything the tab does with these texts and the wrapped
        /// view model comes from AbaAuxiliarViewModelBase.
        /// </summary>
        public ItensMenuAbaViewModel(IViewModelDtoBase viewModel)
            : base("Itens do menu", "Grupos e observações", viewModel)
        {
        }
    }
}
