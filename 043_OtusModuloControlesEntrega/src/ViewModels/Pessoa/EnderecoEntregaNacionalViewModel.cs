/*
 * National address view model whose only change from EnderecoNacionalViewModel is returning the
 * delivery-address text as Tipo.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace Otus.Modulo.ControlesEntrega.ViewModels.Pessoa
{
    public class EnderecoEntregaNacionalViewModel : EnderecoNacionalViewModel
    {
        public EnderecoEntregaNacionalViewModel(EnderecoDto dto) : base(dto)
        {
        }

        public override string Tipo
        {
            get { return "Endereço de entrega"; }
        }
    }
}
