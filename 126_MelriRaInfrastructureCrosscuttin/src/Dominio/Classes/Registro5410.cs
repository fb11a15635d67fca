/*
 * Models a "5410" record with DataLancamento, debit and credit accounts, ValorLancamento, a
 * history code and text, Usuario and CodigoFilial, plus child collections of Registro5420 and
 * Registro5430. Registro5400 holds these records in its Registro5410 collection. Values are set by
 * chaining Com methods from Criar, each changing the receiver and returning a copy from Build.
 * ObterLinha renders only the record's own fields as one delimited line.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro5410 : Dominio.Interfaces.IRegistro
    {
        /// <summary>
        /// Used by Criar. Unset fields keep null, 0m or DateTime.MinValue and are formatted that
        /// way.
        /// </summary>
        private Registro5410() { }

        /// <summary>
        /// Only Build calls this. The collections are kept as the same references, not copied.
        /// </summary>
        private Registro5410(DateTime datalancamento, string contacontabildebito, string contacontabilcredito, decimal valorlancamento, string codigohistoricocontabil, string descricaohistoricocontabil, string usuario, string codigofilial, IEnumerable<Registro5420> registro5420, IEnumerable<Registro5430> registro5430)
        {
            DataLancamento = datalancamento;
			ContaContabilDebito = contacontabildebito;
			ContaContabilCredito = contacontabilcredito;
			ValorLancamento = valorlancamento;
			CodigoHistoricoContabil = codigohistoricocontabil;
			DescricaoHistoricoContabil = descricaohistoricocontabil;
			Usuario = usuario;
			CodigoFilial = codigofilial;
			Registro5420 = registro5420;
			Registro5430 = registro5430;
        }

        public string Tipo
        {
            get { return "5410"; }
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
        /// Both child collections start as null and are never read by ObterLinha.
        /// </summary>
        public IEnumerable<Registro5420> Registro5420
        {
            get;
            protected set;
        }

        public IEnumerable<Registro5430> Registro5430
        {
            get;
            protected set;
        }

        public static Registro5410 Criar()
        {
            return new Registro5410();
        }

        /// <summary>
        /// Builds a new instance from the ten current values, sharing both collection references
        /// with the receiver.
        /// </summary>
        protected Registro5410 Build()
        {
            return new Registro5410(DataLancamento, ContaContabilDebito, ContaContabilCredito, ValorLancamento, CodigoHistoricoContabil, DescricaoHistoricoContabil, Usuario, CodigoFilial, Registro5420, Registro5430);
        }

        /// <summary>
        /// Assigns on this instance, then returns Build's copy. Keep the returned object when
        /// chaining; it and the receiver both carry the new value.
        /// </summary>
        public Registro5410 ComDataLancamento(DateTime datalancamento)
        {
            DataLancamento = datalancamento;

            return Build();
        }

        public Registro5410 ComContaContabilDebito(string contacontabildebito)
        {
            ContaContabilDebito = contacontabildebito;

            return Build();
        }

        public Registro5410 ComContaContabilCredito(string contacontabilcredito)
        {
            ContaContabilCredito = contacontabilcredito;

            return Build();
        }

        public Registro5410 ComValorLancamento(decimal valorlancamento)
        {
            ValorLancamento = valorlancamento;

            return Build();
        }

        public Registro5410 ComCodigoHistoricoContabil(string codigohistoricocontabil)
        {
            CodigoHistoricoContabil = codigohistoricocontabil;

            return Build();
        }

        public Registro5410 ComDescricaoHistoricoContabil(string descricaohistoricocontabil)
        {
            DescricaoHistoricoContabil = descricaohistoricocontabil;

            return Build();
        }

        public Registro5410 ComUsuario(string usuario)
        {
            Usuario = usuario;

            return Build();
        }

        public Registro5410 ComCodigoFilial(string codigofilial)
        {
            CodigoFilial = codigofilial;

            return Build();
        }

        /// <summary>
        /// Swaps in the given 5420 collection by reference; null clears it.
        /// </summary>
        public Registro5410 ComRegistro5420(IEnumerable<Registro5420> registro5420)
        {
            Registro5420 = registro5420;

            return Build();
        }

        /// <summary>
        /// Appends a single Registro5420. A null item returns an unchanged copy. Otherwise the
        /// current children are turned into a list by ToListEmptyWhenNull, the item goes on the end
        /// and the list is stored, so adding M then N gives M, N.
        /// </summary>
        public Registro5410 ComRegistro5420(Registro5420 registro5420)
        {
            if (HelperObject.IsNull(registro5420)) return Build();

            var listRegistro5420 = Registro5420.ToListEmptyWhenNull();
            listRegistro5420.Add(registro5420);
            Registro5420 = listRegistro5420;

            return Build();
        }

        /// <summary>
        /// Registro5430 children can be set only as a whole collection, through this method.
        /// </summary>
        public Registro5410 ComRegistro5430(IEnumerable<Registro5430> registro5430)
        {
            Registro5430 = registro5430;

            return Build();
        }

        public string ObterLinha()
        {
            // Same column layout as the line of Registro5310 apart from the type code: date as
            // dd/MM/yyyy, debit and credit accounts, ValorLancamento with 2, history code and
            // text, Usuario, CodigoFilial, then the delimiter.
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
