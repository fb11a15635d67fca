/*
 * Main tab of the seller–client form, which passes only a fixed header, a section caption and the
 * wrapped view model to its base.
 */
#region Using

using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

#endregion

namespace Otus.Modulo.RelacoesVendedorCliente.ViewModels
{
    public class RelacaoVendedorClienteAbaViewModel : AbaPrincipalViewModelBase
    {
        public RelacaoVendedorClienteAbaViewModel(IViewModelPrincipal viewModel)
            : base("VINCULAÇÃO DE CLIENTES", "Dados principais", viewModel)
        { }
    }
}
