/*
 * Numeric label field shown as "Peso líquido", bound to property name PesoLiquido with code 14,
 * inheriting its handling from NumericoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class PesoLiquidoViewModel : NumericoViewModel
    {
        public PesoLiquidoViewModel()
        {
        }

        public PesoLiquidoViewModel(CampoEtiquetaDto dto) : base(dto)
        {
        }

        public override string Titulo => "Peso líquido";

        public override string NomePropriedade => "PesoLiquido";

        public override int Codigo => 14;

        /// <summary>
        /// Creates another field of this same type from a DTO.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new PesoLiquidoViewModel(dto);
        }
    }
}
