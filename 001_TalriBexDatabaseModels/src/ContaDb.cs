/*
 * Adds a read-only ContaBoleto flag to the BaseDb keys; the parameterless constructor leaves it
 * false for good.
 */
namespace TalriBex.Database.Models
{
    public class ContaDb : BaseDb
    {
        public ContaDb()
        {
        }

        public ContaDb(string objectId, int identificador, bool contaBoleto) : base(objectId, identificador)
        {
            ContaBoleto = contaBoleto;
        }

        public bool ContaBoleto { get; }
    }
}
