/*
 * Monetary label field titled "Preço de custo", mapped to property name PrecoCusto and code 12;
 * the rest comes from MonetarioViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class PrecoCustoViewModel : MonetarioViewModel
    {
        public PrecoCustoViewModel()
        {
        }

        public PrecoCustoViewModel(CampoEtiquetaDto dto) : base(dto)
        {
        }

        public override string Titulo => "Preço de custo";

        public override string NomePropriedade => "PrecoCusto";

        public override int Codigo => 12;

        /// <summary>
        /// Returns a new PrecoCustoViewModel wrapping the supplied DTO.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new PrecoCustoViewModel(dto);
        }
    }
}
