/*
 * On projection, wraps the item's Pis DTO in an entry-side CST view model. It is assigned before
 * the base projection, which delegates to it.
 */
#region

using MelriRa.Application.Main.Dto.Movimentacoes;

#endregion

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesFederal.PISCOFINS
{
    public class PISEntradaViewModel : PisViewModel
    {
        public PISEntradaViewModel(ItemDto dto) : base(dto)
        {}

        public override void ProjectedAsViewModel()
        {
            ViewModel = new CSTPISCOFINSEntradaViewModel(Dto.Pis);
            base.ProjectedAsViewModel();
        }
    }
}
