/*
 * Text field titled "Telefone", using property name Telefone and code 18; the rest comes from
 * TextoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class TelefoneViewModel : TextoViewModel
    {
        public TelefoneViewModel()
        {
        }

        public TelefoneViewModel(CampoEtiquetaDto dto) : base(dto)
        {
        }

        public override string Titulo => "Telefone";

        public override string NomePropriedade => "Telefone";

        public override int Codigo => 18;

        /// <summary>
        /// Builds a new TelefoneViewModel from the DTO.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new TelefoneViewModel(dto);
        }
    }
}
