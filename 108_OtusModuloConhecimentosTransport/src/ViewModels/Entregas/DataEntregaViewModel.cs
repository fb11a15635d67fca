/*
 * The base view model for a delivery-date option. It keeps the TipoData given at construction and
 * shows that value's enum description. On save it stamps the type onto TipoDataEntrega of the
 * target DTO. Subclasses add the date fields and chain into these methods.
 */
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.Entregas
{
	public class DataEntregaViewModel : ViewModelDtoBase<ConhecimentoTransporteEletronicoDto>
	{
		public DataEntregaViewModel(ConhecimentoTransporteEletronicoDto dto, TipoData tipoData) : base(dto)
		{
			TipoData = tipoData;
		}

		public string Descricao => HelperEnum.RetornarDescricao(TipoData);

		public TipoData TipoData { get; protected set; }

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

		    dtoConhecimentoTransporteEletronico.TipoDataEntrega = TipoData;

			base.AtualizarDto(ref dtoConhecimentoTransporteEletronico);
		}
	}
}
