/*
 * Extends the taxed ICMS view model with a percentage reduction of the calculation base, mirrored
 * in Dto.Imposto.PercentualReducaoBaseCalculoIcms. Saving first runs the inherited chain, which
 * rebuilds Imposto. It then sets the reduction and the other-state flag on the new object.
 */
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Impostos
{
	public class ImpostoTributadoComReducaoViewModel : ImpostoTributadoViewModel
	{
	    public ImpostoTributadoComReducaoViewModel(ConhecimentoTransporteEletronicoDto dto, int cst) : base(dto, cst)
	    {
	    }

	    public decimal PercentualReducaoBaseCalculoIcms
		{
			get => GetProperty(() => PercentualReducaoBaseCalculoIcms);
		    set => SetProperty(() => PercentualReducaoBaseCalculoIcms, value, () =>
		    {
		        Dto.Imposto.PercentualReducaoBaseCalculoIcms = value;
		    });
		}

		public override void ProjectedAsViewModel()
		{
			PercentualReducaoBaseCalculoIcms = Dto.Imposto.PercentualReducaoBaseCalculoIcms;
			base.ProjectedAsViewModel();
		}

		public override void AtualizarDto<T>(ref T dto)
		{
		    if (!(dto is ConhecimentoTransporteEletronicoDto dtoConhecimentoTransporteEletronico))
		    {
		        return;
		    }

		    base.AtualizarDto(ref dtoConhecimentoTransporteEletronico);

			dtoConhecimentoTransporteEletronico.Imposto.PercentualReducaoBaseCalculoIcms = PercentualReducaoBaseCalculoIcms;
            // IsOutraUf comes from ImpostoParaOutraUf of this view model's own Dto, not from the
            // target DTO being filled.
            dtoConhecimentoTransporteEletronico.Imposto.IsOutraUf = base.Dto.ImpostoParaOutraUf;
		}
	}
}
