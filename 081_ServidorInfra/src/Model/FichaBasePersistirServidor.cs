/*
 * Adds a save command to the form base that is enabled only while a form exists and is valid.
 * Gravar persists the form through the subclass's Persistir, keeps the returned DTO, hooks a
 * handler that adds that DTO to the returned navigation parameters under the DTO type's name,
 * turns off the close confirmation and closes the view. Any exception is shown to the user and the
 * view stays open.
 */
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Prism.Regions;
using System;
using System.Threading.Tasks;
using System.Windows.Input;

namespace Servidor.Infra.Model
{
    public abstract class FichaBasePersistirServidor<TDto, TViewModel> : FichaBaseServidor<TDto, TViewModel>
        where TDto : class
        where TViewModel : class, new()
    {
        public ICommand GravarCommand { get; set; }

        protected abstract Task<TDto> Persistir(IFormularioEntity formulario);

        protected FichaBasePersistirServidor(string titulo) : base(titulo)
        {
            GravarCommand = new AsyncCommand(Gravar, PodeGravar);
        }

        private async Task Gravar()
        {
            try
            {
                DtoAtualizado = await Persistir(Formulario as IFormularioEntity);

                ParametroRetornado += OnParametroRetornado;

                // Must run before FecharView so that closing does not ask whether to abandon
                // changes.
                DisableConfirmOnClose();

                FecharView();
            }
            catch (Exception ex)
            {
                ex.ShowLastException("", false, false);
            }
        }

        private bool PodeGravar()
        {
            return Formulario != null && Formulario.Valido;
        }

        private void OnParametroRetornado(object sender, NavigationContext navigationContext)
        {
            navigationContext.Parameters.Add(typeof(TDto).Name, DtoAtualizado);
        }

        public override void Dispose()
        {
            ParametroRetornado -= OnParametroRetornado;
            GravarCommand = null;

            base.Dispose();
        }
    }
}
