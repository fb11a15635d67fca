/*
 * Abstract base that gives each record model a string ObjectId and an integer Identificador. Both
 * have public setters, so they can be filled through the protected constructor or assigned
 * afterwards.
 */
namespace TalriBex.Database.Models
{
    public abstract class BaseDb
    {
        protected BaseDb() { }

        protected BaseDb(string objectId, int identificador) 
        {
            ObjectId = objectId;
            Identificador = identificador;
        }

        public string ObjectId { get; set; }
        public int Identificador { get; set; }
    }
}
