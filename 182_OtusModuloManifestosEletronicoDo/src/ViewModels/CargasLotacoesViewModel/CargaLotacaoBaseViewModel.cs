using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Extensions;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ManifestosEletronicoDocumentoFiscal.ViewModels.CargasLotacoesViewModel
{
    /// <summary>
    /// Shared postcode and coordinate fields for one side of a full-load cargo. Subclasses decide
    /// whether they map the loading or the unloading side of the DTO.
    /// </summary>
    public class CargaLotacaoBaseViewModel : ViewModelDtoBase<CargaLotacaoDto>
    {
        /// <summary>
        /// Construtor para a base
        /// </summary>
        public CargaLotacaoBaseViewModel()
        {

        }

        /// <summary>
        /// Construtor da dto
        /// </summary>     
        /// <param name="dto"></param>
        public CargaLotacaoBaseViewModel(CargaLotacaoDto dto) : base(dto)
        {

        }

        /// <summary>
        /// Cep
        /// </summary>
        public string Cep
        {
            get => GetProperty(() => Cep);
            set => SetProperty(() => Cep, value, () =>
            {
                // HabilitarCoordenadas depends on Cep, so it is raised here or bound coordinate
                // fields keep their old enabled state. A null Cep, or one reduced to empty by
                // ApenasNumeros, enables the coordinates.
                RaisePropertyChanged(() => HabilitarCoordenadas);
            });
        }
     

        /// <summary>
        /// Habilitar latitude e longitude, a digitação pode ser feita por ai ou pelo Cep.
        /// </summary>
        public bool HabilitarCoordenadas => 
            string.IsNullOrEmpty(Cep?.ApenasNumeros());

        /// <summary>
        /// Latitude
        /// </summary>
        public string Latitude
        {
            get => GetProperty(() => Latitude);
            set => SetProperty(() => Latitude, value);
        }

        /// <summary>
        /// Longitude
        /// </summary>
        public string Longitude
        {
            get => GetProperty(() => Longitude);
            set => SetProperty(() => Longitude, value);
        }

        /// <summary>
        /// Left empty. Each subclass loads the fields from its own side of the DTO.
        /// </summary>
        public override void ProjectedAsViewModel()
        {
        }
    }
}
