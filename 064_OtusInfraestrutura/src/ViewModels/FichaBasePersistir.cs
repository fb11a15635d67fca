/*
 * Save flow for a record form. GravarCommand is enabled only while the form exists and is valid.
 * It runs Gravar, which shows a loader, awaits the subclass's Persistir with the form and keeps
 * the result in DtoAtualizado. It then closes the view without the close confirmation.
 * OnParametroRetornado is subscribed only after a successful save, so the saved DTO is added to
 * the returned navigation parameters under the DTO type name. Incoming parameters may also carry a
 * selection callback, which is stored before the base handler runs.
 */
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;
using Prism.Regions;

namespace Otus.Infraestrutura.ViewModels
{
    public abstract class FichaBasePersistir<TDto, TViewModel> : FichaBase<TDto, TViewModel>
        where TDto : class
        where TViewModel : class, IViewModelBase
    {
        protected SelecaoNavigateParameterCallBack<TDto> SelecaoNavigateParameterCallBack;
        protected abstract Task<TDto> Persistir(IFormularioEntity formulario);

        protected FichaBasePersistir(string titulo) : base(titulo)
        {
            GravarCommand = new AsyncCommand(Gravar, PodeGravar);
        }

        protected virtual async Task Gravar()
        {
            try
            {
                LoaderProcessoService.MostrarLoader("Gravando...");
                DtoAtualizado = await Persistir(Formulario as IFormularioEntity);
                LoaderProcessoService.EsconderLoader();
                // Subscribed before FecharView so the parameters returned by this close carry the
                // saved DTO. When Persistir throws, nothing is subscribed and the view is not
                // closed.
                ParametroRetornado += OnParametroRetornado;
                DisableConfirmOnClose();
                FecharView();
            }
            catch (Exception e)
            {
                // Any failure while saving is shown to the user. The finally block hides the
                // loader, so on success it is hidden twice.
                e.ShowLastException();
            }
            finally
            {
                LoaderProcessoService.EsconderLoader();
            }
        }

        protected virtual bool PodeGravar()
        {
            return Formulario != null && Formulario.Valido;
        }

        public virtual void OnParametroRetornado(object sender, NavigationContext navigationContext)
        {
            navigationContext.Parameters.Add(typeof(TDto).Name, DtoAtualizado);
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters)
        {
            // The callback is looked up under the name of its closed generic type; an entry of
            // another type leaves the field null.
            ProcessarParametroInformadoCustomCallBack(navigationParameters[typeof(SelecaoNavigateParameterCallBack<TDto>).Name] as SelecaoNavigateParameterCallBack<TDto>);
            base.OnParametroInformado(sender, navigationParameters);
        }

        void ProcessarParametroInformadoCustomCallBack(SelecaoNavigateParameterCallBack<TDto> selecaoNavigateParameterCallBack)
        {
            SelecaoNavigateParameterCallBack = selecaoNavigateParameterCallBack;
        }

        public ICommand GravarCommand { get; set; }

        public virtual string DescricaoGravar => "Gravar";

        public override void Dispose()
        {
            ParametroRetornado -= OnParametroRetornado;
            GravarCommand = null;
            base.Dispose();
        }
    }
}
