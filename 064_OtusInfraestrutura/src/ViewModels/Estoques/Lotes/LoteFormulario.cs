/*
 * Builds the editable lot form over the lot DTO held by the given view model. It then attaches one
 * lot tab that works on that same view model.
 */
using Otus.Infraestrutura.ViewModels.Estoques.Lotes.LotesViewModel;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Infraestrutura.ViewModels.Estoques.Lotes
{
    public class LoteFormulario : FormularioEditavel<EstoqueLoteDto>
    {
        public LoteFormulario(LoteViewModelBase loteViewModelBase)
            : base(loteViewModelBase.EstoqueLoteDto)
        {
            AdicionarProjetarAbas(new LoteAbaViewModel(loteViewModelBase));
        }
    }
}
