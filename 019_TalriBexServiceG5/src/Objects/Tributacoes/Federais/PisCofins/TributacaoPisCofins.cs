/*
 * Ties one Descricao to four rate records, PIS and COFINS for both entrada and saida, each held as
 * an object plus its id; TributacaoPisCofinsQuery fills those objects through left joins on the
 * ids.
 */
namespace TalriBex.ServiceG5.Objects.Tributacoes.Federais.PisCofins
{
    public class TributacaoPisCofins
    {
        public int Id { get; set; }
        public string Descricao { get; set; }

        public TributacaoPisEntrada TributacaoPisEntrada { get; set; }
        public int TributacaoPisEntradaId { get; set; }

        public TributacaoPisSaida TributacaoPisSaida { get; set; }
        public int TributacaoPisSaidaId { get; set; }

        public TributacaoCofinsEntrada TributacaoCofinsEntrada { get; set; }
        public int TributacaoCofinsEntradaId { get; set; }

        public TributacaoCofinsSaida TributacaoCofinsSaida { get; set; }
        public int TributacaoCofinsSaidaId { get; set; }
    }
}
