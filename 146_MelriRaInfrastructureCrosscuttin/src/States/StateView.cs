/*
 * Navigation state that re-derives itself from the Prism region. VerificarEstado counts the views
 * in the region and stores StateView<Navegacao> when there are two or more, or StateView<Normal>
 * otherwise, then returns the new object. The type argument serves only as a label for the state.
 */
using System;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.Mvvm.States
{
    public abstract class StateView
    {
        public NavigationBase Navigation { get; set; }

        protected StateView(NavigationBase navigation)
        {
            Navigation = navigation;
        }

        public abstract StateView VerificarEstado();
    }

    public class StateView<T> : StateView
    {
        public StateView(NavigationBase navigation) : base(navigation)
        {
        }

        public override StateView VerificarEstado()
        {
            if (Navigation.NavigationService.Region.Views.Count() > 1)
            {
                Navigation.Estado = new StateView<Navegacao>(Navigation);
            }
            else
            {
                Navigation.Estado = new StateView<Normal>(Navigation);
            }

            return Navigation.Estado;
        }
    }
}
