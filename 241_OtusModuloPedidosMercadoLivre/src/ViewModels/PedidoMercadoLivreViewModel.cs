/*
 * Wraps one Mercado Livre order as a list row that can be toggled as selected, opens a form view
 * model built from the same order, and supplies the list and record titles.
 */
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.MercadoLivre.Classes.Pedidos;
using Otus.Infraestrutura.ViewModels;
using System.Linq.Expressions;

namespace Otus.Modulo.PedidosMercadoLivre.ViewModels
{
    public class PedidoMercadoLivreViewModel : ViewModelDtoBase<Order>, IViewModelPrincipal, IViewModelSelecao
    {
        #region Construtores

        public PedidoMercadoLivreViewModel(){}

        public PedidoMercadoLivreViewModel(Order dto) : base(dto){}

        #endregion

        public override void ProjectedAsViewModel()
        {
            
        }

        #region PropriedadesSelecao

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        #endregion

        #region <Comandos>

        public void Selecionar()
        {
            // Each call flips the flag, so a second call undoes the first.
            Selecionado = !Selecionado;
        }

        #endregion

        #region <IViewModel>

        public IFormulario CriarFormulario()
        {
            // The form view model is built from the wrapped order held by the base class.
            return new PedidoMercadoLivreFormularioViewModel(Dto);
        }

        public string ToTituloLista()
        {
            return "Pedidos Mercado Livre";
        }

        public string ToTituloFicha()
        {
            return "Pedido Mercado Livre";
        }

        #endregion

    }
}
