/*
 * A delivery-time option for a time window, fixed to TipoHora.NoIntervalo. ComHoraViewModel keeps
 * the start time, and this class adds HoraFinal, stored in HoraEntregaFinal. Each method handles
 * its own field and then defers to the base. A save therefore writes HoraEntregaFinal, HoraEntrega
 * and TipoHoraEntrega.
 */
using System;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Entregas
{
	public class NoIntervaloViewModel : ComHoraViewModel
	{
		public NoIntervaloViewModel(ConhecimentoTransporteEletronicoDto dto) : base(dto, TipoHora.NoIntervalo)
		{
		}

		public DateTime HoraFinal
		{
			get => GetProperty(() => HoraFinal);
			set => SetProperty(() => HoraFinal, value);
		}

		public override void ProjectedAsViewModel()
		{
			// Uses the same tick conversion as the start time, so 18:00 becomes 0001-01-01 18:00.
			HoraFinal = new DateTime(Dto.HoraEntregaFinal.Ticks);
			base.ProjectedAsViewModel();
		}

		public override void AtualizarDto<T>(ref T dto)
		{
		    if (!(dto is ConhecimentoTransporteEletronicoDto dtoConhecimentoTransporteEletronico))
		    {
		        return;
		    }

		    dtoConhecimentoTransporteEletronico.HoraEntregaFinal = TimeSpan.FromTicks(HoraFinal.Ticks);

			base.AtualizarDto(ref dtoConhecimentoTransporteEletronico);
		}
	}
}
