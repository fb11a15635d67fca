/*
 * Returns the given barcode text when it is not null or empty. Otherwise it builds a code prefixed
 * with "G" from the grid row's Id increment, the grid column's Id increment and a newly generated
 * ObjectId's increment.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Grades;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques
{
    public class CodigoBarrasEx
    {
        public static string Criar(string informacao, LinhaColuna linha, LinhaColuna coluna)
        {
            if (!string.IsNullOrEmpty(informacao)) return informacao;

            // The three increments are joined as digit text and passed to
            // HelperString.CopiarTextoDaDireitaParaEsquerda with 12 before the prefix is added.
            // The new ObjectId makes the code differ between calls for the same row and column.
            return string.Format("G{0}", HelperString.CopiarTextoDaDireitaParaEsquerda(string.Concat(linha.Id.Increment, coluna.Id.Increment, MongoDB.Bson.ObjectId.GenerateNewId().Increment), 12));
        }
    }
}
