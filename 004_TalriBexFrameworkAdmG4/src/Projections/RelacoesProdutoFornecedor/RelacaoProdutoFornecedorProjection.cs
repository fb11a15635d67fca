/*
 * Declares an empty class that has only a parameterless constructor and holds no state or logic.
 */
using TalriBex.Framework.Errors;
using TalriBex.Framework.Models.Cadastros.RelacaoProdutoFornecedor;

namespace TalriBex.FrameworkAdmG4.Projections.RelacoesProdutoFornecedor
{
    public class RelacaoProdutoFornecedorProjection
    {
        public RelacaoProdutoFornecedorProjection()
        {
        }
    }
}
