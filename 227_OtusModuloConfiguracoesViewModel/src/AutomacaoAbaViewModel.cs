/*
 * Follows the same pattern as the other Aba view models: the class only fixes the strings given to
 * AbaAuxiliarViewModelBase.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Distributed.Wcf.Main;
using MelriRa.Distributed.Wcf.Main.ServiceReferenceMain;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Prism.Regions;
using System.Windows;

namespace Otus.Modulo.Configuracoes.ViewModels
{
    public class AutomacaoAbaViewModel : AbaAuxiliarViewModelBase
    {
        #region Construtores
        /// <summary>
        /// Only these literals differ from the sibling classes; the view model parameter passes
        /// straight through to the base.
        /// </summary>
        public AutomacaoAbaViewModel(IViewModelDtoBase viewModel) : base("AUTOMAÇÃO", "Geração automática", viewModel)
        {
        }
        #endregion
    }
}
