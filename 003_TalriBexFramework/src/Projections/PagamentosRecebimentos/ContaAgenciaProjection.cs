/*
 * Declares an empty class whose constructor does nothing.
 */
using MelriRa.Domain.Core;

namespace TalriBex.Framework.Projections.PagamentosRecebimentos
{
    public class ContaAgenciaProjection
    {
        public ContaAgenciaProjection()
        {
        }
    }
}
