/*
 * Text field for an object's diagnosis, with code 62. Loading, saving and printing are handled by
 * TextoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class DiagnosticoViewModel : TextoViewModel
    {
        public DiagnosticoViewModel() { }
        public DiagnosticoViewModel(CampoEtiquetaDto dto) : base(dto) { }

        public override string Titulo
        {
            get { return "Diagnóstico do objeto"; }
        }

        /// <summary>
        /// TextoViewModel binds the printed label's Text to the data member with this name.
        /// </summary>
        public override string NomePropriedade
        {
            get { return "Diagnostico"; }
        }
        
        public override int Codigo
        {
            get { return 62; }
        }
        
        /// <summary>
        /// Returns a new instance carrying the dto's text and layout settings.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new DiagnosticoViewModel(dto);
        }
    }
}
