/*
 * Cobrança address type, code 1; offered only while no other address of the person uses it.
 */
namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Enderecos.TiposEndereco
{
    public class Cobranca : TipoEndereco
    {
        public override string Descricao
        {
            get { return "Cobrança"; }
        }

        public override int Codigo
        {
            get { return 1; }
        }
    }
}
