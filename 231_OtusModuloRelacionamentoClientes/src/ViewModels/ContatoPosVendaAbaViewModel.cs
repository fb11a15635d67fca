/*
 * Builds the contacts tab by passing a fixed title, subtitle and the wrapped view model to
 * AbaAuxiliarViewModelBase.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.RelacionamentoClientes.ViewModels
{
    public class ContatoPosVendaAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ContatoPosVendaAbaViewModel(IViewModelDtoBase viewModel) : base("Contatos", "Controle de tarefas, pós-venda", viewModel) { }
    }
}
