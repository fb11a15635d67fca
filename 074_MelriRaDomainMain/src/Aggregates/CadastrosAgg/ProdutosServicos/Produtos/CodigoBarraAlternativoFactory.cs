/*
 * Builds a CodigoBarraAlternativo in steps. Each Setar method stores one value and returns the
 * same factory, so calls can be chained. Criar then passes the stored values to the constructor.
 */
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos
{
    public class CodigoBarraAlternativoFactory
    {
        private string _codigoBarras;
        private int _fatorConversaoVenda;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CodigoBarraAlternativoFactory SetarCodigoBarras(string codigoBarras)
        {
            _codigoBarras = codigoBarras;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CodigoBarraAlternativoFactory SetarFatorConversaoVenda(int fatorConversaoVenda)
        {
            _fatorConversaoVenda = fatorConversaoVenda;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual CodigoBarraAlternativo Criar()
        {
            // Any value never set goes through as null or zero. The factory keeps its values after
            // this call, so repeated calls give separate objects with the same data.
            return new CodigoBarraAlternativo(_codigoBarras, _fatorConversaoVenda);
        }
    }
}
