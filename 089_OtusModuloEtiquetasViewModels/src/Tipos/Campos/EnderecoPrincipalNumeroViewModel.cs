/*
 * Text field for the main address number, with code 41. Appearance, saving and printing come from
 * TextoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class EnderecoPrincipalNumeroViewModel : TextoViewModel
    {
        public EnderecoPrincipalNumeroViewModel() { }
        public EnderecoPrincipalNumeroViewModel(CampoEtiquetaDto dto) : base(dto) { }
        
        public override string Titulo
        {
            get { return "Endereço principal número"; }
        }

        public override string NomePropriedade
        {
            get { return "EnderecoPrincipalNumero"; }
        }

        /// <summary>
        /// TextoViewModel.AtualizarDto writes this into CodigoCampo, so it identifies the field
        /// type when saved.
        /// </summary>
        public override int Codigo
        {
            get { return 41; }
        }
        
        /// <summary>
        /// Returns a new instance carrying the dto's text and layout settings.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new EnderecoPrincipalNumeroViewModel(dto);
        }
    }
}
