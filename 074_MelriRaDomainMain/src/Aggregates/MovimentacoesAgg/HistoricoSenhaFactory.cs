/*
 * Builds HistoricoSenha entries through chained setters: each Setar method stores one value in a
 * field and returns the same factory, and Criar hands the stored values to the validating
 * constructor.
 */
using MelriRa.Infrastructure.Crosscutting.Model.Senhas;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public class HistoricoSenhaFactory
    {
        private string _nomeUsuario;
        private string _observacao;
        private SituacaoSenha _situacaoSenha;

        public virtual HistoricoSenhaFactory SetarSituacaoSenha(int situacaoSenha)
        {
            // The code is resolved by SituacoesSenha.ObterPorCodigo, which decides what an unknown
            // code gives.
            _situacaoSenha = SituacoesSenha.ObterPorCodigo(situacaoSenha);

            return this;
        }

        public virtual HistoricoSenhaFactory SetarSituacaoSenha(SituacaoSenha situacaoSenha)
        {
            _situacaoSenha = situacaoSenha;

            return this;
        }

        public virtual HistoricoSenhaFactory SetarNomeUsuario(string nomeUsuario)
        {
            _nomeUsuario = nomeUsuario;

            return this;
        }

        public virtual HistoricoSenhaFactory SetarObservacao(string observacao)
        {
            _observacao = observacao;

            return this;
        }

        public virtual HistoricoSenha Criar()
        {
            // Unset fields keep their defaults and meet the constructor's checks; the factory
            // keeps its values, so repeated calls build new entries with the same data.
            return new HistoricoSenha(_situacaoSenha, _nomeUsuario, _observacao);
        }
    }
}
