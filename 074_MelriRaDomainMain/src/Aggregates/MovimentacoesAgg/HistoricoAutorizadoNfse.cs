/*
 * Adds a verification code and an authorization date-time to a Historico entry; both can be read
 * publicly but can only be assigned from this class or a subclass.
 */
using System;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg
{
    public class HistoricoAutorizadoNFSe : Historico
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public HistoricoAutorizadoNFSe() : base()
        {
        }

        private string _codigoVerificacao;

        public virtual string CodigoVerificacao
        {
            get { return _codigoVerificacao; }
            protected set { _codigoVerificacao = value; }
        }

        private DateTime _dataAutorizacao;

        public virtual DateTime DataAutorizacao
        {
            get { return _dataAutorizacao; }
            protected set { _dataAutorizacao = value; }
        }
    }
}
