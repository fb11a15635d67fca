/*
 * Item-level IPI view model for the output movement types. It wraps the item's IPI record in
 * CSTIPISaidaViewModel and leaves write-back to the base class.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesFederal.IPI
{
    public class IPISaidaViewModel : IPIViewModel
    {
        public IPISaidaViewModel(ItemDto dto) : 
            base(dto)
        {
        }

        public override void ProjectedAsViewModel()
        {
            // Created before the base call, because the base projects IpiViewModel and would
            // otherwise project a missing or stale child.
            IpiViewModel = new CSTIPISaidaViewModel(Dto.Ipi);
            base.ProjectedAsViewModel();
        }
    }
}
