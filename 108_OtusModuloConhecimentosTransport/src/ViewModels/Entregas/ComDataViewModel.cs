/*
 * A delivery-date option that carries one concrete date, kept in the Data property and mirroring
 * DataEntrega of the transport document DTO. Loading copies the date in before the base projection
 * runs. Saving writes the date back and then lets DataEntregaViewModel record the date type.
 */
using System;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Entregas
{
	public class ComDataViewModel : DataEntregaViewModel
	{
		public ComDataViewModel(ConhecimentoTransporteEletronicoDto dto, TipoData tipoData) : base(dto, tipoData)
		{
		}

		public DateTime Data
		{
			get => GetProperty(() => Data);
			set => SetProperty(() => Data, value);
		}

		public override void ProjectedAsViewModel()
		{
		    Data = Dto.DataEntrega;
			base.ProjectedAsViewModel();
		}

		public override void AtualizarDto<T>(ref T dto)
		{
		    // A DTO of any other type is left unchanged, and the base chain is skipped.
		    if (!(dto is ConhecimentoTransporteEletronicoDto dtoConhecimentoTransporteEletronico))
		    {
		        return;
		    }

		    dtoConhecimentoTransporteEletronico.DataEntrega = Data;

			base.AtualizarDto(ref dtoConhecimentoTransporteEletronico);
		}
	}
}
