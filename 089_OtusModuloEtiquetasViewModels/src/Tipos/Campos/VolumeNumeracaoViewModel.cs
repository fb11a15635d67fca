/*
 * Text field titled "Numeração do volume", mapped to property name VolumeNumeracao and code 76;
 * all other behaviour comes from TextoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class VolumeNumeracaoViewModel : TextoViewModel
    {
        public VolumeNumeracaoViewModel()
        {
        }

        public VolumeNumeracaoViewModel(CampoEtiquetaDto dto) : base(dto)
        {
        }

        public override string Titulo => "Numeração do volume";

        public override string NomePropriedade => "VolumeNumeracao";

        public override int Codigo => 76;

        /// <summary>
        /// Returns a new VolumeNumeracaoViewModel for the DTO.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new VolumeNumeracaoViewModel(dto);
        }
    }
}
