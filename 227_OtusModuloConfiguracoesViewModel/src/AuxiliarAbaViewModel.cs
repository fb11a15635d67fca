/*
 * Configures AbaAuxiliarViewModelBase with fixed strings and adds nothing else, so any change in
 * behaviour belongs in the base class.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Main;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Prism.Regions;
using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class AuxiliarAbaViewModel : AbaAuxiliarViewModelBase
    {
        #region Construtores
        /// <summary>
        /// The view model argument is handed to the base untouched, alongside the two literals.
        /// </summary>
        public AuxiliarAbaViewModel(IViewModelDtoBase viewModel) : base("AUXILIAR", "Configurações auxiliares", viewModel)
        {
        }
        #endregion
    }
}
