namespace TalriBex.Database.Models
{
    /// <summary>
    /// Record holding a unique code and a description that is stored already prefixed with that
    /// code.
    /// </summary>
    public class PlanoContaDb : BaseDb
    {
        public PlanoContaDb()
        {
        }

        public PlanoContaDb(string objectId, int identificador, string codigoUnico, string descricao) : base(objectId, identificador)
        {
            CodigoUnico = codigoUnico;
            // With codigoUnico "1.01" and descricao "Caixa", Descricao becomes "1.01 - Caixa"; a
            // null part formats as empty text.
            Descricao = string.Format("{0} - {1}", codigoUnico, descricao);
        }

        public string CodigoUnico { get; private set; }

        public string Descricao { get; private set; }
    }
}
