/*
 * Binds a BaseDb record to the Model base class with no extra members. The Null variant passes
 * null as its record.
 */
using TalriBex.Database.Models;
using TalriBex.Framework.Models.Entidades;

namespace TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects
{
    public class ProdutoServicoEmpresaNull : ProdutoServicoEmpresa
    {
        public ProdutoServicoEmpresaNull() : base(null) { }
    }
    public class ProdutoServicoEmpresa : Model
    {
        public ProdutoServicoEmpresa(BaseDb baseDb) : base(baseDb)
        {
        }
    }
}
