/*
 * Builds an Autorizacao step by step. Each Setar method stores one value and returns the same
 * factory, so calls can be chained. Criar hands whatever is stored to the Autorizacao constructor,
 * which does all the checking.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Right;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Autorizacoes
{
    public class AutorizacaoFactory
    {
        #region Field Descriptors

        private IDireito _direito;
        private string _nomeUsuario;
        private DateTime _data;

        #endregion

        #region Public Methods

        public virtual AutorizacaoFactory SetarData(DateTime data)
        {
            _data = data;
            return this;
        }

        public virtual AutorizacaoFactory SetarDireito(IDireito direito)
        {
            _direito = direito;
            return this;
        }

        public virtual AutorizacaoFactory SetarNomeUsuario(string nomeUsuario)
        {
            _nomeUsuario = nomeUsuario;
            return this;
        }

        /// <summary>
        /// A date that was never set reaches the constructor as DateTime.MinValue, and each call
        /// creates a new instance from the current field values.
        /// </summary>
        public virtual Autorizacao Criar()
        {
            return new Autorizacao(_direito, _nomeUsuario, _data);
        }

        #endregion
    }
}
