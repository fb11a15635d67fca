/*
 * Describes a referenced document by number, series, subseries, issue date and value. Both
 * constructors are private, so instances come only from Criar and the Com methods. Each Com method
 * writes its value onto the current instance and then returns a new copy of all five values, so a
 * chain carries earlier values forward.
 */
using System;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ConhecimentosTransporteEletronico
{
    public class DocumentoReferenciado
    {
        public virtual string Numero { get; protected set; }

        public virtual string Serie { get; protected set; }

        public virtual string Subserie { get; protected set; }

        public virtual DateTime DataEmissao { get; protected set; }

        public virtual decimal Valor { get; protected set; }

        #region Construtores
        private DocumentoReferenciado()
        {

        }

        private DocumentoReferenciado(string numero, string serie, string subserie, DateTime dataemissao, decimal valor)
        {
            Numero = numero;
            Serie = serie;
            Subserie = subserie;
            DataEmissao = dataemissao;
            Valor = valor;
        }
        #endregion


        /// <summary>
        /// Because it is protected virtual, a subclass may override it to change what every Com
        /// call returns. The copy takes every current field, not just the one just set.
        /// </summary>
        protected virtual DocumentoReferenciado Build()
        {
            return new DocumentoReferenciado(Numero, Serie, Subserie, DataEmissao, Valor);
        }

        #region Factory

        /// <summary>
        /// Starts with Numero, Serie and Subserie null, DataEmissao at DateTime.MinValue and Valor
        /// zero. Example: Criar().ComNumero("12").ComSerie("1") sets Numero on this empty object
        /// and returns copy A, then sets Serie on A and returns copy B holding both.
        /// </summary>
        public static DocumentoReferenciado Criar()
        {
            return new DocumentoReferenciado();
        }

        #endregion

        #region Builder

        public virtual DocumentoReferenciado ComNumero(string numero)
        {
            // Null and empty numbers fail this check, while whitespace passes. The message names
            // the field and the runtime type, so a subclass shows its own name.
            AssertionConcern.AssertArgumentFalse(string.IsNullOrEmpty(numero), string.Format(Messages.exception_Invalido, "Numero", GetType().Name));

            Numero = numero;
            return Build();
        }

        public virtual DocumentoReferenciado ComSerie(string serie)
        {
            Serie = serie;
            return Build();
        }

        public virtual DocumentoReferenciado ComSubserie(string subserie)
        {
            Subserie = subserie;
            return Build();
        }

        public virtual DocumentoReferenciado ComDataEmissao(DateTime dataemissao)
        {
            // DateTime.MinValue is what an unset DateTime holds, so this rejects a default date.
            // Any other date, past or future, passes.
            AssertionConcern.AssertArgumentFalse(dataemissao.Equals(DateTime.MinValue), string.Format(Messages.exception_Invalido, "Data de emissão", GetType().Name));

            DataEmissao = dataemissao;
            return Build();
        }

        /// <summary>
        /// No check here: zero and negative amounts are stored as given, just as ComSerie and
        /// ComSubserie accept null.
        /// </summary>
        public virtual DocumentoReferenciado ComValor(decimal valor)
        {

            Valor = valor;
            return Build();
        }

        #endregion

    }
}
