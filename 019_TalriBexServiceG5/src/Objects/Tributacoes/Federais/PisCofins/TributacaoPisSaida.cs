/*
 * Holds PIS saida rates: base and rate percentages, their St counterparts, and the CstPisCofins as
 * object plus the CstPisCofinsId that TributacaoPisCofinsQuery joins on.
 */
namespace TalriBex.ServiceG5.Objects.Tributacoes.Federais.PisCofins
{
    public class TributacaoPisSaida
    {
        public int Id { get; set; }
        public decimal PercentualBaseCalculo { get; set; }
        public decimal Percentual { get; set; }
        public decimal PercentualBaseCalculoSt { get; set; }
        public decimal PercentualSt { get; set; }
        public CstPisCofins CstPisCofins { get; set; }
        public int CstPisCofinsId { get; set; }
    }
}
