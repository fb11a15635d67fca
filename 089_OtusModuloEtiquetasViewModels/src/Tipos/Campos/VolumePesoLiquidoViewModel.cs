/*
 * Numeric field titled "Peso líquido do volume", with property name VolumePesoLiquido and code 77;
 * the rest is inherited from NumericoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class VolumePesoLiquidoViewModel : NumericoViewModel
    {
        public VolumePesoLiquidoViewModel()
        {
        }

        public VolumePesoLiquidoViewModel(CampoEtiquetaDto dto) : base(dto)
        {
        }

        public override string Titulo => "Peso líquido do volume";

        public override string NomePropriedade => "VolumePesoLiquido";

        public override int Codigo => 77;

        /// <summary>
        /// Wraps the supplied DTO in a new VolumePesoLiquidoViewModel.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new VolumePesoLiquidoViewModel(dto);
        }
    }
}
