/*
 * Foreign address view model that differs from EnderecoEstrangeiroViewModel only by returning the
 * delivery-address-abroad text as Tipo.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace Otus.Modulo.ControlesEntrega.ViewModels.Pessoa
{
    public class EnderecoEntregaEstrangeiroViewModel : EnderecoEstrangeiroViewModel
    {
        public EnderecoEntregaEstrangeiroViewModel(EnderecoDto dto) : base(dto)
        {
        }
        public override string Tipo
        {
            get { return "Endereço de entrega (Exterior)"; }
        }
    }
}
