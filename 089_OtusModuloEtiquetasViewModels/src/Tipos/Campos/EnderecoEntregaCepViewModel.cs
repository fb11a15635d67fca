/*
 * Text field for the delivery address postal code, with code 27. It is printed as plain text
 * through TextoViewModel.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class EnderecoEntregaCepViewModel : TextoViewModel
    {
        public EnderecoEntregaCepViewModel() { }
        public EnderecoEntregaCepViewModel(CampoEtiquetaDto dto) : base(dto) { }

        public override string Titulo
        {
            get { return "Endereço entrega CEP"; }
        }

        /// <summary>
        /// TextoViewModel binds the printed label's Text to the data member with this name.
        /// </summary>
        public override string NomePropriedade
        {
            get { return "EnderecoEntregaCep"; }
        }

        public override int Codigo
        {
            get { return 27; }
        }

        /// <summary>
        /// Returns a new instance carrying the dto's text and layout settings.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new EnderecoEntregaCepViewModel(dto);
        }
    }
}
