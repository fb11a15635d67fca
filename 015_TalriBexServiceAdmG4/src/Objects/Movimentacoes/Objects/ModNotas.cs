/*
 * Holds a Modelo and Serie pair with its Ultima_Nota text and two flags, Balcao and Ecf.
 */
namespace TalriBex.ServiceAdmG4.Objects.Movimentacoes.Objects
{
    public class ModNotas
    {
        public string Modelo { get; set; }

        public string Serie { get; set; }

        public string Ultima_Nota { get; set; }

        public bool Balcao { get; set; }

        public bool Ecf { get; set; }
    }
}
