/*
 * Mobile type with code 6, edited through MovelViewModel and saved to the WhatsApp slot.
 */
namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Telefones.TiposTelefone
{
    public class WhatsApp : Movel
    {
        public override string Descricao
        {
            get { return "WhatsApp"; }
        }

        public override int Codigo
        {
            get { return 6; }
        }
    }
}
