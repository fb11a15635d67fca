using TalriBex.Database.Models;
using TalriBex.Framework.Models.Entidades;

namespace TalriBex.Framework.Models.PagamentosRecebimentos.Objects
{
    /// <summary>
    /// Cost centre saved in the target database, by its object id and unique code.
    /// </summary>
    public class CentroCusto : Model
    {
        public CentroCusto(CentroCustoDb centroCustoDb) : base(centroCustoDb)
        {
            CodigoUnico = centroCustoDb?.CodigoUnico;
        }

        public CentroCusto(string id, string codigoUnico) : base(id)
        {
            CodigoUnico = codigoUnico;
        }

        public string CodigoUnico { get; private set; }
    }

    /// <summary>
    /// No cost centre linked: a null Id and code.
    /// </summary>
    public class CentroCustoNull : CentroCusto
    {
        public CentroCustoNull() : base(null)
        {
        }
    }
}
