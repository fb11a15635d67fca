/*
 * Field titled "Quantidade do volume", with property name VolumeQuantidade and code 73. It derives
 * from TextoViewModel, whereas QuantidadeViewModel derives from NumericoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class VolumeQuantidadeViewModel : TextoViewModel
    {
        public VolumeQuantidadeViewModel()
        {
        }

        public VolumeQuantidadeViewModel(CampoEtiquetaDto dto) : base(dto)
        {
        }

        public override string Titulo => "Quantidade do volume";

        public override string NomePropriedade => "VolumeQuantidade";

        public override int Codigo => 73;

        /// <summary>
        /// Builds a new VolumeQuantidadeViewModel around the DTO.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new VolumeQuantidadeViewModel(dto);
        }
    }
}
