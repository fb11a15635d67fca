/*
 * The view model for the taxed ICMS case, holding the calculation base, the rate and the tax
 * amount in step with Dto.Imposto. Changing the base or the rate recomputes ValorIcms through
 * CalcularImposto, and that setter writes the result into Dto.Imposto as well. All three fields
 * use the shared ValorMaiorQueZero check, which lets a zero through for codes 90 and 900.
 */
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Impostos
{
    public class ImpostoTributadoViewModel : ImpostoViewModel
    {
        public ImpostoTributadoViewModel(ConhecimentoTransporteEletronicoDto dto, int cst) : base(dto, cst)
        {
        }

        [System.ComponentModel.DataAnnotations.CustomValidation(typeof(ImpostoViewModel), nameof(ValorMaiorQueZero), ErrorMessage = "O campo 'Valor da base de cálculo do ICMS' é obrigatório.")]
        public decimal ValorBaseCalculoIcms
        {
            get
            {
                return GetProperty(() => ValorBaseCalculoIcms);
            }
            set
            {
                SetProperty(() => ValorBaseCalculoIcms, value, () =>
                {
                    Dto.Imposto.ValorBaseCalculoIcms = value;
                    // The recomputation uses whatever PercentualIcms holds at that moment, which
                    // may still be its earlier value.
                    CalcularImposto();
                });
            }
        }

        [System.ComponentModel.DataAnnotations.CustomValidation(typeof(ImpostoViewModel), nameof(ValorMaiorQueZero), ErrorMessage = "O campo 'Percentual ICMS' é obrigatório.")]
        public decimal PercentualIcms
        {
            get => GetProperty(() => PercentualIcms);
            set => SetProperty(() => PercentualIcms, value, () =>
            {
                Dto.Imposto.PercentualIcms = value;
                CalcularImposto();
            });
        }

        [System.ComponentModel.DataAnnotations.CustomValidation(typeof(ImpostoViewModel), nameof(ValorMaiorQueZero), ErrorMessage = "O campo 'Valor ICMS' é obrigatório.")]
        public decimal ValorIcms
        {
            get => GetProperty(() => ValorIcms);
            set => SetProperty(() => ValorIcms, value, () =>
            {
                Dto.Imposto.ValorIcms = value;
            });
        }

        /// <summary>
        /// Applies the rate as a percentage. For example, a base of 1000 and a rate of 12 give an
        /// aliquota of 0.12 and a ValorIcms of 120. A zero base or a zero rate gives a tax of zero.
        /// </summary>
        private void CalcularImposto()
        {
            var aliquota = PercentualIcms / 100;
            var valor = ValorBaseCalculoIcms * aliquota;

            ValorIcms = valor;
        }

        public override void ProjectedAsViewModel()
        {
            // Order matters here. PercentualIcms is set last, so when its callback recomputes,
            // ValorIcms is derived from the loaded base and rate and replaces the stored amount
            // assigned on the line before.
            ValorBaseCalculoIcms = Dto.Imposto.ValorBaseCalculoIcms;
            ValorIcms = Dto.Imposto.ValorIcms;
            PercentualIcms = Dto.Imposto.PercentualIcms;
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            if (!(dto is ConhecimentoTransporteEletronicoDto dtoConhecimentoTransporteEletronico))
            {
                return;
            }

            // The base call comes first because it swaps in a new ImpostoDto. The three values are
            // then written onto that object.
            base.AtualizarDto(ref dtoConhecimentoTransporteEletronico);
            dtoConhecimentoTransporteEletronico.Imposto.ValorBaseCalculoIcms = ValorBaseCalculoIcms;
            dtoConhecimentoTransporteEletronico.Imposto.PercentualIcms = PercentualIcms;
            dtoConhecimentoTransporteEletronico.Imposto.ValorIcms = ValorIcms;
        }
    }
}
