/*
 * The base view model for a delivery-time option. It keeps the TipoHora given at construction and
 * shows that value's enum description. On save it stamps the type onto TipoHoraEntrega of the
 * target DTO. Subclasses add the time fields and chain into these methods.
 */
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Entregas
{
	public class HoraEntregaViewModel : ViewModelDtoBase<ConhecimentoTransporteEletronicoDto>
	{
		public HoraEntregaViewModel(ConhecimentoTransporteEletronicoDto dto, TipoHora tipoHora) : base(dto)
		{
			TipoHora = tipoHora;
		}

		public string Descricao => HelperEnum.RetornarDescricao(TipoHora);

		public TipoHora TipoHora { get; protected set; }

		/// <summary>
		/// Empty, so the projection chain of each subclass ends here.
		/// </summary>
		public override void ProjectedAsViewModel()
		{
		}

		public override void AtualizarDto<T>(ref T dto)
		{
		    // A DTO of any other type is left unchanged, and the base is not called.
		    if (!(dto is ConhecimentoTransporteEletronicoDto dtoConhecimentoTransporteEletronico))
		    {
		        return;
		    }

		    dtoConhecimentoTransporteEletronico.TipoHoraEntrega = TipoHora;

			base.AtualizarDto(ref dtoConhecimentoTransporteEletronico);
		}
	}
}
