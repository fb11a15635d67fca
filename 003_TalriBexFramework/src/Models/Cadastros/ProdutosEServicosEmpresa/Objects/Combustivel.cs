/*
 * Turns a fuel code given as text into an integer through the ToInt extension. The Null variant
 * passes an empty string, which returns early and leaves CodigoAnp at 0.
 */
using static TalriBex.Framework.Helpers.HelperExtensions;

namespace TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects
{
    public class CombustivelNull : Combustivel
    {
        public CombustivelNull() : base(string.Empty) { }
    }
    public class Combustivel
    {
        public Combustivel(string codigoAnp)
        {
            // A null or empty code skips the conversion, so CodigoAnp keeps its default of 0.
            if (string.IsNullOrEmpty(codigoAnp))
                return;

            CodigoAnp = codigoAnp.ToInt();
        }

        public int CodigoAnp { get; private set; }
    }
}
