/*
 * Text field shown as "Nome", tied to property name Nome and code 17; everything else comes from
 * TextoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class NomeViewModel : TextoViewModel
    {
        public NomeViewModel()
        {
        }

        public NomeViewModel(CampoEtiquetaDto dto) : base(dto)
        {
        }

        public override string Titulo => "Nome";

        public override string NomePropriedade => "Nome";

        public override int Codigo => 17;

        /// <summary>
        /// Builds a fresh NomeViewModel around the given DTO.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new NomeViewModel(dto);
        }
    }
}
