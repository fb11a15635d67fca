/*
 * Text field titled "Marca do volume", using property name VolumeMarca and code 74, inheriting
 * from TextoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class VolumeMarcaViewModel : TextoViewModel
    {
        public VolumeMarcaViewModel()
        {
        }

        public VolumeMarcaViewModel(CampoEtiquetaDto dto) : base(dto)
        {
        }

        public override string Titulo => "Marca do volume";

        public override string NomePropriedade => "VolumeMarca";

        public override int Codigo => 74;

        /// <summary>
        /// Produces a new VolumeMarcaViewModel that wraps the DTO.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new VolumeMarcaViewModel(dto);
        }
    }
}
