/*
 * Defines a pump seal with a number and an application date, checked when it is constructed.
 * LacreBombaBuilder collects the two values through chained setters and passes them to that
 * constructor in Criar.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.PostosCombustiveis
{
    public partial class LacreBomba
    {
        public LacreBomba()
        {
            SetDefault(this);
        }
        public LacreBomba(string numero, DateTime dataAplicacao)
        {
            SetDefault(this);
            // Requires a number of at least one character.
            AssertionConcern.AssertArgumentLength(numero, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Numero", GetType().Name));
            // DateTime.MinValue is treated as the missing date and rejected.
            AssertionConcern.AssertArgumentFalse(dataAplicacao == DateTime.MinValue, string.Format(Messages.exception_Invalido, "DataAplicacao", GetType().Name));
            Numero = numero;
            DataAplicacao = dataAplicacao;
        }

        public virtual string Numero { get; protected set; }
        public virtual DateTime DataAplicacao { get; protected set; }
    }

    public partial class LacreBombaBuilder
    {
        private string _numero;
        /// <summary>
        /// Defaults to DateTime.MinValue, so calling Criar before SetarDataAplicacao fails the
        /// constructor's date check.
        /// </summary>
        private DateTime _dataAplicacao;
        public LacreBombaBuilder() { SetDefault(this); }
        public virtual LacreBombaBuilder SetarNumero(string numero) { _numero = numero; return this; }
        public virtual LacreBombaBuilder SetarDataAplicacao(DateTime dataAplicacao) { _dataAplicacao = dataAplicacao; return this; }
        /// <summary>
        /// Each call builds a new LacreBomba from the current values, so it runs the constructor's
        /// checks every time.
        /// </summary>
        public virtual LacreBomba Criar() { return new LacreBomba(_numero, _dataAplicacao); }
    }
}
