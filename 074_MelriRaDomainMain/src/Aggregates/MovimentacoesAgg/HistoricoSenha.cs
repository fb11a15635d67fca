/*
 * Records one HistoricoSenha entry holding a SituacaoSenha, a user name, an observation and a
 * timestamp, all set in the constructor and read-only from outside except DataHora, which
 * SetarDataHora can replace.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Model.Senhas;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public class HistoricoSenha
    {
        public virtual SituacaoSenha SituacaoSenha { get; protected set; }

        public virtual string NomeUsuario { get; protected set; }

        public virtual string Observacao { get; protected set; }

        public virtual DateTime DataHora { get; protected set; }

        public HistoricoSenha(SituacaoSenha situacaoSenha, string nomeUsuario, string observacao)
        {
            // The situation and an observation of at least one character are checked through
            // AssertionConcern before any property is set; NomeUsuario is stored unchecked.
            AssertionConcern.AssertArgumentNotNull(situacaoSenha, string.Format(Messages.exception_NaoPodeSerNulo, "situacaoSenha", GetType().Name));
            AssertionConcern.AssertArgumentLength(observacao, 1, Int32.MaxValue, string.Format(Messages.exception_Invalido, "observacao", GetType().Name));

            SituacaoSenha = situacaoSenha;
            NomeUsuario = nomeUsuario;
            Observacao = observacao;
            // Local time at construction; SetarDataHora can overwrite it later.
            DataHora = DateTime.Now;
        }

        /// <summary>
        /// Usado pela tarefa do marketplace para definir a data no momento de gravar a situação de importado
        /// </summary>
        public virtual void SetarDataHora(DateTime dataHora)
        {
            DataHora = dataHora;
        }

        /// <summary>
        /// Sets nothing and runs no checks, leaving every property at its default.
        /// </summary>
        public HistoricoSenha()
        {
        }
    }
}
