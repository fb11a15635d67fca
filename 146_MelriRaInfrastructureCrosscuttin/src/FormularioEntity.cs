/*
 * Form built around a private deep copy of a DTO, into which the tabs write through ToDto. When a
 * principal tab whose view model implements IViewModelAtivoBase is added, its activation event
 * enables or disables every auxiliary tab.
 */
using System.Linq;
using System.Collections.Specialized;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using NClone;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Extensions;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm
{
    public abstract class FormularioEntity<TDto> : Formulario, IFormularioEntity where TDto : class
    {


        #region Dto 

        public TDto Dto { get; }

        #endregion

        protected FormularioEntity(TDto dto)
        {

            // A null DTO is rejected, so Dto is never null after construction.
            if (dto == null)
            {
                throw new System.Exception("Objeto inválido - dto");
            }
            Dto = Clone.ObjectGraph(dto); // limpando a referência para nunca modificar o objeto original.

        }

        /// <summary>
        /// Only Add is handled: tabs of other types or with other view models are skipped, and
        /// removal or reset leaves existing subscriptions in place.
        /// </summary>
        protected override void AbasOnCollectionChanged(object sender, NotifyCollectionChangedEventArgs notifyCollectionChangedEventArgs)
        {
            switch (notifyCollectionChangedEventArgs.Action)
            {
                case NotifyCollectionChangedAction.Add:
                    foreach (var item in notifyCollectionChangedEventArgs.NewItems)
                    {
                        var viewModelAtivoBase = (((item as AbaPrincipalViewModelBase)
                            ?.ViewModel) as IViewModelAtivoBase);

                        if (viewModelAtivoBase != null)
                        {
                            viewModelAtivoBase.AtivouEvent += ViewModelOnAtivouEvent;
                        }
                    }
                    break;
            }
        }

        /// <summary>
        /// Copies the activation flag onto each auxiliary tab; an event with true enables them all,
        /// and false disables them.
        /// </summary>
        private void ViewModelOnAtivouEvent(object sender, bool args)
        {
            foreach (var item in Abas
                .Where(x => x is AbaAuxiliarViewModelBase)
                .Cast<AbaAuxiliarViewModelBase>())
            {
                item.IsEnabled = args;
            }
        }

        public T ToDto<T>() where T : class
        {
            // A local copy of the reference: tabs may change the object's contents, but replacing
            // it through ref does not change the Dto property. The result is null if the object is
            // not a T.
            var dto = Dto;
            foreach (var abaDtoViewModelBase in Abas.OfType<IAbaDtoViewModelBase>())
            {
                abaDtoViewModelBase.ToDto(ref dto);
            }

            return dto as T;
        }
    }
}
