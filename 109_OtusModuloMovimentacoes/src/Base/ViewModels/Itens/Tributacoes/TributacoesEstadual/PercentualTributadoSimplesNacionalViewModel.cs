/*
 * Holds PercentualSimplesNacional and ValorCreditoSimplesNacional over a PercentualDto.
 * ProjectedAsViewModel loads them from Dto. AtualizarDto writes them to a given PercentualDto
 * before calling ViewModelDtoBase. Totalizar takes the credit value from another PercentualDto.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public class PercentualTributadoSimplesNacionalViewModel : ViewModelDtoBase<PercentualDto>, IPercentualViewModel
    {
        public PercentualTributadoSimplesNacionalViewModel(PercentualDto dto)
            : base(dto)
        {
        }

        public decimal PercentualSimplesNacional
        {
            get { return GetProperty(() => PercentualSimplesNacional); }
            // The callback passed to SetProperty copies each value into the matching Dto field.
            // ValorCreditoSimplesNacional does the same.
            set { SetProperty(() => PercentualSimplesNacional, value, () => Dto.PercentualSimplesNacional = PercentualSimplesNacional); }
        }

        public decimal ValorCreditoSimplesNacional
        {
            get { return GetProperty(() => ValorCreditoSimplesNacional); }
            set { SetProperty(() => ValorCreditoSimplesNacional, value, () => Dto.ValorCreditoSimplesNacional = ValorCreditoSimplesNacional); }
        }

        public override void ProjectedAsViewModel()
        {
            // Does not call the ViewModelDtoBase version, so a subclass that calls base here gets
            // only these two fields loaded.
            PercentualSimplesNacional = Dto.PercentualSimplesNacional;
            ValorCreditoSimplesNacional = Dto.ValorCreditoSimplesNacional;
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
        /// Copies only the credit value, taken from the argument rather than from Dto, so a null
        /// percentualDto throws NullReferenceException. The method is not virtual.
        /// </summary>
        public void Totalizar(PercentualDto percentualDto)
        {
            ValorCreditoSimplesNacional = percentualDto.ValorCreditoSimplesNacional;
        }
    }
}
