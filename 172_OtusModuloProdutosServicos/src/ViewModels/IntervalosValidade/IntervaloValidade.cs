/*
 * Holds a validity interval's display description and integer code; the constructor sets both, and
 * only subclasses can change them later through the protected setters.
 */
namespace Otus.Modulo.ProdutosServicos.ViewModels.IntervalosValidade
{
    public class IntervaloValidade
    {
        public IntervaloValidade(string descricao, int codigo)
        {
            Descricao = descricao;
            Codigo = codigo;
        }

        public string Descricao { get; protected set; }

        public int Codigo { get; protected set; }
    }
}
