/*
 * Single tab for the disassembly screen, passing fixed labels and the given main view model to the
 * base tab class.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.OrdensProducao.ViewModels {
    public class DesmontarAbaViewModel : AbaPrincipalViewModelBase {
        public DesmontarAbaViewModel(IViewModelPrincipal viewModel) : base("Desmontar", "Produto e matérias-primas", viewModel) {

        }
    }
}
