/*
 * Models a record of type 1300 with a date, debit and credit account codes, an amount, a history
 * code and text, a user and a branch code, plus a collection of Registro1310 entries. Instances
 * are built from Criar through chained Com* calls. Each call stores one value and returns a Build
 * copy carrying all nine values, including the same collection reference. ObterLinha renders only
 * the record's own fields into one delimited line; the Registro1310 collection is kept on the
 * object but is not written by it.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro1300 : IRegistro
    {
        /// <summary>
        /// The string fields and the collection start as null, the amount as zero, and the date as
        /// DateTime.MinValue until the matching Com* call sets them.
        /// </summary>
        private Registro1300()
        {
                
        }

        private Registro1300(
            DateTime datalancamento,
            string contacontabildebito,
            string contacontabilcredito,
            decimal valorlancamento,
            string codigohistoricocontabil,
            string descricaohistoricocontabil,
            string usuario,
            string codigofilial,
            IEnumerable<Registro1310> registros1310)
        {
            DataLancamento = datalancamento;
            ContaContabilDebito = contacontabildebito;
            ContaContabilCredito = contacontabilcredito;
            ValorLancamento = valorlancamento;
            CodigoHistoricoContabil = codigohistoricocontabil;
            DescricaoHistoricoContabil = descricaohistoricocontabil;
            Usuario = usuario;
            CodigoFilial = codigofilial;
            Registro1310 = registros1310;
        }

        public string Tipo => "1300";

        public DateTime DataLancamento { get; protected set; }

        public string ContaContabilDebito { get; protected set; }

        public string ContaContabilCredito { get; protected set; }

        public decimal ValorLancamento { get; protected set; }

        public string CodigoHistoricoContabil { get; protected set; }

        public string DescricaoHistoricoContabil { get; protected set; }

        public string Usuario { get; protected set; }

        public string CodigoFilial { get; protected set; }

        /// <summary>
        /// Child entries of this record. Build hands the same reference to each copy, so all
        /// instances in a chain share one collection.
        /// </summary>
        public IEnumerable<Registro1310> Registro1310 { get; protected set; }     

        public static Registro1300 Criar()
        {
            return new Registro1300();
        }

        /// <summary>
        /// Copies all nine values, passing them in the constructor's parameter order.
        /// </summary>
        protected Registro1300 Build()
        {
            return new Registro1300(DataLancamento, ContaContabilDebito, ContaContabilCredito, ValorLancamento, CodigoHistoricoContabil, DescricaoHistoricoContabil, Usuario, CodigoFilial, Registro1310);
        }
        
        public Registro1300 ComDataLancamento(DateTime datalancamento)
        {
            DataLancamento = datalancamento;

            return Build();
        }

        public Registro1300 ComContaContabilDebito(string contacontabildebito)
        {
            ContaContabilDebito = contacontabildebito;

            return Build();
        }

        public Registro1300 ComContaContabilCredito(string contacontabilcredito)
        {
            ContaContabilCredito = contacontabilcredito;

            return Build();
        }

        public Registro1300 ComValorLancamento(decimal valorlancamento)
        {
            ValorLancamento = valorlancamento;

            return Build();
        }

        public Registro1300 ComCodigoHistoricoContabil(string codigohistoricocontabil)
        {
            CodigoHistoricoContabil = codigohistoricocontabil;

            return Build();
        }

        public Registro1300 ComDescricaoHistoricoContabil(string descricaohistoricocontabil)
        {
            DescricaoHistoricoContabil = descricaohistoricocontabil;

            return Build();
        }

        public Registro1300 ComUsuario(string usuario)
        {
            Usuario = usuario;

            return Build();
        }

        public Registro1300 ComCodigoFilial(string codigofilial)
        {
            CodigoFilial = codigofilial;

            return Build();
        }

        /// <summary>
        /// Stores the reference exactly as given, with no copy taken. If the caller later changes
        /// the collection behind it, the change shows in every instance built from that reference.
        /// </summary>
        public Registro1300 ComRegistro1310(IEnumerable<Registro1310> registros1310)
        {
            Registro1310 = registros1310;

            return Build();
        }

        public string ObterLinha()
        {
            // Writes the type, the date as dd/MM/yyyy through FormatarData, and the two account
            // codes. Then come the amount with argument 2, the history code, the description, the
            // user and the branch. The Registro1310 entries are not part of this line. A string
            // field never set reaches FormatarAlfanumerico as null.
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
