/*
 * Entrega address type, code 3; always offered, so a person may hold several delivery addresses.
 */
namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Enderecos.TiposEndereco
{
    public class Entrega : TipoEndereco
    {
        public override string Descricao
        {
            get { return "Entrega"; }
        }

        public override int Codigo
        {
            get { return 3; }
        }
    }
}
