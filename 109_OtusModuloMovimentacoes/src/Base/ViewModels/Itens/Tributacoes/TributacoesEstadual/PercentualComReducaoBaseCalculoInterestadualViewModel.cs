/*
 * Adds PercentualFundoCombatePobreza and PercentualInterno to
 * PercentualComReducaoBaseCalculoViewModel. It loads them from Dto before the base projects, and
 * writes them into the target PercentualDto before the base update runs.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public class PercentualComReducaoBaseCalculoInterestadualViewModel : PercentualComReducaoBaseCalculoViewModel
    {
        public PercentualComReducaoBaseCalculoInterestadualViewModel(PercentualDto dto)
            : base(dto)
        {
        }

        /// <summary>
        /// These setters pass no callback to SetProperty, so the values reach a PercentualDto only
        /// through AtualizarDto.
        /// </summary>
        public decimal PercentualFundoCombatePobreza
        {
            get { return GetProperty(() => PercentualFundoCombatePobreza); }
            set { SetProperty(() => PercentualFundoCombatePobreza, value); }
        }

        public decimal PercentualInterno
        {
            get { return GetProperty(() => PercentualInterno); }
            set { SetProperty(() => PercentualInterno, value); }
        }

        public override void ProjectedAsViewModel()
        {
            PercentualFundoCombatePobreza = Dto.PercentualFundoCombatePobreza;
            PercentualInterno = Dto.PercentualInterno;
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var entity = dto as PercentualDto;
            // A target that is not a PercentualDto becomes null under the as cast, and the method
            // leaves before the base is reached.
            if (HelperObject.IsNull(entity))
                return;

            entity.PercentualFundoCombatePobreza = PercentualFundoCombatePobreza;
            entity.PercentualInterno = PercentualInterno;

            base.AtualizarDto(ref entity);
        }
    }
}
