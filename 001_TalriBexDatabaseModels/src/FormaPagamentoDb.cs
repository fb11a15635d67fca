namespace TalriBex.Database.Models
{
    /// <summary>
    /// Pairs the id of a record saved in the target database with the source's Identificador.
    /// </summary>
    public class FormaPagamentoDb : BaseDb
    {
        public FormaPagamentoDb()
        {
        }

        public FormaPagamentoDb(string objectId, int identificador) : base(objectId, identificador)
        {
        }
    }
}
