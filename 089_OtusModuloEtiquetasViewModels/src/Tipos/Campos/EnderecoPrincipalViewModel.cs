/*
 * Text field for the main address itself, with code 19. Its district, postal code and other parts
 * are separate fields.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class EnderecoPrincipalViewModel : TextoViewModel
    {
        public EnderecoPrincipalViewModel() { }
        public EnderecoPrincipalViewModel(CampoEtiquetaDto dto) : base(dto) { }

        public override string Titulo
        {
            get { return "Endereço principal"; }
        }
        
        public override string NomePropriedade
        {
            get { return "EnderecoPrincipal"; }
        }

        /// <summary>
        /// TextoViewModel.AtualizarDto writes this into CodigoCampo, so it identifies the field
        /// type when saved.
        /// </summary>
        public override int Codigo
        {
            get { return 19; }
        }

        /// <summary>
        /// Returns a new instance carrying the dto's text and layout settings.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new EnderecoPrincipalViewModel(dto);
        }
    }
}
