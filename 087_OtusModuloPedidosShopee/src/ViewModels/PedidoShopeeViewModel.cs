/*
 * Wraps a Shopee order DTO for list screens: it holds a selection flag, toggles it, builds a form
 * view model from the same DTO, and returns fixed titles for the list and single-record views.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.ApiShopee.Classes.V2_0.Pedidos;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.PedidosShopee.ViewModels
{
    public class PedidoShopeeViewModel:ViewModelDtoBase<Order>, IViewModelPrincipal, IViewModelSelecao
    {
        public PedidoShopeeViewModel( )
        {
        }

        public PedidoShopeeViewModel( Order dto)
            : base(dto)
        {
        }

        public override void ProjectedAsViewModel( )
        {
        }

        public bool Selecionado 
        {
            get { return base.GetProperty(( ) => Selecionado); }
            set { base.SetProperty(( ) => Selecionado, value); }
        }

        public void Selecionar() 
        {
            // Inverts the current flag, so two calls in a row leave the selection unchanged.
            this.Selecionado = !this.Selecionado;
        }        

        public IFormulario CriarFormulario( )
        {
            // The form gets only the wrapped DTO, not this view model, so the selection flag is
            // not passed on.
            return new PedidoShopeeFormularioViewModel(this.Dto);
        }

        #region IViewModelPrincipal

        public string ToTituloLista( )
        {
            return "Pedidos Shopee";
        }

        public string ToTituloFicha( )
        {
            return "Pedido Shopee";
        }
        #endregion
    }
}
