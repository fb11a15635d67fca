/*
 * Monetary field titled "Preço de venda promocional", bound to property name PrecoVendaPromocional
 * with code 99, built on MonetarioViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class PrecoVendaPromocionalViewModel : MonetarioViewModel
    {
        public PrecoVendaPromocionalViewModel()
        {
        }

        public PrecoVendaPromocionalViewModel(CampoEtiquetaDto dto) : base(dto)
        {
        }

        public override string Titulo => "Preço de venda promocional";

        public override string NomePropriedade => "PrecoVendaPromocional";

        public override int Codigo => 99;

        /// <summary>
        /// Produces a new PrecoVendaPromocionalViewModel that wraps the given DTO.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new PrecoVendaPromocionalViewModel(dto);
        }
    }
}
