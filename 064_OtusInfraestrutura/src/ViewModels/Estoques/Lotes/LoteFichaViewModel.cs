/*
 * Binds the callback sheet base to the lot DTO and to the lot view model base.
 */
using Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesViewModel;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace Otus.Infraestrutura.ViewModels.Estoques.Lotes
{
    public class LoteFichaViewModel : FichaBaseCallBack<EstoqueLoteDto, LoteViewModelBase>
    {
    }
}
