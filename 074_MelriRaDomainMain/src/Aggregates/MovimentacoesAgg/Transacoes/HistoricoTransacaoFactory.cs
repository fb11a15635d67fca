/*
 * Fluent builder for HistoricoTransacao: each setter stores one value and returns the same factory
 * so calls can be chained, and Criar hands the stored values to the HistoricoTransacao
 * constructor. Nothing is checked until Criar, so a missing situation or empty observation fails
 * only there. The fields keep their values after Criar, so later calls to Criar reuse them.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Transacoes
{
    using MelriRa.Infrastructure.Crosscutting.Model.Transacoes;
    using System.Runtime.CompilerServices;

    public class HistoricoTransacaoFactory
    {
        private string nomeUsuario;
        private string observacao;
        private SituacaoTransacao situacaoTransacao;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual HistoricoTransacaoFactory SetarSituacaoTransacao(int situacaoTransacao)
        {
            // The numeric code is resolved through SituacoesTransacao.ObterPorCodigo and cast to
            // SituacaoTransacao. This overload and the next one write the same field, so whichever
            // is called last wins.
            this.situacaoTransacao = (SituacaoTransacao)SituacoesTransacao.ObterPorCodigo(situacaoTransacao);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual HistoricoTransacaoFactory SetarSituacaoTransacao(SituacaoTransacao situacaoTransacao)
        {
            this.situacaoTransacao = situacaoTransacao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual HistoricoTransacaoFactory SetarNomeUsuario(string nomeUsuario)
        {
            this.nomeUsuario = nomeUsuario;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual HistoricoTransacaoFactory SetarObservacao(string observacao)
        {
            this.observacao = observacao;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual HistoricoTransacao Criar()
        {
            // Each call builds a new history entry with a fresh timestamp from the stored values.
            return new HistoricoTransacao(this.situacaoTransacao, this.nomeUsuario, this.observacao);
        }
    }
}
