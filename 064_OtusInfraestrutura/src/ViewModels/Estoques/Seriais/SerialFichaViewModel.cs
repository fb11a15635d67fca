/*
 * Ficha view model that pairs EstoqueSerialDto with SerialViewModelBase. It adds no members, so
 * all its behaviour comes from FichaBaseCallBack.
 */
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Estoques.Seriais
{
    public class SerialFichaViewModel : FichaBaseCallBack<EstoqueSerialDto, SerialViewModelBase>
    {
        public SerialFichaViewModel()
        {
        }
    }
}
