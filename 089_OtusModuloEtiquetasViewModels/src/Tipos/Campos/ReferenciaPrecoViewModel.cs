/*
 * Monetary field titled "Referência do preço venda" with code 36. Note that its property name is
 * PrecoReferencia, with the words in a different order from the class name.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class ReferenciaPrecoViewModel : MonetarioViewModel
    {
        public ReferenciaPrecoViewModel()
        {
        }

        public ReferenciaPrecoViewModel(CampoEtiquetaDto dto) : base(dto)
        {
        }

        public override string Titulo => "Referência do preço venda";

        public override string NomePropriedade => "PrecoReferencia";

        public override int Codigo => 36;

        /// <summary>
        /// Returns a new ReferenciaPrecoViewModel around the DTO.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new ReferenciaPrecoViewModel(dto);
        }
    }
}
