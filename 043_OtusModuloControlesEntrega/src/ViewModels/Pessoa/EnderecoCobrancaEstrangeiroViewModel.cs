/*
 * Foreign-address view model that only replaces the Tipo label with the billing-address-abroad
 * text, inheriting all editing from EnderecoEstrangeiroViewModel.
 */
using Microsoft.Practices.Unity;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace Otus.Modulo.ControlesEntrega.ViewModels.Pessoa
{
    public class EnderecoCobrancaEstrangeiroViewModel : EnderecoEstrangeiroViewModel
    {
        public EnderecoCobrancaEstrangeiroViewModel(EnderecoDto dto) : base(dto)
        {
        }
        public override string Tipo
        {
            get { return "Endereço de cobrança (Exterior)"; }
        }
    }
}
