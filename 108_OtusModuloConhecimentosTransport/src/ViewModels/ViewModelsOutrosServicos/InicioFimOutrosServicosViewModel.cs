/*
 * Edits the start and end municipalities of a transport document. ProjectedAsViewModel loads both
 * municipalities from the DTO. When the start municipality is a MunicipioDtoNull, the company's
 * main-address municipality is used instead. Each municipality setter also raises a change notice
 * for its description property, which carries the Required validation. AtualizarDto writes both
 * municipalities back to the DTO before handing off to the base. Each selection command parameter
 * names "MunicipioListaView" and assigns the item picked there through the matching setter.
 */
using System.ComponentModel.DataAnnotations;
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Municipios;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.ConhecimentosTransporteEletronico.ViewModels.ViewModelsOutrosServicos
{
    public class InicioFimOutrosServicosViewModel : ViewModelDtoBase<ConhecimentoTransporteEletronicoDto>
    {
        #region Construtor

        public InicioFimOutrosServicosViewModel(ConhecimentoTransporteEletronicoDto dto) : base(dto)
        {
        }

        #endregion

        #region Propriedades INPC

        /// <summary>
        /// A new parameter object is built on every read. Its callback goes through the
        /// MunicipioInicio setter, so the description refresh below also runs after a pick.
        /// </summary>
        public ISelecaoCommandParameter MunicipioInicioCommandParameter =>
            new SelecaoCommandParameter<MunicipioDto>("MunicipioListaView", municipio => MunicipioInicio = municipio, true);

        public MunicipioDto MunicipioInicio
        {
            get { return GetProperty(() => MunicipioInicio); }
            // MunicipioInicioDescricao stores no value of its own, so without this extra notice,
            // bound views and the Required check would keep showing the old text.
            set { SetProperty(() => MunicipioInicio, value, () => RaisePropertyChanged(() => MunicipioInicioDescricao)); }
        }

        /// <summary>
        /// Validation sits on the description rather than on the municipality, so a null
        /// municipality yields a null description and fails the check.
        /// </summary>
        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Município de origem - início' é obrigatório.")]
        public string MunicipioInicioDescricao => MunicipioInicio?.ToText;

        public ISelecaoCommandParameter MunicipioFimCommandParameter =>
            new SelecaoCommandParameter<MunicipioDto>("MunicipioListaView", municipio => MunicipioFim = municipio, true);

        public MunicipioDto MunicipioFim
        {
            get { return GetProperty(() => MunicipioFim); }
            set { SetProperty(() => MunicipioFim, value, () => RaisePropertyChanged(() => MunicipioFimDescricao)); }
        }

        [Required(AllowEmptyStrings = false, ErrorMessage = "O campo 'Município de destino - fim' é obrigatório.")]
        public string MunicipioFimDescricao => MunicipioFim?.ToText;

        #endregion

        #region Classes Parciais

        public override void ProjectedAsViewModel()
        {
            // Only the start municipality gets a default; MunicipioFim below is copied as is, even
            // when the DTO holds no end municipality.
            MunicipioInicio = HelperObject.Is<MunicipioDtoNull>(Dto.MunicipioInicio)
                ? Dto.Empresa.EnderecoPrincipal.Municipio
                : Dto.MunicipioInicio;

            MunicipioFim = Dto.MunicipioFim;
        }

        public override void AtualizarDto<T>(ref T dto)
        {
            var conhecimentoTransporteEletronicoDto = dto as ConhecimentoTransporteEletronicoDto;
            // If dto is not a ConhecimentoTransporteEletronicoDto, the as cast yields null and the
            // method returns without writing anything and without calling the base.
            if (HelperObject.IsNull(conhecimentoTransporteEletronicoDto)) return;

            conhecimentoTransporteEletronicoDto.MunicipioInicio = MunicipioInicio;
            conhecimentoTransporteEletronicoDto.MunicipioFim = MunicipioFim;
            base.AtualizarDto(ref conhecimentoTransporteEletronicoDto);
        }

        #endregion
    }
}
