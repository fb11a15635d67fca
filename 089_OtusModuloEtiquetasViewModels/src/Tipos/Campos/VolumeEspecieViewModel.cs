/*
 * Text field titled "Espécie do volume", bound to property name VolumeEspecie with code 75; the
 * rest comes from TextoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class VolumeEspecieViewModel : TextoViewModel
    {
        public VolumeEspecieViewModel()
        {
        }

        public VolumeEspecieViewModel(CampoEtiquetaDto dto) : base(dto)
        {
        }

        public override string Titulo => "Espécie do volume";

        public override string NomePropriedade => "VolumeEspecie";

        public override int Codigo => 75;

        /// <summary>
        /// Builds a new VolumeEspecieViewModel from the given DTO.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new VolumeEspecieViewModel(dto);
        }
    }
}
