/*
 * Names a federal setup and points to its IPI and PIS/COFINS setups by id only, with no objects.
 */
namespace TalriBex.ServiceG5.Objects.Tributacoes.Federais
{
    public class TributacaoFederal
    {
        public int Id { get; set; }
        public string Descricao { get; set; }
        public int TributacaoIpiId { get; set; }
        public int TributacaoPisCofinsId { get; set; }
    }
}
