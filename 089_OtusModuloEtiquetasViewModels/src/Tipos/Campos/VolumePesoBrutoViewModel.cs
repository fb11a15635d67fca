/*
 * Numeric field titled "Peso bruto do volume", bound to property name VolumePesoBruto with code
 * 78, deriving from NumericoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class VolumePesoBrutoViewModel : NumericoViewModel
    {
        public VolumePesoBrutoViewModel()
        {
        }

        public VolumePesoBrutoViewModel(CampoEtiquetaDto dto) : base(dto)
        {
        }

        public override string Titulo => "Peso bruto do volume";

        public override string NomePropriedade => "VolumePesoBruto";

        public override int Codigo => 78;

        /// <summary>
        /// Lets any instance create a new VolumePesoBrutoViewModel from a DTO.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new VolumePesoBrutoViewModel(dto);
        }
    }
}
