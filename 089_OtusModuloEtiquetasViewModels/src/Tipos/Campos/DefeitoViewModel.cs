/*
 * Text field for an object's defect, with code 61. Dto loading, saving and label creation are
 * inherited from TextoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class DefeitoViewModel : TextoViewModel
    {
        public DefeitoViewModel() { }
        public DefeitoViewModel(CampoEtiquetaDto dto) : base(dto) { }
        
        public override string Titulo
        {
            get { return "Defeito do objeto"; }
        }
        
        /// <summary>
        /// TextoViewModel binds the printed label's Text to the data member with this name.
        /// </summary>
        public override string NomePropriedade
        {
            get { return "Defeito"; }
        }
        
        public override int Codigo
        {
            get { return 61; }
        }

        /// <summary>
        /// Returns a new instance carrying the dto's text and layout settings.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new DefeitoViewModel(dto);
        }
    }
}
