/*
 * Save flow that first asks a yes/no question, warning that the record cannot be edited later. Any
 * answer other than Yes returns without saving.
 */
using System.Threading.Tasks;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Prism.Regions;

namespace Otus.Infraestrutura.ViewModels
{
    public abstract class FichaPersistirComConfirmacao<TDto, TViewModel> : FichaBasePersistir<TDto, TViewModel>
        where TDto : class
        where TViewModel : class, IViewModelBase
    {
        protected FichaPersistirComConfirmacao(string titulo): base(titulo)
        {
            // Replaces the command built by the base constructor so it uses this class's
            // PodeGravar, which hides the base one. Gravar reaches the override through the
            // virtual call.
            GravarCommand = new AsyncCommand(Gravar, PodeGravar);
        }

        protected override async Task Gravar()
        {
            if (DialogoFactory.MostrarDialogoSimNao("Este cadastro não poderá ser editado posteriormente. Tem certeza que deseja gravar?") !=
                System.Windows.MessageBoxResult.Yes)
            { return; }
            await base.Gravar();
        }

        bool PodeGravar()
        {
            return Formulario != null && Formulario.Valido;
        }

        public override void Dispose()
        {
            ParametroRetornado -= OnParametroRetornado;
            GravarCommand = null;
            base.Dispose();
        }
    }
}
