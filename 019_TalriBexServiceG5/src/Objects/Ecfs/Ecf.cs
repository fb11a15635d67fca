/*
 * Data record for an Ecf: strings NumeroFabricacao, MfAdicional and Modelo, and an integer
 * NumeroSequencial.
 */
namespace TalriBex.ServiceG5.Objects.Ecfs
{
    public class Ecf
    {
        public int Id { get; set; }
        public string NumeroFabricacao { get; set; }
        public string MfAdicional { get; set; }
        public string Modelo { get; set; }
        public int NumeroSequencial { get; set; }
    }
}
