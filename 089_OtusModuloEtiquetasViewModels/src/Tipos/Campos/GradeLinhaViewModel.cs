/*
 * Text field for the grade row, with code 8. The companion column field uses code 9.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class GradeLinhaViewModel : TextoViewModel
    {
        public GradeLinhaViewModel() { }
        public GradeLinhaViewModel(CampoEtiquetaDto dto) : base(dto) { }
        
        public override string Titulo
        {
            get { return "Grade linha"; }
        }
        
        /// <summary>
        /// TextoViewModel binds the printed label's Text to the data member with this name.
        /// </summary>
        public override string NomePropriedade
        {
            get { return "GradeLinha"; }
        }

        public override int Codigo
        {
            get { return 8; }
        }

        /// <summary>
        /// Returns a new instance carrying the dto's text and layout settings.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new GradeLinhaViewModel(dto);
        }
    }
}
