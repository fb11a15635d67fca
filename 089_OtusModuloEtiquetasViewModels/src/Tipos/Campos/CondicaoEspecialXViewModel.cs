/*
 * Text field titled "Condição especial X" with code 97. It parallels the N variant, differing only
 * in its name, title and code.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class CondicaoEspecialXViewModel : TextoViewModel
    {
        public CondicaoEspecialXViewModel() { }
        public CondicaoEspecialXViewModel(CampoEtiquetaDto dto) : base(dto) { }

        public override string Titulo
        {
            get { return "Condição especial X"; }
        }

        /// <summary>
        /// The printed label binds its Text to a data member of exactly this name.
        /// </summary>
        public override string NomePropriedade
        {
            get { return "CondicaoEspecialX"; }
        }

        public override int Codigo
        {
            get { return 97; }
        }

        /// <summary>
        /// Returns a new instance built from the dto, leaving the current one unchanged.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new CondicaoEspecialXViewModel(dto);
        }
    }
}
