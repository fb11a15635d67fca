/*
 * City row; Pessoa phone logic falls back to its Ddd.
 */
namespace TalriBex.ServiceNordetra.Objects.Pessoas
{
    public class Tb_Cidade_Sis
    {
        public string Id_Cidade { get; set; }
        public string Nome { get; set; }
        public string Sigla_Uf { get; set; }
        public string Ddd { get; set; }
    }
}
