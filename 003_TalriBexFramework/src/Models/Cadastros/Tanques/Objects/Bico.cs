/*
 * Nozzle model that wraps a BaseDb record through the Model base.
 */
using TalriBex.Database.Models;
using TalriBex.Framework.Models.Entidades;

namespace TalriBex.Framework.Models.Cadastros.Tanques.Objects
{
   public class Bico : Model
   {
	   public Bico(BaseDb baseDb) : base(baseDb) { } 
   }
}
