/*
 * Text field titled Documento with code 33. TextoViewModel supplies dto loading, saving and
 * printing.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class DocumentoViewModel : TextoViewModel
    {
        public DocumentoViewModel() { }
        public DocumentoViewModel(CampoEtiquetaDto dto) : base(dto) { }
        
        public override string Titulo
        {
            get { return "Documento"; }
        }
        
        /// <summary>
        /// This matches the title text, but only this value is used as the label's binding member.
        /// </summary>
        public override string NomePropriedade
        {
            get { return "Documento"; }
        }
        
        public override int Codigo
        {
            get { return 33; }
        }
        
        /// <summary>
        /// Returns a new instance carrying the dto's text and layout settings.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new DocumentoViewModel(dto);
        }
    }
}
