/*
 * Presents a view model as a tab with fixed title and subtitle text, passing validity and disposal
 * through to that view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using System;

namespace Otus.Modulo.Deliveries.ViewModels.Atendimentos {
    public class TotalizacaoAbaViewModel : IAbaViewModelBase, IDisposable
    {
        public TotalizacaoAbaViewModel(IViewModelBase vm) {
            ViewModel = vm;
        }

        /// <summary>
        /// Disposing the tab also disposes the wrapped view model, so the tab owns it.
        /// </summary>
        public void Dispose() {
            ViewModel.Dispose();
        }

        public string Titulo {
            get {
                return "TOTALIZAÇÃO";
            }
        }

        public short? Numero { get; }

        public string SubTitulo {
            get {
                return "Total do pedido e frete";
            }
        }

        public bool Valido {
            get {
                return ViewModel.Valido;
            }
        }

        public IViewModelBase ViewModel { get; }

        /// <summary>
        /// Returns this same instance and leaves Numero unchanged, so calls can still be chained.
        /// </summary>
        public IAbaViewModelBase SetarNumero(short numero) {
            return this;
        }
    }
}
