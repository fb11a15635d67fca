/*
 * Captures a client's credit limit, post-sale contact days and income-tax withholding percentage
 * in a ClienteHistorico that implements IClienteProxy. ClienteHistoricoFactory collects the three
 * values through chained Setar calls, and Criar passes them to the ClienteHistorico constructor.
 * Any value never set stays at zero.
 */
using MelriRa.Infrastructure.Crosscutting.Model.Pessoas;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico
{
    public class ClienteHistorico : IClienteProxy
    {
        public ClienteHistorico(decimal limiteCredito, int diasContatoPosVenda, decimal percentualRetencaoIr)
        {
            LimiteCredito = limiteCredito;
            DiasContatoPosVenda = diasContatoPosVenda;
            PercentualRetencaoIr = percentualRetencaoIr;
        }

        public virtual decimal LimiteCredito { get; protected set; }
        public virtual int DiasContatoPosVenda { get; protected set; }
        public virtual decimal PercentualRetencaoIr { get; protected set; }

        /// <summary>
        /// Leaves all three properties at zero; after construction they can change only through the
        /// protected setters.
        /// </summary>
        public ClienteHistorico()
        {
        }
    }

    public class ClienteHistoricoFactory
    {
        private decimal _limiteCredito;
        private int _diasContatoPosVenda;
        private decimal _percentualRetencaoIr;
        
        public virtual ClienteHistoricoFactory SetarLimiteCredito(decimal limiteCredito)
        {
            _limiteCredito = limiteCredito;
            return this;
        }

        public virtual ClienteHistoricoFactory SetarDiasContatoPosVenda(int diasContatoPosVenda)
        {
            _diasContatoPosVenda = diasContatoPosVenda;
            return this;
        }

        public virtual ClienteHistoricoFactory SetarPercentualRetencaoIr(decimal percentualRetencaoIr)
        {
            _percentualRetencaoIr = percentualRetencaoIr;
            return this;
        }

        /// <summary>
        /// Each call builds a new object from the factory's current fields, so one factory can
        /// produce several snapshots, and later Setar calls do not affect objects already created.
        /// </summary>
        public virtual ClienteHistorico Criar()
        {
            return new ClienteHistorico(_limiteCredito, _diasContatoPosVenda, _percentualRetencaoIr);
        }
    }
}
