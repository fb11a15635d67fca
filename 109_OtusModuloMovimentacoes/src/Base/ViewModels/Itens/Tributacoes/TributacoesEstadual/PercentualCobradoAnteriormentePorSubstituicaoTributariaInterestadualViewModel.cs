/*
 * Adds PercentualFundoCombatePobreza and PercentualInterno to
 * PercentualCobradoAnteriormentePorSubstituicaoTributariaViewModel and moves them between a
 * PercentualDto and the view. ProjectedAsViewModel loads both from Dto before the base loads its
 * own values. AtualizarDto writes both to the target dto before the base writes the rest.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public class PercentualCobradoAnteriormentePorSubstituicaoTributariaInterestadualViewModel : PercentualCobradoAnteriormentePorSubstituicaoTributariaViewModel
    {
        public PercentualCobradoAnteriormentePorSubstituicaoTributariaInterestadualViewModel(PercentualDto dto)
            : base(dto)
        {
        }

        /// <summary>
        /// Besides storing the value, the setter passes SetProperty a callback that copies it into
        /// Dto.PercentualFundoCombatePobreza. PercentualInterno below does the same for its own
        /// field.
        /// </summary>
        public decimal PercentualFundoCombatePobreza
        {
            get { return GetProperty(() => PercentualFundoCombatePobreza); }
            set { SetProperty(() => PercentualFundoCombatePobreza, value, () => Dto.PercentualFundoCombatePobreza = PercentualFundoCombatePobreza); }
        }

        public decimal PercentualInterno
        {
            get { return GetProperty(() => PercentualInterno); }
            set { SetProperty(() => PercentualInterno, value, () => Dto.PercentualInterno = PercentualInterno); }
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
            // A dto that is not a PercentualDto makes the as cast yield null, so nothing is
            // written and the base update is not called either.
            if (HelperObject.IsNull(entity))
                return;

            entity.PercentualFundoCombatePobreza = PercentualFundoCombatePobreza;
            entity.PercentualInterno = PercentualInterno;

            base.AtualizarDto(ref entity);
        }
    }
}
