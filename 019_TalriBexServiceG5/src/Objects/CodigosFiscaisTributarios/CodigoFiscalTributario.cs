/*
 * Data record pairing an integer Id with a string Numero.
 */
namespace TalriBex.ServiceG5.Objects.CodigosFiscaisTributarios
{
    public class CodigoFiscalTributario
    {
        public int Id { get; set; }
        public string Numero { get; set; }
    }
}
