/*
 * Text field for the main address state, with code 23. Appearance, saving and printing come from
 * TextoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class EnderecoPrincipalUfViewModel : TextoViewModel
    {
        public EnderecoPrincipalUfViewModel() { }
        public EnderecoPrincipalUfViewModel(CampoEtiquetaDto dto) : base(dto) { }
        
        public override string Titulo
        {
            get { return "Endereço principal UF"; }
        }

        public override string NomePropriedade
        {
            get { return "EnderecoPrincipalUf"; }
        }

        /// <summary>
        /// TextoViewModel.AtualizarDto writes this into CodigoCampo, so it identifies the field
        /// type when saved.
        /// </summary>
        public override int Codigo
        {
            get { return 23; }
        }
        
        /// <summary>
        /// Returns a new instance carrying the dto's text and layout settings.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new EnderecoPrincipalUfViewModel(dto);
        }
    }
}
