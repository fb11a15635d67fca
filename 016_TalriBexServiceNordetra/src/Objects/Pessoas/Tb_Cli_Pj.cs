/*
 * Company-client row; PessoaLista matches people by its Cnpj.
 */
namespace TalriBex.ServiceNordetra.Objects.Pessoas
{
    public class Tb_Cli_Pj
    {
        public int Id_Cliente { get; set; }
        public string Cnpj { get; set; }
        public string Nome_Fanta { get; set; }
        public string Insc_Estad { get; set; }
    }
}
