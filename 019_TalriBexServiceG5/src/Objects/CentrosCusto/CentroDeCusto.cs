/*
 * Data record: Id, Ativo flag, Descricao, and a reference given both as integer IdCustoReferencia
 * and string CodigoCustoReferencia.
 */
namespace TalriBex.ServiceG5.Objects.CentrosCusto
{
    public class CentroDeCusto
    {
        public int Id { get; set; }
        public int IdCustoReferencia { get; set; }
        public string CodigoCustoReferencia { get; set; }
        public string Descricao { get; set; }
        public bool Ativo { get; set; }
    }
}
