/*
 * Percentage view model for substitution under Simples Nacional. It adds three decimal fields that
 * mirror PercentualDto members: each setter hands SetProperty a callback that copies the value
 * into Dto. ProjectedAsViewModel loads them from Dto, AtualizarDto copies them into a target DTO,
 * and Totalizar takes only the credit value from a computed totals DTO. Each of these steps then
 * calls the base so that the inherited fields are handled too.
 */
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Tributacoes.TributacoesEstadual
{
    public class PercentualSubstituicaoTributariaSimplesNacionalViewModel : PercentualSubstituicaoTributariaViewModel
    {
        public PercentualSubstituicaoTributariaSimplesNacionalViewModel(PercentualDto dto) : base(dto)
        {
        }

        /// <summary>
        /// Like the two properties below, it passes a callback that mirrors the new value into Dto.
        /// </summary>
        public decimal PercentualSimplesNacional
        {
            get { return GetProperty(() => PercentualSimplesNacional); }
            set { SetProperty(() => PercentualSimplesNacional, value, () => Dto.PercentualSimplesNacional = PercentualSimplesNacional); }
        }

        public decimal ValorCreditoSimplesNacional
        {
            get { return GetProperty(() => ValorCreditoSimplesNacional); }
            set { SetProperty(() => ValorCreditoSimplesNacional, value, () => Dto.ValorCreditoSimplesNacional = ValorCreditoSimplesNacional); }
        }

        public decimal PercentualBaseCalculo
        {
            get { return GetProperty(() => PercentualBaseCalculo); }
            set { SetProperty(() => PercentualBaseCalculo, value, () => Dto.PercentualBaseCalculo = PercentualBaseCalculo); }
        }

        /// <summary>
        /// Own fields are loaded before the base projection runs.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
            PercentualSimplesNacional = Dto.PercentualSimplesNacional;
            ValorCreditoSimplesNacional = Dto.ValorCreditoSimplesNacional;
            PercentualBaseCalculo = Dto.PercentualBaseCalculo;
            base.ProjectedAsViewModel();
        }

        /// <summary>
        /// A dto that is not a PercentualDto, or null, is left untouched. Otherwise the three
        /// fields are written and the same object goes on to the base.
        /// </summary>
        public override void AtualizarDto<T>(ref T dto)
        {
            var tributacao = dto as PercentualDto;
            if (tributacao.IsNull())
            {
                return;
            }

            tributacao.PercentualSimplesNacional = PercentualSimplesNacional;
            tributacao.ValorCreditoSimplesNacional = ValorCreditoSimplesNacional;
            tributacao.PercentualBaseCalculo = PercentualBaseCalculo;

            base.AtualizarDto(ref tributacao);
        }

        /// <summary>
        /// Only the credit is taken from the totals. For example, totals with
        /// ValorCreditoSimplesNacional 12.50 set the property to 12.50, and its callback copies
        /// that into Dto. PercentualSimplesNacional and PercentualBaseCalculo keep what the user
        /// entered.
        /// </summary>
        public override void Totalizar(PercentualDto percentualDto)
        {
            ValorCreditoSimplesNacional = percentualDto.ValorCreditoSimplesNacional;
            base.Totalizar(percentualDto);
        }
    }
}
