/*
 * Wraps a view model as a tab with a fixed title and subtitle, passing validity through to the
 * wrapped model and disposing it together with the tab.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System;

namespace Otus.Modulo.EntregasDelivery.ViewModels
{
    public class EntregasAbaViewModel : IAbaViewModelBase, IDisposable
    {
        public EntregasAbaViewModel(IViewModelBase vm)
        {
            ViewModel = vm;
        }

        public void Dispose()
        {
            ViewModel.Dispose();
        }

        public string Titulo
        {
            get { return "CONTROLE DE ENTREGAS"; }
        }

        public short? Numero
        {
            get { return null; }
        }

        public string SubTitulo
        {
            get { return "Situação das entregas"; }
        }

        public bool Valido
        {
            get { return ViewModel.Valido; }
        }

        public IViewModelBase ViewModel { get; }

        /// <summary>
        /// Returns the same instance without storing the number, so Numero stays null.
        /// </summary>
        public IAbaViewModelBase SetarNumero(short numero)
        {
            return this;
        }
    }
}
