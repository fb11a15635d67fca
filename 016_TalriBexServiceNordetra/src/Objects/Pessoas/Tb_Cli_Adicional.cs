/*
 * Extra client row keyed by Id_Cliente, carrying Id_Estrang.
 */
namespace TalriBex.ServiceNordetra.Objects.Pessoas
{
    public class Tb_Cli_Adicional
    {
        public int Id_Cliente { get; set; }
        public string Id_Estrang { get; set; }
    }
}
