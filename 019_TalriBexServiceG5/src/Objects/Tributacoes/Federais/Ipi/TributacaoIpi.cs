/*
 * Groups an IPI setup: one CodigoEnquadramentoIpi plus separate entrada and saida records, each
 * held both as a navigation object and as an integer id that TributacaoIpiQuery joins on.
 */
namespace TalriBex.ServiceG5.Objects.Tributacoes.Federais.Ipi
{
    public class TributacaoIpi
    {
        /// <summary>
        /// New instances start with Ativo true, so a setup built in code is active unless it is
        /// cleared.
        /// </summary>
        public TributacaoIpi()
        {
            Ativo = true;
        }
        public int Id { get; set; }
        public bool Ativo { get; set; }
        public string Descricao { get; set; }
        public CodigoEnquadramentoIpi CodigoEnquadramentoIpi { get; set; }
        public int CodigoEnquadramentoIpiId { get; set; }
        public TributacaoIpiEntrada TributacaoIpiEntrada { get; set; }
        public int TributacaoIpiEntradaId { get; set; }
        public TributacaoIpiSaida TributacaoIpiSaida { get; set; }
        public int TributacaoIpiSaidaId { get; set; }
    }
}
