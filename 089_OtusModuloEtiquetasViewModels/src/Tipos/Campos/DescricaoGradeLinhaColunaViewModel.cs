/*
 * Text field combining description with grade row and column, with code 10. All text behaviour
 * comes from TextoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class DescricaoGradeLinhaColunaViewModel : TextoViewModel
    {
        public DescricaoGradeLinhaColunaViewModel() { }
        public DescricaoGradeLinhaColunaViewModel(CampoEtiquetaDto dto) : base(dto) { }

        public override string Titulo
        {
            get { return "Descrição + grade linha + grade coluna"; }
        }

        /// <summary>
        /// The label binds to this single combined member, not to separate row and column members.
        /// </summary>
        public override string NomePropriedade
        {
            get { return "DescricaoGradeLinhaColuna"; }
        }

        public override int Codigo
        {
            get { return 10; }
        }

        /// <summary>
        /// Returns a new instance carrying the dto's text and layout settings.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new DescricaoGradeLinhaColunaViewModel(dto);
        }
    }
}
