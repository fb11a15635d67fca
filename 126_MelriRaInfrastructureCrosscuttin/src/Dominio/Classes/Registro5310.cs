/*
 * Models a "5310" record with DataLancamento, debit and credit accounts, ValorLancamento, a
 * history code and text, Usuario and CodigoFilial, together with child collections of Registro5320
 * and Registro5330. It is assembled by chaining Com methods from Criar, each of which mutates the
 * receiver and returns a fresh copy from Build. ObterLinha renders only the record's own fields as
 * one delimited line.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro5310 : Dominio.Interfaces.IRegistro
    {
        /// <summary>
        /// Entry point for Criar. Properties start as null strings, a 0m amount and a
        /// DateTime.MinValue date, and those defaults are what ObterLinha formats if they are never
        /// set.
        /// </summary>
        private Registro5310() { }

        /// <summary>
        /// Called only from Build. The two collections are stored as the given references, without
        /// copying or null checks.
        /// </summary>
        private Registro5310(DateTime datalancamento, string contacontabildebito, string contacontabilcredito, decimal valorlancamento, string codigohistoricocontabil, string descricaohistoricocontabil, string usuario, string codigofilial, IEnumerable<Registro5320> registro5320, IEnumerable<Registro5330> registro5330)
        {
            DataLancamento = datalancamento;
			ContaContabilDebito = contacontabildebito;
			ContaContabilCredito = contacontabilcredito;
			ValorLancamento = valorlancamento;
			CodigoHistoricoContabil = codigohistoricocontabil;
			DescricaoHistoricoContabil = descricaohistoricocontabil;
			Usuario = usuario;
			CodigoFilial = codigofilial;
			Registro5320 = registro5320;
			Registro5330 = registro5330;
        }

        public string Tipo
        {
            get { return "5310"; }
        }

        public DateTime DataLancamento
        {
            get;
            protected set;
        }

        public string ContaContabilDebito
        {
            get;
            protected set;
        }

        public string ContaContabilCredito
        {
            get;
            protected set;
        }

        public decimal ValorLancamento
        {
            get;
            protected set;
        }

        public string CodigoHistoricoContabil
        {
            get;
            protected set;
        }

        public string DescricaoHistoricoContabil
        {
            get;
            protected set;
        }

        public string Usuario
        {
            get;
            protected set;
        }

        public string CodigoFilial
        {
            get;
            protected set;
        }

        /// <summary>
        /// Children of types 5320 and 5330 stay null until set, and ObterLinha never reads either
        /// collection.
        /// </summary>
        public IEnumerable<Registro5320> Registro5320
        {
            get;
            protected set;
        }

        public IEnumerable<Registro5330> Registro5330
        {
            get;
            protected set;
        }

        public static Registro5310 Criar()
        {
            return new Registro5310();
        }

        /// <summary>
        /// New instance with all ten current values. Both child collections are shared by reference
        /// with the receiver.
        /// </summary>
        protected Registro5310 Build()
        {
            return new Registro5310(DataLancamento, ContaContabilDebito, ContaContabilCredito, ValorLancamento, CodigoHistoricoContabil, DescricaoHistoricoContabil, Usuario, CodigoFilial, Registro5320, Registro5330);
        }

        /// <summary>
        /// Each Com method assigns on this instance first and then returns Build's copy, so both
        /// objects see the change.
        /// </summary>
        public Registro5310 ComDataLancamento(DateTime datalancamento)
        {
            DataLancamento = datalancamento;

            return Build();
        }

        public Registro5310 ComContaContabilDebito(string contacontabildebito)
        {
            ContaContabilDebito = contacontabildebito;

            return Build();
        }

        public Registro5310 ComContaContabilCredito(string contacontabilcredito)
        {
            ContaContabilCredito = contacontabilcredito;

            return Build();
        }

        public Registro5310 ComValorLancamento(decimal valorlancamento)
        {
            ValorLancamento = valorlancamento;

            return Build();
        }

        public Registro5310 ComCodigoHistoricoContabil(string codigohistoricocontabil)
        {
            CodigoHistoricoContabil = codigohistoricocontabil;

            return Build();
        }

        public Registro5310 ComDescricaoHistoricoContabil(string descricaohistoricocontabil)
        {
            DescricaoHistoricoContabil = descricaohistoricocontabil;

            return Build();
        }

        public Registro5310 ComUsuario(string usuario)
        {
            Usuario = usuario;

            return Build();
        }

        public Registro5310 ComCodigoFilial(string codigofilial)
        {
            CodigoFilial = codigofilial;

            return Build();
        }

        /// <summary>
        /// Replaces the 5320 collection wholesale; a null argument resets it to null.
        /// </summary>
        public Registro5310 ComRegistro5320(IEnumerable<Registro5320> registro5320)
        {
            Registro5320 = registro5320;

            return Build();
        }

        /// <summary>
        /// Registro5330 children are set only as a whole collection, through this method.
        /// </summary>
        public Registro5310 ComRegistro5330(IEnumerable<Registro5330> registro5330)
        {
            Registro5330 = registro5330;

            return Build();
        }

        /// <summary>
        /// Appends a single Registro5320 child. A null item returns an unchanged copy. Otherwise
        /// the current children become a list with the item added at the end, so starting empty and
        /// adding X then Y gives X, Y.
        /// </summary>
        public Registro5310 ComRegistro5320(Registro5320 registro5320)
        {
            if (HelperObject.IsNull(registro5320)) return Build();

            var listRegistro5320 = Registro5320.ToListEmptyWhenNull();
            listRegistro5320.Add(registro5320);
            Registro5320 = listRegistro5320;

            return Build();
        }

        public string ObterLinha()
        {
            // Column order is type code, DataLancamento as dd/MM/yyyy, debit account, credit
            // account, ValorLancamento with 2, history code, history text, Usuario and
            // CodigoFilial, then the delimiter.
            return Formatos.FormatarAlfanumerico(Tipo, 0) + 
            Formatos.FormatarData(DataLancamento, "dd/MM/yyyy") + 
            Formatos.FormatarAlfanumerico(ContaContabilDebito, 0) + 
            Formatos.FormatarAlfanumerico(ContaContabilCredito, 0) + 
            Formatos.FormatarNumerico(ValorLancamento, 2) + 
            Formatos.FormatarAlfanumerico(CodigoHistoricoContabil, 0) + 
            Formatos.FormatarAlfanumerico(DescricaoHistoricoContabil, 0) + 
            Formatos.FormatarAlfanumerico(Usuario, 0) + 
            Formatos.FormatarAlfanumerico(CodigoFilial, 0) + 
            Formatos.Delimitador;
        }        
    }
}
