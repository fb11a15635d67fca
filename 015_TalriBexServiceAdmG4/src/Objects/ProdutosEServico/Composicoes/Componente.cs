/*
 * Immutable pair of a component's integer code and its decimal quantity, set only through the
 * constructor.
 */
namespace TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Composicoes
{
    public class Componente
    {
        public Componente(int codigo, decimal quantidade)
        {
            Codigo = codigo;
            Quantidade = quantidade;
        }

        public int Codigo { get; private set; }

        public decimal Quantidade { get; private set; }
    }
}
