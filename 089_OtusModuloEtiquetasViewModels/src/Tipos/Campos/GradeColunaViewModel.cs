/*
 * Text field for the grade column, with code 9. The companion row field uses code 8.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class GradeColunaViewModel : TextoViewModel
    {
        public GradeColunaViewModel() { }
        public GradeColunaViewModel(CampoEtiquetaDto dto) : base(dto) { }
        
        public override string Titulo
        {
            get { return "Grade coluna"; }
        }

        /// <summary>
        /// TextoViewModel binds the printed label's Text to the data member with this name.
        /// </summary>
        public override string NomePropriedade
        {
            get { return "GradeColuna"; }
        }

        public override int Codigo
        {
            get { return 9; }
        }

        /// <summary>
        /// Returns a new instance carrying the dto's text and layout settings.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new GradeColunaViewModel(dto);
        }
    }
}
