/*
 * Principal address type, code 7; required by some cadastro types and locked for MEI emitters.
 */
namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Enderecos.TiposEndereco
{
    public class Principal : TipoEndereco
    {
        public override string Descricao
        {
            get { return "Principal"; }
        }

        public override int Codigo
        {
            get { return 7; }
        }
    }
}
