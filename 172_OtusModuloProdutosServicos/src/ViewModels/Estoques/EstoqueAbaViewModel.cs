/*
 * Builds the "ESTOQUES" auxiliary tab around the given view model, and picks its second caption
 * string from the running system type.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Estoques
{
    public class EstoqueAbaViewModel : AbaAuxiliarViewModelBase
    {
        public EstoqueAbaViewModel(IViewModelDtoBase viewModel) :
            base(
                "ESTOQUES",
                 DadosSistema.Sistema.Is<Comercial>() ? "Quantidade" : "Lote, grade, serial, quantidade"
                , viewModel)
        {
        }
    }


}
