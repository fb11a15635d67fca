/*
 * Price types. Preco holds a sale price and a cost price as PrecoBase wrappers made through
 * PrecoBase's implicit conversion from decimal. The sale price is raised to at least 0.01, so
 * PrecoNull ends up with a sale price of 0.01 and a cost price of 0.
 */
using TalriBex.Framework.Helpers;

namespace TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects
{
    public class PrecoNull : Preco
    {
        public PrecoNull() : base(0m, 0m)
        {
        }
    }

    public class PrecoBase
    {
        public PrecoBase(decimal valor)
        {
            Valor = valor;
        }

        public static implicit operator PrecoBase(decimal valor)
        {
            return new PrecoBase(valor);
        }

        public decimal Valor { get; private set; }
    }

    public class Preco
    {
        public Preco(decimal precoVenda, decimal precoCusto)
        {
            // Values at or below 0.01 become 0.01: 0 or -5 give 0.01, and 3.5 stays 3.5. The cost
            // price is not clamped.
            PrecoVenda = (decimal) (precoVenda > 0.01m ? precoVenda : 0.01m);
            PrecoCusto = (decimal) precoCusto;
        }

        public PrecoBase PrecoVenda { get; private set; }
        public PrecoBase PrecoCusto { get; private set; }
    }
}
