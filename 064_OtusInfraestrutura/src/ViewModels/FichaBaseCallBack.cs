/*
 * Lets a form hand its edited entity back to whoever opened it. On navigation it stores the
 * SelecaoNavigateParameterCallBack found in the navigation parameters under that type's name.
 * CallBackCommand is enabled only while a valid form exists; it converts the form to TDto, passes
 * it to the stored callback, turns off the close confirmation and closes the view. When changes
 * are abandoned, a form that implements IFormularioEditavel restores its model.
 */
using System;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels
{
    public abstract class FichaBaseCallBack<TDto, TViewModel> : FichaBase<TDto, TViewModel>
        where TDto : class
        where TViewModel : class, new()
    {
        protected SelecaoNavigateParameterCallBack<TDto> SelecaoNavigateParameterCallBack;

        protected FichaBaseCallBack()
            : base("")
        {
            CallBackCommand = new DelegateCommand(CallBack, PodeCallBack);
            AbandonouAlteracoesEvent += OnAbandonouAlteracoesEvent;
        }

        public DelegateCommand CallBackCommand { get; set; }

        private bool PodeCallBack()
        {
            return HelperObject.IsNotNull(Formulario) && Formulario.Valido;
        }

        protected void CallBack()
        {
            ProcessarParametroRetornadoCustom();
            // The confirmation is switched off before FecharView, so the view closes after the
            // result is handed back without the close check running first.
            DisableConfirmOnClose();
            FecharView();
        }

        protected virtual void ProcessarParametroRetornadoCustom()
        {
            SelecaoNavigateParameterCallBack?.CallBack(((IFormularioEntity)Formulario).ToDto<TDto>());
        }

        protected override void OnParametroInformado(object sender, Prism.Regions.NavigationParameters navigationParameters)
        {
            base.OnParametroInformado(sender, navigationParameters);

            // A missing parameter, or one of another type, becomes null through the as-cast, and
            // ProcessarParametroRetornadoCustom then skips the callback through ?.
            ProcessarParametroInformadoCustomCallBack(navigationParameters[typeof(SelecaoNavigateParameterCallBack<TDto>).Name] as SelecaoNavigateParameterCallBack<TDto>);
        }

        private void ProcessarParametroInformadoCustomCallBack(SelecaoNavigateParameterCallBack<TDto> selecaoNavigateParameterCallBack)
        {
            SelecaoNavigateParameterCallBack = selecaoNavigateParameterCallBack;
        }

        private void OnAbandonouAlteracoesEvent(object sender, EventArgs eventArgs)
        {
            var formulario = Formulario as IFormularioEditavel;
            // A form that is not an IFormularioEditavel has no model to restore, so nothing
            // happens.
            if (HelperObject.IsNull(formulario))
            {
                return;
            }
            formulario.RestoreModel();
        }
    }
}
