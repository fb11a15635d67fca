/*
 * Holds a CodigoBarras string and an integer FatorConversaoVenda, both assigned by the
 * constructor; the setters are protected, and the parameterless constructor leaves them null and
 * zero.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos
{
    public class CodigoBarraAlternativo
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public CodigoBarraAlternativo(string codigoBarras, int fatorConversaoVenda)
        {
            CodigoBarras = codigoBarras;
            FatorConversaoVenda = fatorConversaoVenda;
        }

        public virtual string CodigoBarras { get; protected set; }
        public virtual int FatorConversaoVenda { get; protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public CodigoBarraAlternativo()
        {
        }
    }
}
