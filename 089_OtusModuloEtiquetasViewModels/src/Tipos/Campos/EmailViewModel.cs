/*
 * Text field for an e-mail address, with code 34. It relies on TextoViewModel for its behaviour.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class EmailViewModel : TextoViewModel
    {
        public EmailViewModel() { }
        public EmailViewModel(CampoEtiquetaDto dto) : base(dto) { }
        
        public override string Titulo
        {
            get { return "E-mail"; }
        }
        
        /// <summary>
        /// TextoViewModel binds the printed label's Text to the data member with this name.
        /// </summary>
        public override string NomePropriedade
        {
            get { return "Email"; }
        }

        public override int Codigo
        {
            get { return 34; }
        }

        /// <summary>
        /// Returns a new instance carrying the dto's text and layout settings.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new EmailViewModel(dto);
        }
    }
}
