/*
 * Monetary field titled "Preço de venda", with property name PrecoVenda and code 13; the rest is
 * inherited from MonetarioViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class PrecoVendaViewModel : MonetarioViewModel
    {
        public PrecoVendaViewModel()
        {
        }

        public PrecoVendaViewModel(CampoEtiquetaDto dto) : base(dto)
        {
        }

        public override string Titulo => "Preço de venda";

        public override string NomePropriedade => "PrecoVenda";

        public override int Codigo => 13;

        /// <summary>
        /// Builds another PrecoVendaViewModel from the given DTO.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new PrecoVendaViewModel(dto);
        }
    }
}
