/*
 * National address view model that differs from EnderecoNacionalViewModel only by returning the
 * billing-address text as its Tipo label.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace Otus.Modulo.ControlesEntrega.ViewModels.Pessoa
{
    public class EnderecoCobrancaNacionalViewModel : EnderecoNacionalViewModel
    {
        public EnderecoCobrancaNacionalViewModel(EnderecoDto dto) : base(dto)
        {
        }
        public override string Tipo
        {
            get { return "Endereço de cobrança"; }
        }
    }
}
