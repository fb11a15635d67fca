/*
 * Text field for the main address postal code, with code 21. It is printed as plain text through
 * TextoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class EnderecoPrincipalCepViewModel : TextoViewModel
    {
        public EnderecoPrincipalCepViewModel() { }
        public EnderecoPrincipalCepViewModel(CampoEtiquetaDto dto) : base(dto) { }

        public override string Titulo
        {
            get { return "Endereço principal CEP"; }
        }

        public override string NomePropriedade
        {
            get { return "EnderecoPrincipalCep"; }
        }

        /// <summary>
        /// TextoViewModel.AtualizarDto writes this into CodigoCampo, so it identifies the field
        /// type when saved.
        /// </summary>
        public override int Codigo
        {
            get { return 21; }
        }

        /// <summary>
        /// Returns a new instance carrying the dto's text and layout settings.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new EnderecoPrincipalCepViewModel(dto);
        }
    }
}
