namespace TalriBex.Database.Models
{
    /// <summary>
    /// Pairs the id of a record saved in the target database with the source's Identificador.
    /// </summary>
    public class TributacaoFederalDb : BaseDb
    {
        public TributacaoFederalDb()
        {
        }

        public TributacaoFederalDb(string objectId, int identificador) : base(objectId, identificador)
        {
        }
    }
}
