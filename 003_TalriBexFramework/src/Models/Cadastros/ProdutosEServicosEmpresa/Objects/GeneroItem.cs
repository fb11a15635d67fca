/*
 * Stores an item genre code and turns a null input into 0, the same code the Null variant carries.
 */
namespace TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects
{
    public class GeneroItemNull : GeneroItem
    {
        public GeneroItemNull() : base(0) { }
    }
    public class GeneroItem
    {
        public GeneroItem(int? codigo)
        {
            Codigo = codigo ?? 0;
        }

        public int Codigo { get; }
    }
}
