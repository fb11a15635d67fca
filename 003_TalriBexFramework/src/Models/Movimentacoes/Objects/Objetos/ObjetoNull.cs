/*
 * Null object for Objeto, passing a null record to Model.
 */
using TalriBex.Database.Models;

namespace TalriBex.Framework.Models.Movimentacoes.Objects.Objetos
{
    public class ObjetoNull : Objeto
    {
        public ObjetoNull() : base(null)
        {

        }
    }
}
