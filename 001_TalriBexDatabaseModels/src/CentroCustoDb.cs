/*
 * Record holding a unique code and a description that is stored already prefixed with that code.
 */
namespace TalriBex.Database.Models
{
    public class CentroCustoDb : BaseDb
    {
        public CentroCustoDb()
        {
        }

        public CentroCustoDb(string objectId, int identificador, string codigoUnico, string descricao) : base(objectId, identificador)
        {
            CodigoUnico = codigoUnico;
            // With codigoUnico "101" and descricao "Vendas", Descricao becomes "101 - Vendas"; a
            // null part formats as empty text, giving "101 - ".
            Descricao = string.Format("{0} - {1}", codigoUnico, descricao);
        }

        public string CodigoUnico { get; private set; }
        
        public string Descricao { get; private set; }
    }
}
