/*
 * Text field for the main address country, with code 24. Appearance, saving and printing come from
 * TextoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class EnderecoPrincipalPaisViewModel : TextoViewModel
    {
        public EnderecoPrincipalPaisViewModel() { }
        public EnderecoPrincipalPaisViewModel(CampoEtiquetaDto dto) : base(dto) { }

        public override string Titulo
        {
            get { return "Endereço principal país"; }
        }

        public override string NomePropriedade
        {
            get { return "EnderecoPrincipalPais"; }
        }

        /// <summary>
        /// TextoViewModel.AtualizarDto writes this into CodigoCampo, so it identifies the field
        /// type when saved.
        /// </summary>
        public override int Codigo
        {
            get { return 24; }
        }

        /// <summary>
        /// Returns a new instance carrying the dto's text and layout settings.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new EnderecoPrincipalPaisViewModel(dto);
        }
    }
}
