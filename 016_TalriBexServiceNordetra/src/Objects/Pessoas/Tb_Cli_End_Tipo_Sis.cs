/*
 * Address type lookup pairing an Id_TipoEnd with its Descricao.
 */
namespace TalriBex.ServiceNordetra.Objects.Pessoas
{
    public class Tb_Cli_End_Tipo_Sis
    {
        public int Id_TipoEnd { get; set; }
        public string Descricao { get; set; }
    }
}
