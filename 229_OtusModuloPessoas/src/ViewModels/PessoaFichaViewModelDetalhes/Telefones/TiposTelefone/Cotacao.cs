/*
 * Mobile type with code 7, offered only to suppliers or to records that already have one.
 */
namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Telefones.TiposTelefone
{
    public class Cotacao : Movel
    {
        public override string Descricao
        {
            get { return "Cotação de compra"; }
        }

        public override int Codigo
        {
            get { return 7; }
        }
    }
}
