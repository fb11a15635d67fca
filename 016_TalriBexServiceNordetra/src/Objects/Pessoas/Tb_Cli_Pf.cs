/*
 * Individual-client row; PessoaLista matches people by its Cpf, and Pessoa copies birth date and
 * parents' names.
 */
using System;

namespace TalriBex.ServiceNordetra.Objects.Pessoas
{
    public class Tb_Cli_Pf
    {
        public int Id_Cliente { get; set; }
        public string Cpf { get; set; }
        public string Identidade { get; set; }
        public string Nome_Pai { get; set; }
        public string Nome_Mae { get; set; }
        public DateTime Dt_Nascto { get; set; }
    }
}
