/*
 * Adds an integer Numero to the BaseDb keys; Numero has a private setter, so only the full
 * constructor can give it a value.
 */
namespace TalriBex.Database.Models
{
    public class BicoDb : BaseDb
    {
        public BicoDb()
        {
        }

        public BicoDb(string objectId, int identificador, int numero) : base(objectId, identificador)
        {
            Numero = numero;
        }

        public int Numero { get; private set; }
    }
}
