/*
 * A fluent builder for HistoricoTransacao. Each Setar method stores one value and returns this
 * factory so calls can chain. Criar passes the stored values to the validating constructor, so a
 * missing status or note only fails at that point.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.Model.Transacoes;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public class HistoricoTransacaoFactory
    {
        private string _nomeUsuario;
        private string _observacao;
        private SituacaoTransacao _situacaoTransacao;

        public virtual HistoricoTransacaoFactory SetarSituacaoTransacao(int situacaoTransacao)
        {
            // The status is resolved from its code through SituacoesTransacao.ObterPorCodigo, and
            // the result is stored as returned.
            _situacaoTransacao = SituacoesTransacao.ObterPorCodigo(situacaoTransacao);

            return this;
        }

        public virtual HistoricoTransacaoFactory SetarSituacaoTransacao(SituacaoTransacao situacaoTransacao)
        {
            _situacaoTransacao = situacaoTransacao;

            return this;
        }

        public virtual HistoricoTransacaoFactory SetarNomeUsuario(string nomeUsuario)
        {
            _nomeUsuario = nomeUsuario;

            return this;
        }

        public virtual HistoricoTransacaoFactory SetarObservacao(string observacao)
        {
            _observacao = observacao;

            return this;
        }

        public virtual HistoricoTransacao Criar()
        {
            // The factory keeps its values after this call, so calling Criar again creates another
            // entry with the same data.
            return new HistoricoTransacao(_situacaoTransacao, _nomeUsuario, _observacao);
        }
    }
}
