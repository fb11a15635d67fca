/*
 * A delivery-date option for a date range, fixed to TipoData.NoPeriodo. ComDataViewModel keeps the
 * start date, and this class adds DataFinal, stored in DataEntregaFinal. Each method handles its
 * own field and then defers to the base. A save therefore writes DataEntregaFinal, DataEntrega and
 * TipoDataEntrega.
 */
using System;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Entregas
{
	public class NoPeriodoViewModel : ComDataViewModel
	{
		public NoPeriodoViewModel(ConhecimentoTransporteEletronicoDto dto) : base(dto, TipoData.NoPeriodo)
		{
		}

		public DateTime DataFinal
		{
			get => GetProperty(() => DataFinal);
			set => SetProperty(() => DataFinal, value);
		}

		public override void ProjectedAsViewModel()
		{
		    DataFinal = Dto.DataEntregaFinal;
			base.ProjectedAsViewModel();
		}

		public override void AtualizarDto<T>(ref T dto)
		{
		    if (!(dto is ConhecimentoTransporteEletronicoDto dtoConhecimentoTransporteEletronico))
		    {
		        return;
		    }

		    dtoConhecimentoTransporteEletronico.DataEntregaFinal = DataFinal;

			base.AtualizarDto(ref dtoConhecimentoTransporteEletronico);
		}
	}
}
