/*
 * A delivery-time option holding one time. HoraEntrega is a TimeSpan, so the value is shown as a
 * DateTime and converted in both directions by ticks.
 */
using System;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Entregas
{
	public class ComHoraViewModel : HoraEntregaViewModel
	{
		public ComHoraViewModel(ConhecimentoTransporteEletronicoDto dto, TipoHora tipoHora) : base(dto, tipoHora)
		{
		}

		public DateTime Hora
		{
			get => GetProperty(() => Hora);
			set => SetProperty(() => Hora, value);
		}

		public override void ProjectedAsViewModel()
		{
			// DateTime ticks count from 0001-01-01, so a HoraEntrega of 14:30 becomes 0001-01-01
			// 14:30. A negative HoraEntrega would make this constructor throw.
			Hora = new DateTime(Dto.HoraEntrega.Ticks);
			base.ProjectedAsViewModel();
		}

		public override void AtualizarDto<T>(ref T dto)
		{
		    if (!(dto is ConhecimentoTransporteEletronicoDto dtoConhecimentoTransporteEletronico))
		    {
		        return;
		    }

		    // The result is a pure time of day only while Hora stays on 0001-01-01. Each later day
		    // in Hora adds 24 hours to the TimeSpan.
		    dtoConhecimentoTransporteEletronico.HoraEntrega = TimeSpan.FromTicks(Hora.Ticks);

			base.AtualizarDto(ref dtoConhecimentoTransporteEletronico);
		}
	}
}
