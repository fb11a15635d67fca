/*
 * Builds a transfer history entry holding a user name, a timestamp, a situation and a note through
 * a fluent chain that starts with Criar. Each Com step writes its value onto the current instance
 * and then returns a new copy carrying all four values, so the next step acts on that copy.
 */
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesTransferencias;
using System;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Transferencias
{
    public class Historico
    {

        #region Properties

        public virtual string NomeUsuario { get; protected set; }
        public virtual DateTime DataHora { get; protected set; }
        public virtual Situacao Situacao { get; protected set; }
        public virtual string Observacao { get; protected set; }

        #endregion Properties

        #region Constructors

        private Historico()
        {

        }

        /// <summary>
        /// Reached only through Build; it stores the four values as given, with no checks.
        /// </summary>
        private Historico(string nomeusuario, DateTime datahora, Situacao situacao, string observacao)
        {
            NomeUsuario = nomeusuario;
            DataHora = datahora;
            Situacao = situacao;
            Observacao = observacao;
        }

        #endregion Constructors

        #region BUILDER

        protected virtual Historico Build()
        {
            return new Historico(NomeUsuario, DataHora, Situacao, Observacao);
        }

        public static Historico Criar()
        {
            return new Historico();
        }

        /// <summary>
        /// The receiver keeps the new name too; values not yet set stay at their defaults, such as
        /// null strings or DateTime.MinValue.
        /// </summary>
        public virtual Historico ComNomeUsuario(string nomeusuario)
        {

            NomeUsuario = nomeusuario;

            return Build();
        }

        public virtual Historico ComDataHora(DateTime datahora)
        {
            DataHora = datahora;

            return Build();
        }

        public virtual Historico ComSituacao(Situacao situacao)
        {
            Situacao = situacao;

            return Build();
        }

        public virtual Historico ComObservacao(string observacao)
        {
            Observacao = observacao;

            return Build();
        }
        #endregion BUILDER
    }
}
