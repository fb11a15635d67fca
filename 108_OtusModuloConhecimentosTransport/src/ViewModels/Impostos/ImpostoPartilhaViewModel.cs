/*
 * Exposes the DTO's ImpostoPartilha amounts and rates as bindable decimal properties for editing.
 * ProjectedAsViewModel copies values from Dto.ImpostoPartilha into the matching properties.
 * AtualizarDto builds a new ImpostoPartilhaDto from the properties, assigns it to the target DTO,
 * and then hands that DTO to the base.
 */
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Impostos
{
    public class ImpostoPartilhaViewModel : ViewModelDtoBase<ConhecimentoTransporteEletronicoDto>
    {
        public ImpostoPartilhaViewModel(ConhecimentoTransporteEletronicoDto dto) : base(dto)
        {
        }

        public decimal ValorBaseCalculoUFFim
        {
            get { return GetProperty(() => ValorBaseCalculoUFFim); }
            set { SetProperty(() => ValorBaseCalculoUFFim, value); }
        }

        public decimal PercentualFundoCombatePobreza
        {
            get { return GetProperty(() => PercentualFundoCombatePobreza); }
            set { SetProperty(() => PercentualFundoCombatePobreza, value); }
        }

        public decimal PercentualIcmsInterno
        {
            get { return GetProperty(() => PercentualIcmsInterno); }
            set { SetProperty(() => PercentualIcmsInterno, value); }
        }

        public decimal PercentualIcmsInterestadual
        {
            get { return GetProperty(() => PercentualIcmsInterestadual); }
            set { SetProperty(() => PercentualIcmsInterestadual, value); }
        }

        public decimal PercentualPartilha
        {
            get { return GetProperty(() => PercentualPartilha); }
            set { SetProperty(() => PercentualPartilha, value); }
        }

        public decimal ValorFundoCombatePobreza
        {
            get { return GetProperty(() => ValorFundoCombatePobreza); }
            set { SetProperty(() => ValorFundoCombatePobreza, value); }
        }

        public decimal ValorIcmsUFFim
        {
            get { return GetProperty(() => ValorIcmsUFFim); }
            set { SetProperty(() => ValorIcmsUFFim, value); }
        }

        public decimal ValorIcmsUFInicio
        {
            get { return GetProperty(() => ValorIcmsUFInicio); }
            set { SetProperty(() => ValorIcmsUFInicio, value); }
        }

        public override void ProjectedAsViewModel()
        {
            // Dto.ImpostoPartilha is read with no null check, so the DTO must already hold a
            // partilha object before this projection runs.
            ValorBaseCalculoUFFim = Dto.ImpostoPartilha.ValorBaseCalculoUFFim;
            PercentualFundoCombatePobreza = Dto.ImpostoPartilha.PercentualFundoCombatePobreza;
            PercentualIcmsInterno = Dto.ImpostoPartilha.PercentualIcmsInterno;
            PercentualIcmsInterestadual = Dto.ImpostoPartilha.PercentualIcmsInterestadual;
            ValorFundoCombatePobreza = Dto.ImpostoPartilha.ValorFundoCombatePobreza;
            ValorIcmsUFFim = Dto.ImpostoPartilha.ValorIcmsUFFim;
            ValorIcmsUFInicio = Dto.ImpostoPartilha.ValorIcmsUFInicio;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            // A target of any other type is left unchanged, and the base update is skipped as
            // well.
            if (!(dto is ConhecimentoTransporteEletronicoDto converteDto))
            {
                return;
            }

            // A new object replaces whatever ImpostoPartilha held before, so any field not set in
            // this initializer ends at its default instead of keeping its old value.
            converteDto.ImpostoPartilha = new ImpostoPartilhaDto
            {
                ValorBaseCalculoUFFim = ValorBaseCalculoUFFim,
                PercentualFundoCombatePobreza = PercentualFundoCombatePobreza,
                PercentualIcmsInterno = PercentualIcmsInterno,
                PercentualIcmsInterestadual = PercentualIcmsInterestadual,
                ValorFundoCombatePobreza = ValorFundoCombatePobreza,
                ValorIcmsUFFim = ValorIcmsUFFim,
                ValorIcmsUFInicio = ValorIcmsUFInicio
            };

            // The base update runs after the partilha values are written, on the same converted
            // reference.
            base.AtualizarDto(ref converteDto);
        }
    }
}
