using TalriBex.Database.Models;
using TalriBex.Framework.Models.Entidades;

namespace TalriBex.Framework.Models.PagamentosRecebimentos.Objects
{
    /// <summary>
    /// Chart-of-accounts entry saved in the target database, by its object id and unique code.
    /// </summary>
    public class PlanoConta : Model
    {
        public PlanoConta(PlanoContaDb planoContaDb) : base(planoContaDb)
        {
            CodigoUnico = planoContaDb?.CodigoUnico;
        }

        public PlanoConta(string id, string codigoUnico) : base(id)
        {
            CodigoUnico = codigoUnico;
        }

        public string CodigoUnico { get; private set; }
    }

    /// <summary>
    /// No chart-of-accounts entry linked: a null Id and code.
    /// </summary>
    public class PlanoContaNull : PlanoConta
    {
        public PlanoContaNull() : base(null)
        {
        }
    }
}
