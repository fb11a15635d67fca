/*
 * Holds the pesticide prescription data of an outgoing movement, a NumeroReceituario and a
 * CpfResponsavel, built with a chained pattern. Criar gives an empty object, and each Com method
 * sets one value on the current instance. Build then returns a new instance carrying both values,
 * so Criar().ComNumeroReceituario(n).ComCpfResponsavel(c) yields an object holding n and c.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Util;
using MelriRa.Infrastructure.Crosscutting.Validation.Core;
using MelriRa.Infrastructure.Crosscutting.Extensions.Core;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MongoDB.Bson.Serialization.Attributes;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.DFe.Core;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas
{
    public class Defensivo
    {
        //--> Atributos

        private string _numeroReceituario;
        private string _cpfResponsavel;

        //--> Propriedades

        public virtual string NumeroReceituario
        {
            get { return _numeroReceituario; }
            protected set { _numeroReceituario = value; }
        }

        public virtual string CpfResponsavel
        {
            get { return _cpfResponsavel; }
            protected set { _cpfResponsavel = value; }
        }

        //--> Construtores

        private Defensivo() { }

        /// <summary>
        /// Reached only through Build, which passes the current values so that no earlier
        /// assignment is lost in the copy.
        /// </summary>
        private Defensivo(string numeroReceituario, string cpfResponsavel)
        {
            NumeroReceituario = numeroReceituario;
            CpfResponsavel = cpfResponsavel;
        }

        //--> Funcionalidades

        #region Builder

        /// <summary>
        /// Monta o objeto de Defensivo
        /// </summary>
        /// <returns>Defensivo</returns>
        protected virtual Defensivo Build()
        {
            // Protected virtual, so a subclass override controls what both Com methods return.
            return new Defensivo(NumeroReceituario, CpfResponsavel);
        }

        /// <summary>
        /// Criar uma instanca para Defensivo
        /// </summary>
        /// <returns>Defensivo</returns>
        public static Defensivo Criar()
        {
            // Both strings start as null until their Com method is called.
            return new Defensivo();
        }

        #endregion

        #region Métodos Com...

        /// <summary>
        /// Atribui o "Número do Receituário"
        /// </summary>
        /// <param name="numeroReceituario">string</param>
        /// <returns>Defensivo</returns>
        public virtual Defensivo ComNumeroReceituario(string numeroReceituario)
        {
            NumeroReceituario = numeroReceituario;
            return Build();
        }

        /// <summary>
        /// Atribui o "CPF do Responsavel"
        /// </summary>
        /// <param name="cpfResponsavel">string</param>
        /// <returns>Defensivo</returns>
        public virtual Defensivo ComCpfResponsavel(string cpfResponsavel)
        {
            // The value is stored as given, null or empty included, with no format check on the
            // CPF.
            CpfResponsavel = cpfResponsavel;
            return Build();
        }

        #endregion

    }
}
