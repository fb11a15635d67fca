namespace TalriBex.Database.Models
{
    /// <summary>
    /// Pairs the id of a record saved in the target database with the source's Identificador.
    /// </summary>
    public class IndiceCalculoPrecoVendaDb : BaseDb
    {
        public IndiceCalculoPrecoVendaDb()
        {
        }

        public IndiceCalculoPrecoVendaDb(string objectId, int identificador) : base(objectId, identificador)
        {
        }
    }
}
