/*
 * Links an identifier id to the stock id it refers to.
 */
namespace TalriBex.ServiceNordetra.Objects.Estoques
{
    public class Tb_Est_Identificador
    {
        public int Id_Identificador { get; set; }
        public int Id_Estoque { get; set; }
    }
}
