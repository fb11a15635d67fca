/*
 * Multi-tab form container holding a list of tab view models. Two commands move the list's
 * position to the first or the last tab. Tabs are added through AdicionarFormulario, so which tab
 * each command reaches depends on the order in which they were added.
 */
using System.Linq.Expressions;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Lista = MelriRa.Infrastructure.Crosscutting.Mvvm.Lista<Otus.Infraestrutura.ViewModels.FichaMultiAbaFormularioBaseViewModel>;


namespace Otus.Infraestrutura.ViewModels
{
    public class FichaMultiAbaBaseViewModel : BaseMinimizar
    {
        public FichaMultiAbaBaseViewModel() 
        {
            ListaFormularios = new Lista();
            TrocarParaAbaAtendimentoCommand =new DelegateCommand(TrocarParaAbaAtendimento);
            TrocarParaAbaEntregaCommand = new DelegateCommand(TrocarParaAbaEntrega);
        }

        void TrocarParaAbaAtendimento()
        {
            ListaFormularios.PosicionarNoPrimeiro();
        }

        void TrocarParaAbaEntrega()
        {
            ListaFormularios.PosicionarNoUltimo();
        }

        public Lista ListaFormularios
        {
            get { return GetProperty(() => ListaFormularios); }
            set { SetProperty(() => ListaFormularios, value); }
        }

        public void AdicionarFormulario(FichaMultiAbaFormularioBaseViewModel formulario)
        {
            // Adds to the list the property holds now; the constructor's list is used unless the
            // setter has replaced it.
            ListaFormularios.Adicionar(formulario);
        }

        public ICommand TrocarParaAbaAtendimentoCommand { get; set; }
        public ICommand TrocarParaAbaEntregaCommand { get; set; }
    }
}
