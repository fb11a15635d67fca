/*
 * Historico subtype for a rejected event; the four-argument constructor hands situation, user
 * name, note and correct access key straight to Historico.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesMovimentacao;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public class HistoricoRejeicaoEvento : Historico
    {
        public HistoricoRejeicaoEvento(SituacaoMovimentacao situacaoMovimentacao, string nomeUsuario, string observacao, string chaveAcessoCorreta) : base(situacaoMovimentacao, nomeUsuario, observacao, chaveAcessoCorreta) { }

        public HistoricoRejeicaoEvento()
        {
        }
    }
}
