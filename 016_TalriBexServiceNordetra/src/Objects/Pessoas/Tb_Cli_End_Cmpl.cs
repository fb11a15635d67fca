/*
 * Complementary client address; Pessoa uses Id_TipoEnd 1 for billing and 2 for delivery, taking
 * the first row of each type.
 */
namespace TalriBex.ServiceNordetra.Objects.Pessoas
{
    public class Tb_Cli_End_Cmpl
    {
        public int Id_Cliente { get; set; }
        public string End_Cep { get; set; }
        public string End_Numero { get; set; }
        public string End_Lograd { get; set; }
        public string End_Bairro { get; set; }
        public string End_Comple { get; set; }
        public string Id_Cidade { get; set; }
        public Tb_Cidade_Sis CidadeSis { get; set; }
        public int Id_TipoEnd { get; set; }
    }
}
