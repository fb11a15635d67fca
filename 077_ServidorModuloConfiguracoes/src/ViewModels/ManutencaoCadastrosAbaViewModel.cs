/*
 * Declares the record-maintenance tab, giving the base class its fixed title, subtitle and wrapped
 * view model.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Servidor.Modulo.Configuracoes.ViewModels
{
    public class ManutencaoCadastrosAbaViewModel : AbaAuxiliarViewModelBase
    {
        public ManutencaoCadastrosAbaViewModel(IViewModelDtoBase viewModel) : base("MANUT. DE CADASTROS", "Editar e desativar registros", viewModel) { }
    }
}
