/*
 * Holds a product's description, price and image bytes as the result of a price lookup. Values are
 * stored exactly as passed, with no validation, and cannot be changed from outside.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos
{
    public class ProdutoConsultaPreco
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoConsultaPreco(string descricao, decimal preco, byte[] imagem)
        {
            Descricao = descricao;
            Preco = preco;
            // The array reference is stored as given, so later changes to the caller's array show
            // through Imagem.
            Imagem = imagem;
        }

        public virtual string Descricao { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public virtual decimal Preco { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        public virtual byte[] Imagem { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoConsultaPreco()
        {

        }
    }
}
