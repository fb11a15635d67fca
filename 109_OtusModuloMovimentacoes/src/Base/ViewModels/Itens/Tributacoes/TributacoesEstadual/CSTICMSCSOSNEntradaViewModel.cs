/*
 * Situation view model for the entry movement types, whose percentage child is a
 * PercentualEntradaViewModel built over the same ItemDto after the base projection.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public class CSTICMSCSOSNEntradaViewModel : SituacaoTributariaViewModel
    {
        public CSTICMSCSOSNEntradaViewModel(ItemDto dto) : base(dto)
        {
        }

        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();
            PercentualViewModel = new PercentualEntradaViewModel(Dto);
            // The child is projected at once so its fields start filled from Dto.
            PercentualViewModel.ProjectedAsViewModel();
        }
    }
}
