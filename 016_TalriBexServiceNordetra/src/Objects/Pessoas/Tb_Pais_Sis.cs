/*
 * Country row pairing Id_Pais with Nome.
 */
namespace TalriBex.ServiceNordetra.Objects.Pessoas
{
    public class Tb_Pais_Sis
    {
        public string Id_Pais { get; set; }
        public string Nome { get; set; }
    }
}
