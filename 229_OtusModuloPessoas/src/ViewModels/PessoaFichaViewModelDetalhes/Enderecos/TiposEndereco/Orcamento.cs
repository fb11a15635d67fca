/*
 * Orçamento address type, code 5; offered only while no other address of the person uses it.
 */
namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Enderecos.TiposEndereco
{
    public class Orcamento : TipoEndereco
    {
        public override string Descricao
        {
            get { return "Orçamento"; }
        }

        public override int Codigo
        {
            get { return 5; }
        }
    }
}
