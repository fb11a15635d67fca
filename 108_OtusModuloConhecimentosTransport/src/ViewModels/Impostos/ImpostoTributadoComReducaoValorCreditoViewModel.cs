/*
 * Adds a credit amount to the reduced-base taxed ICMS view model, keeping ValorCredito in step
 * with Dto.Imposto.ValorCredito. Loading sets the credit before the inherited fields. Saving lets
 * the base chain rebuild and fill Imposto first, then adds the credit to it.
 */
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Impostos
{
    public class ImpostoTributadoComReducaoValorCreditoViewModel : ImpostoTributadoComReducaoViewModel
    {
        public ImpostoTributadoComReducaoValorCreditoViewModel(ConhecimentoTransporteEletronicoDto dto, int cst) : base(dto, cst)
        {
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
            ValorCredito = Dto.Imposto.ValorCredito;
            base.ProjectedAsViewModel();
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            if (!(dto is ConhecimentoTransporteEletronicoDto dtoConhecimentoTransporteEletronico))
            {
                return;
            }

            // A ValorCredito written before this call would be lost, because ImpostoViewModel's
            // AtualizarDto installs a fresh ImpostoDto.
            base.AtualizarDto(ref dtoConhecimentoTransporteEletronico);
            dtoConhecimentoTransporteEletronico.Imposto.ValorCredito = ValorCredito;
        }
    }
}
