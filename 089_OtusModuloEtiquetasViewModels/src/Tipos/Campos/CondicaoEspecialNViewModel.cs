/*
 * Text field titled "Condição especial N" with code 96. Its appearance and saving logic come from
 * TextoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class CondicaoEspecialNViewModel : TextoViewModel
    {
        public CondicaoEspecialNViewModel() { }
        public CondicaoEspecialNViewModel(CampoEtiquetaDto dto) : base(dto) { }

        public override string Titulo
        {
            get { return "Condição especial N"; }
        }

        /// <summary>
        /// The printed label binds its Text to a data member of exactly this name.
        /// </summary>
        public override string NomePropriedade
        {
            get { return "CondicaoEspecialN"; }
        }

        public override int Codigo
        {
            get { return 96; }
        }

        /// <summary>
        /// Returns a new instance built from the dto, leaving the current one unchanged.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new CondicaoEspecialNViewModel(dto);
        }
    }
}
