/*
 * Detail view model that forwards navigation requests to the NavigationBase given at construction.
 * Navegar takes a bound command parameter and requires an ISelecaoCommandParameter. It passes that
 * parameter's view name and parameters on, with a result callback that does nothing.
 */
using System;
using System.Linq.Expressions;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Prism.Regions;

namespace Otus.Infraestrutura.ViewModels
{
    public class FichaManutencaoDetalheNavegacaoBase<TDto, TNavigationBase> : FichaManutencaoDetalheBase<TDto>
        where TDto : class
        where TNavigationBase : NavigationBase
    {
        public FichaManutencaoDetalheNavegacaoBase(TDto dto, TNavigationBase navigationBase) : base(dto)
        {
            Navigation = navigationBase;
        }

        /// <summary>
        /// Left empty, so no DTO fields are projected into this view model.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
        }


        public void Navegar(object parametro)
        {
            var selecaoCommandParameter = parametro as ISelecaoCommandParameter;
            if (selecaoCommandParameter == null)
            {
                // Any other parameter type, including null, throws instead of navigating.
                throw new Exception("Parâmetros do comando inválidos");
            }
            Navegar(selecaoCommandParameter.View, result => { }, selecaoCommandParameter.Parametros);
        }


        void Navegar(string view, Action<NavigationResult> navigationResultAction, NavigationParameters navigationParameters)
        {
            // Navigation always receives a parameter collection, even when the selection carried
            // none.
            var parametros = navigationParameters ?? new NavigationParameters();
            Navigation.Navegar(view, navigationResultAction, parametros);
        }

        TNavigationBase Navigation { get; }
    }
}
