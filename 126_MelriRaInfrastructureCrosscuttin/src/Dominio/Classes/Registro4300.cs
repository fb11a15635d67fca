/*
 * Builds record "4300": an entry with a date, debit and credit account codes, an amount, a history
 * code, a user, a branch code and an optional collection of Registro4310 objects. Criar gives a
 * blank instance, and each Com method changes the receiver and returns a copy made by Build.
 * ObterLinha emits only this record's own fields. The Registro4310 collection is held on the
 * object but is not written into that line.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes {
    public class Registro4300 : IRegistro {
        private Registro4300() { }

        /// <summary>
        /// Stores the collection by reference, so every copy made by Build shares the same
        /// collection instance that the caller passed in.
        /// </summary>
        private Registro4300(DateTime datalancamento, string contacontabildebito, string contacontabilcredito, decimal valorlancamento, string codigohistoricocontabil, string usuario, string codigofilial, IEnumerable<Registro4310> registro4310) {
            DataLancamento = datalancamento;
            ContaContabilDebito = contacontabildebito;
            ContaContabilCredito = contacontabilcredito;
            ValorLancamento = valorlancamento;
            CodigoHistoricoContabil = codigohistoricocontabil;
            Usuario = usuario;
            CodigoFilial = codigofilial;
            Registro4310 = registro4310;
        }

        public string Tipo { get { return "4300"; } }

        /// <summary>
        /// If ComDataLancamento is never called, this stays DateTime.MinValue, and ObterLinha
        /// formats that value.
        /// </summary>
        public DateTime DataLancamento { get; protected set; }
        public string ContaContabilDebito { get; protected set; }
        public string ContaContabilCredito { get; protected set; }
        public decimal ValorLancamento { get; protected set; }
        public string CodigoHistoricoContabil { get; protected set; }
        public string Usuario { get; protected set; }
        public string CodigoFilial { get; protected set; }
        public IEnumerable<Registro4310> Registro4310 { get; protected set; }

        public static Registro4300 Criar() {
            return new Registro4300();
        }

        /// <summary>
        /// Passes every field, including the child collection reference, so no value is lost
        /// between links of a chain.
        /// </summary>
        protected Registro4300 Build() {
            return new Registro4300(DataLancamento, ContaContabilDebito, ContaContabilCredito, ValorLancamento, CodigoHistoricoContabil, Usuario, CodigoFilial, Registro4310);
        }

        public Registro4300 ComDataLancamento(DateTime datalancamento) {
            DataLancamento = datalancamento;
            return Build();
        }

        public Registro4300 ComContaContabilDebito(string contacontabildebito) {
            ContaContabilDebito = contacontabildebito;
            return Build();
        }

        public Registro4300 ComContaContabilCredito(string contacontabilcredito) {
            ContaContabilCredito = contacontabilcredito;
            return Build();
        }

        public Registro4300 ComValorLancamento(decimal valorlancamento) {
            ValorLancamento = valorlancamento;
            return Build();
        }

        public Registro4300 ComCodigoHistoricoContabil(string codigohistoricocontabil) {
            CodigoHistoricoContabil = codigohistoricocontabil;
            return Build();
        }

        public Registro4300 ComUsuario(string usuario) {
            Usuario = usuario;
            return Build();
        }

        public Registro4300 ComCodigoFilial(string codigofilial) {
            CodigoFilial = codigofilial;
            return Build();
        }

        /// <summary>
        /// Keeps only the reference and does not enumerate it here. A lazy sequence is evaluated
        /// only when something later reads it.
        /// </summary>
        public Registro4300 ComRegistro4310(IEnumerable<Registro4310> registro4310) {
            Registro4310 = registro4310;
            return Build();
        }

        /// <summary>
        /// The order is type, the date with pattern dd/MM/yyyy, debit account, credit account, the
        /// amount with 2, history code, user, branch code, then the delimiter. Both account codes
        /// are adjacent strings, so swapping them would not be caught at compile time.
        /// </summary>
        public string ObterLinha() {
            return Formatos.FormatarAlfanumerico(Tipo, 0) + Formatos.FormatarData(DataLancamento, "dd/MM/yyyy") +
                Formatos.FormatarAlfanumerico(ContaContabilDebito, 0) + Formatos.FormatarAlfanumerico(ContaContabilCredito, 0) +
                Formatos.FormatarNumerico(ValorLancamento, 2) + Formatos.FormatarAlfanumerico(CodigoHistoricoContabil, 0) +
                Formatos.FormatarAlfanumerico(Usuario, 0) + Formatos.FormatarAlfanumerico(CodigoFilial, 0) + Formatos.Delimitador;
        }
    }
}
