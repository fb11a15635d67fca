/*
 * Holds a Uf entry: key, Sigla and numeric CodigoIbge.
 */
namespace TalriBex.ServiceG5.Objects.Ufs
{
    public class Uf
    {
        public int Id { get; set; }
        public string Sigla { get; set; }
        public int CodigoIbge { get; set; }
    }
}
