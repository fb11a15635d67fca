/*
 * Adds PercentualSimplesNacional and ValorCreditoSimplesNacional to
 * PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaViewModel. They are loaded before
 * the base projection and written before the base update. Totalizar is overridden so the credit
 * value is refreshed before the base Totalizar runs.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public class PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacionalViewModel : PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaViewModel
    {
        public PercentualTributadoComReducaoBaseCalculoESubstituicaoTributariaSimplesNacionalViewModel(PercentualDto dto)
            : base(dto)
        {
        }

        public decimal PercentualSimplesNacional
        {
            get { return GetProperty(() => PercentualSimplesNacional); }
            // The callback passed to SetProperty copies the value into the matching Dto field.
            // ValorCreditoSimplesNacional below does the same.
            set { SetProperty(() => PercentualSimplesNacional, value, () => Dto.PercentualSimplesNacional = PercentualSimplesNacional); }
        }

        public decimal ValorCreditoSimplesNacional
        {
            get { return GetProperty(() => ValorCreditoSimplesNacional); }
            set { SetProperty(() => ValorCreditoSimplesNacional, value, () => Dto.ValorCreditoSimplesNacional = ValorCreditoSimplesNacional); }
        }

        public override void ProjectedAsViewModel()
        {
            PercentualSimplesNacional = Dto.PercentualSimplesNacional;
            ValorCreditoSimplesNacional = Dto.ValorCreditoSimplesNacional;
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var entity = dto as PercentualDto;
            if (HelperObject.IsNull(entity))
                return;

            entity.PercentualSimplesNacional = PercentualSimplesNacional;
            entity.ValorCreditoSimplesNacional = ValorCreditoSimplesNacional;

            base.AtualizarDto(ref entity);
        }

        /// <summary>
        /// The first step reads ValorCreditoSimplesNacional from this instance's own Dto, not from
        /// percentualDto. The argument is used only by the base Totalizar.
        /// </summary>
        public override void Totalizar(PercentualDto percentualDto)
        {
            ValorCreditoSimplesNacional = Dto.ValorCreditoSimplesNacional;

            base.Totalizar(percentualDto);
        }
    }
}
