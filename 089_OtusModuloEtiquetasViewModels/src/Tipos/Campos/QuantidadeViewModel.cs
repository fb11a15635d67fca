/*
 * Numeric field titled "Quantidade" with code 11. Its NomePropriedade is QuantidadeEstoque, not
 * Quantidade, so anything matching fields by property name must use that string.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class QuantidadeViewModel : NumericoViewModel
    {
        public QuantidadeViewModel()
        {
        }

        public QuantidadeViewModel(CampoEtiquetaDto dto) : base(dto)
        {
        }

        public override string Titulo => "Quantidade";

        public override string NomePropriedade => "QuantidadeEstoque";

        public override int Codigo => 11;

        /// <summary>
        /// Creates a new QuantidadeViewModel for the DTO.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new QuantidadeViewModel(dto);
        }
    }
}
