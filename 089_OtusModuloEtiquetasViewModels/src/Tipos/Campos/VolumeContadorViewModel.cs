/*
 * Text field titled "Contador de volumes (volume/volumes)", with property name VolumeContador and
 * code 94, deriving from TextoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class VolumeContadorViewModel : TextoViewModel
    {
        public VolumeContadorViewModel()
        {
        }

        public VolumeContadorViewModel(CampoEtiquetaDto dto) : base(dto)
        {
        }

        public override string Titulo => "Contador de volumes (volume/volumes)";

        public override string NomePropriedade => "VolumeContador";

        public override int Codigo => 94;

        /// <summary>
        /// Wraps the supplied DTO in a new VolumeContadorViewModel.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new VolumeContadorViewModel(dto);
        }
    }
}
