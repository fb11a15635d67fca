/*
 * Text field titled "Unidade de medida", mapped to property name UnidadeMedida and code 4;
 * everything else is inherited from TextoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class UnidadeMedidaViewModel : TextoViewModel
    {
        public UnidadeMedidaViewModel()
        {
        }

        public UnidadeMedidaViewModel(CampoEtiquetaDto dto) : base(dto)
        {
        }

        public override string Titulo => "Unidade de medida";

        public override string NomePropriedade => "UnidadeMedida";

        public override int Codigo => 4;

        /// <summary>
        /// Creates another UnidadeMedidaViewModel for the DTO.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new UnidadeMedidaViewModel(dto);
        }
    }
}
