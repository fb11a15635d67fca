/*
 * Presents a wrapped view model as a tab with a fixed title and subtitle, and passes validity
 * checks and disposal through to that wrapped instance.
 */
namespace Otus.Modulo.Deliveries.ViewModels.Atendimentos
{
    using System;
    using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

    public class IdentificacaoChamadaAbaViewModel : IAbaViewModelBase, IDisposable
    {
        public IdentificacaoChamadaAbaViewModel(IViewModelBase vm)
        {
            // Valido and Dispose both read through this instance, so it must not be null.
            this.ViewModel = vm;
        }

        public void Dispose()
        {
            // Disposing the tab also disposes the wrapped view model.
            this.ViewModel.Dispose();
        }

        public string Titulo
        {
            get
            {
                return "IDENTIFICAÇÃO DO CLIENTE";
            }
        }

        public short? Numero { get; }

        public string SubTitulo
        {
            get
            {
                return "Identificar chamadas";
            }
        }

        public bool Valido
        {
            get
            {
                return this.ViewModel.Valido;
            }
        }

        public IViewModelBase ViewModel { get; }

        public IAbaViewModelBase SetarNumero(short numero)
        {
            // Returns this same instance to the caller.
            return this;
        }
    }
}
