/*
 * Records that a named user was granted a right at a given moment, storing only the right's
 * numeric code and looking the right object up again whenever Direito is read. The public
 * constructor checks the right and the user name before setting any property. The empty
 * constructor exists for the ORM and leaves every field at its default.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Right;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes
{
    public class Autorizacao
    {
        #region Propriedades
        private string _nomeUsuario;
        private DateTime _data;
        private int _direito;

        /// <summary>
        /// Resolves the right from DireitoReferencia on each access rather than caching it, so
        /// changing the code yields a different right.
        /// </summary>
        public virtual IDireito Direito => (IDireito)Direitos.ObterDireitoPorCodigo(DireitoReferencia);
        public virtual string NomeUsuario
        {
            get { return _nomeUsuario; }
            protected set { _nomeUsuario = value; }
        }
        public virtual DateTime Data
        {
            get { return _data; }
            protected set { _data = value; }
        }
        public virtual int DireitoReferencia
        {
            get { return _direito; }
            protected set { _direito = value; }
        }
        #endregion Propriedades
         
        #region Construtores

        /// <summary>
        /// When data is omitted it stays default(DateTime), which is DateTime.MinValue; the minimum
        /// length of 1 rejects an empty user name.
        /// </summary>
        public Autorizacao(IDireito direito, string nomeUsuario, DateTime data = default(DateTime))
        {
            AssertionConcern.AssertArgumentNotNull(direito, string.Format(Messages.exception_NaoPodeSerNulo, "Direito", GetType().Name));
            AssertionConcern.AssertArgumentLength(nomeUsuario, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "NomeUsuario", GetType().Name));
            NomeUsuario = nomeUsuario;
            Data = data;
            DireitoReferencia = direito.Codigo;
        }

        #region Construtores adicionais para uso da ORM
        public Autorizacao() { }
        #endregion
        #endregion
    }
}
