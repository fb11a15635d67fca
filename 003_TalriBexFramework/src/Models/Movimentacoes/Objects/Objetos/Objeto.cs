/*
 * Wraps a database-backed object record by passing it to Model.
 */
using TalriBex.Database.Models;
using TalriBex.Framework.Models.Entidades;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Objetos
{
    public class Objeto : Model
    {
        public Objeto(BaseDb baseDb) : base(baseDb) { }
    }
}
