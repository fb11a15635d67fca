/*
 * Defines an auxiliary tab that wraps another view model and passes the base class the fixed texts
 * "iFood" and "Catálogos".
 */
namespace Otus.Modulo.MenusRapido.ViewModels {
    using System.Linq.Expressions;
    using DevExpress.Mvvm;
    using MelriRa.Application.Main.Dto.Cadastros.MenusRapido;
    using MelriRa.Application.Main.Dto.Cadastros.TabelasPreco;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
    using Infraestrutura.ViewModels;

    public class IfoodAbaViewModel : AbaAuxiliarViewModelBase
    {
        /// <summary>
        /// The wrapped view model goes to the base unchanged, and this class keeps no state of its
        /// own.
        /// </summary>
        public IfoodAbaViewModel(IViewModelDtoBase viewModel)
            : base("iFood", "Catálogos", viewModel)
        {
        }
    }
}
