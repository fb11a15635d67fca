/*
 * Text field for the delivery address district, with code 26. It is one of a set of delivery
 * address fields sharing the TextoViewModel behaviour.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Etiquetas;

namespace Otus.Modulo.Etiquetas.ViewModels.Tipos.Campos
{
    public class EnderecoEntregaBairroViewModel : TextoViewModel
    {
        public EnderecoEntregaBairroViewModel() { }
        public EnderecoEntregaBairroViewModel(CampoEtiquetaDto dto) : base(dto) { }

        public override string Titulo
        {
            get { return "Endereço entrega bairro"; }
        }

        /// <summary>
        /// TextoViewModel binds the printed label's Text to the data member with this name.
        /// </summary>
        public override string NomePropriedade
        {
            get { return "EnderecoEntregaBairro"; }
        }

        public override int Codigo
        {
            get { return 26; }
        }

        /// <summary>
        /// Returns a new instance carrying the dto's text and layout settings.
        /// </summary>
        public override CampoBaseViewModel Criar(CampoEtiquetaDto dto)
        {
            return new EnderecoEntregaBairroViewModel(dto);
        }
    }
}
