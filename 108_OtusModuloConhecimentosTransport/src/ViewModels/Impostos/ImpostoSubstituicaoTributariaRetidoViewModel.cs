/*
 * The view model for the retained ICMS-ST tax case, built directly on ImpostoViewModel with the
 * fixed situation code 60. Its four amounts are read from Dto.Imposto. Each setter also pushes its
 * value into the view model's own Dto at once, and AtualizarDto copies all four onto a target DTO.
 * Three of the amounts carry NaoPermitirValorMenorIgualZeroAttribute with a required-field
 * message; ValorCredito carries none.
 */
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Impostos
{
    public class ImpostoSubstituicaoTributariaRetidoViewModel : ImpostoViewModel
    {
        public ImpostoSubstituicaoTributariaRetidoViewModel(ConhecimentoTransporteEletronicoDto dto) 
            : base(dto, 60)
        {
        }

        [NaoPermitirValorMenorIgualZeroAttribute(ErrorMessage = "O campo 'Valor da base de calculo ICMS ST Retido' é obrigatório.")]
        public decimal ValorBaseCalculoIcmsSTRetido
        {
            get => GetProperty(() => ValorBaseCalculoIcmsSTRetido);
            // The setter callback writes straight into Dto.Imposto. That object must therefore
            // exist before any assignment, including the ones in ProjectedAsViewModel.
            set => SetProperty(() => ValorBaseCalculoIcmsSTRetido, value, () =>
            {
                Dto.Imposto.ValorBaseCalculoIcmsSTRetido = value;
            });
        }

        [NaoPermitirValorMenorIgualZeroAttribute(ErrorMessage = "O campo 'Valor do ICMS ST Retido' é obrigatório.")]
        public decimal ValorIcmsSTRetido
        {
            get => GetProperty(() => ValorIcmsSTRetido);
            set => SetProperty(() => ValorIcmsSTRetido, value, () =>
            {
                Dto.Imposto.ValorIcmsSTRetido = value;
            });
        }

        [NaoPermitirValorMenorIgualZeroAttribute(ErrorMessage = "O campo 'Percentual do ICMS ST Retido' é obrigatório.")]
        public decimal PercentualIcmsSTRetido
        {
            get => GetProperty(() => PercentualIcmsSTRetido);
            set => SetProperty(() => PercentualIcmsSTRetido, value, () =>
            {
                Dto.Imposto.PercentualIcmsSTRetido = value;
            });
        }

        public decimal ValorCredito
        {
            get => GetProperty(() => ValorCredito);
            set => SetProperty(() => ValorCredito, value, () =>
            {
                Dto.Imposto.ValorCredito = value;
            });
        }

        public override void ProjectedAsViewModel()
        {
            // Each assignment reloads one field from Dto.Imposto. Because the setters write back
            // into that same Dto.Imposto, the values stored there stay as they were.
            ValorBaseCalculoIcmsSTRetido = Dto.Imposto.ValorBaseCalculoIcmsSTRetido;
            ValorIcmsSTRetido = Dto.Imposto.ValorIcmsSTRetido;
            PercentualIcmsSTRetido = Dto.Imposto.PercentualIcmsSTRetido;
            ValorCredito = Dto.Imposto.ValorCredito;
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            if (!(dto is ConhecimentoTransporteEletronicoDto dtoConhecimentoTransporteEletronico))
            {
                return;
            }

            // base.AtualizarDto runs first because ImpostoViewModel replaces Imposto with a new
            // ImpostoDto that holds only the situation code. The four fields are then set on that
            // new object; written before this call, they would be lost.
            base.AtualizarDto(ref dtoConhecimentoTransporteEletronico);
            dtoConhecimentoTransporteEletronico.Imposto.ValorBaseCalculoIcmsSTRetido = ValorBaseCalculoIcmsSTRetido;
            dtoConhecimentoTransporteEletronico.Imposto.ValorIcmsSTRetido = ValorIcmsSTRetido;
            dtoConhecimentoTransporteEletronico.Imposto.PercentualIcmsSTRetido = PercentualIcmsSTRetido;
            dtoConhecimentoTransporteEletronico.Imposto.ValorCredito = ValorCredito;
        }
    }
}
