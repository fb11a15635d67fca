/*
 * Adds no members of its own; all behaviour comes from AbaAuxiliarViewModelBase, which is
 * configured through the constructor.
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
    public class AutoatendimentoRetauranteAbaViewModel : AbaAuxiliarViewModelBase
    {
        #region Construtores
        /// <summary>
        /// Forwards two fixed strings and the given view model to the base, unchanged and without a
        /// null check.
        /// </summary>
        public AutoatendimentoRetauranteAbaViewModel(IViewModelDtoBase viewModel) : base("AUTOATENDIMENTO", "Aplicativo mobile e buffet", viewModel)
        {
        }
        #endregion
    }
}
