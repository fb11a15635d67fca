/*
 * Situation view model whose percentage child is a PercentualCSOSNSaidaViewModel, built over the
 * same ItemDto after the base projection has run.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public class CSOSNSaidaViewModel : SituacaoTributariaViewModel
    {
        public CSOSNSaidaViewModel(ItemDto dto) : base(dto)
        {
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            PercentualViewModel = new PercentualCSOSNSaidaViewModel(Dto);
            // The child is projected at once so its fields start filled from Dto.
            PercentualViewModel.ProjectedAsViewModel();
        }
    }
}
