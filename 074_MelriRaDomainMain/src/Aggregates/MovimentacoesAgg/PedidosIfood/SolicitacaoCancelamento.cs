/*
 * Records a cancellation request with its reason, the user name and the time it was made. It is
 * assembled fluently from Criar through ComMotivo and ComNomeUsuario, and each of these returns a
 * new instance from Build.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Common.Utils;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PedidosIfood
{
    public class SolicitacaoCancelamento
    {
        private SolicitacaoCancelamento()
        { }
        private SolicitacaoCancelamento(string motivo, string nomeusuario)
        {
            Motivo = motivo;
            NomeUsuario = nomeusuario;
            // Stamped with local time on every construction, so each ComX call gives the returned
            // copy a new DataHora. The object from Criar keeps DateTime.MinValue.
            DataHora = DateTime.Now;
        }

        #region Propriedades

        public virtual string Motivo { get; protected set; }

        public virtual string NomeUsuario { get; protected set; }

        public virtual DateTime DataHora { get; protected set; }

        #endregion

        protected virtual SolicitacaoCancelamento Build() { return new SolicitacaoCancelamento(Motivo, NomeUsuario); }

        public static SolicitacaoCancelamento Criar() { return new SolicitacaoCancelamento(); }

        public virtual SolicitacaoCancelamento ComMotivo(string motivo)
        {
            Motivo = motivo;
            return this.Build();
        }

        public virtual SolicitacaoCancelamento ComNomeUsuario(string nomeusuario)
        {
            NomeUsuario = nomeusuario;
            return this.Build();
        }
    }
}
