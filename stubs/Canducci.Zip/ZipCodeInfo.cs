// Stand-in for the answer of Canducci.Zip's CEP lookup (not served): the address of a CEP, or Erro
// when the service knows no such CEP.
namespace Canducci.Zip
{
    public class ZipCodeInfo
    {
        public bool Erro { get; set; }
        public string Zip { get; set; }
        public string Address { get; set; }
        public string District { get; set; }
        public int Ibge { get; set; }
    }
}
