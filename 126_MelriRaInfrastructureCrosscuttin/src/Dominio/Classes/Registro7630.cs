/*
 * Holds one record of type 7630 with the same fields as 7610: debit and credit accounts, amount,
 * history code and text, user and branch. It carries 7631 and 7632 records and is itself listed
 * under a 7620 record. Creation goes through Criar and chained Com calls; each sets a property on
 * this object and returns a new one built by Build from all current values. ObterLinha renders
 * only this record's own fields as one delimited line.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro7630 : IRegistro
    {
        /// <summary>
        /// Private constructors leave Criar and the Com chain as the only way to build a record
        /// from outside.
        /// </summary>
        private Registro7630() { }

        /// <summary>
        /// Receives every property, including the child collections, which are passed by reference
        /// and so shared between copies.
        /// </summary>
        private Registro7630(string contacontabildebitar, string contacontabilcreditar, decimal valorlancamento, string codigohistoricocontabil, string descricaohistoricocontabil, string usuario, string codigofilial,             IEnumerable<Registro7631> registro7631,
            IEnumerable<Registro7632> registro7632)
        {
            ContaContabilDebitar = contacontabildebitar;
            ContaContabilCreditar = contacontabilcreditar;
            ValorLancamento = valorlancamento;
            CodigoHistoricoContabil = codigohistoricocontabil;
            DescricaoHistoricoContabil = descricaohistoricocontabil;
            Usuario = usuario;
            CodigoFilial = codigofilial;
            Registro7631 = registro7631;
            Registro7632 = registro7632;
        }

        /// <summary>
        /// Fixed type code, written as the first field of the line.
        /// </summary>
        public string Tipo { get { return "7630"; } }

        public string ContaContabilDebitar { get; protected set; }

        public string ContaContabilCreditar { get; protected set; }

        public decimal ValorLancamento { get; protected set; }

        public string CodigoHistoricoContabil { get; protected set; }

        public string DescricaoHistoricoContabil { get; protected set; }

        public string Usuario { get; protected set; }

        public string CodigoFilial { get; protected set; }

        /// <summary>
        /// The child records are only carried here; ObterLinha does not write them.
        /// </summary>
        public IEnumerable<Registro7631> Registro7631 { get; protected set; }
        public IEnumerable<Registro7632> Registro7632 { get; protected set; }

        public static Registro7630 Criar()
        {
            return new Registro7630();
        }

        protected Registro7630 Build()
        {
            return new Registro7630(ContaContabilDebitar, ContaContabilCreditar, ValorLancamento, CodigoHistoricoContabil, DescricaoHistoricoContabil, Usuario, CodigoFilial, Registro7631, Registro7632);
        }

        public Registro7630 ComContaContabilDebitar(string contacontabildebitar)
        {
            ContaContabilDebitar = contacontabildebitar;
            return Build();
        }
        public Registro7630 ComContaContabilCreditar(string contacontabilcreditar)
        {
            ContaContabilCreditar = contacontabilcreditar;
            return Build();
        }
        public Registro7630 ComValorLancamento(decimal valorlancamento)
        {
            ValorLancamento = valorlancamento;
            return Build();
        }
        public Registro7630 ComCodigoHistoricoContabil(string codigohistoricocontabil)
        {
            CodigoHistoricoContabil = codigohistoricocontabil;
            return Build();
        }
        public Registro7630 ComDescricaoHistoricoContabil(string descricaohistoricocontabil)
        {
            DescricaoHistoricoContabil = descricaohistoricocontabil;
            return Build();
        }
        public Registro7630 ComUsuario(string usuario)
        {
            Usuario = usuario;
            return Build();
        }
        public Registro7630 ComCodigoFilial(string codigofilial)
        {
            CodigoFilial = codigofilial;
            return Build();
        }
        /// <summary>
        /// Sets the Registro7631 collection. The reference is stored as given and shared by every
        /// copy Build makes.
        /// </summary>
        public Registro7630 ComRegistro7611(IEnumerable<Registro7631> registro7631)
        {
            Registro7631 = registro7631;
            return Build();
        }
        /// <summary>
        /// Sets the Registro7632 collection, sharing the reference in the same way.
        /// </summary>
        public Registro7630 ComRegistro7612(IEnumerable<Registro7632> registro7632)
        {
            Registro7632 = registro7632;
            return Build();
        }

        /// <summary>
        /// Field order is fixed: type, debit account, credit account, amount, history code, history
        /// text, user, branch. Text goes through FormatarAlfanumerico with 0 and the amount through
        /// FormatarNumerico with 2, and Formatos.Delimitador closes the line.
        /// </summary>
        public string ObterLinha()
        {
            return Formatos.FormatarAlfanumerico(Tipo, 0) + Formatos.FormatarAlfanumerico(ContaContabilDebitar, 0) + Formatos.FormatarAlfanumerico(ContaContabilCreditar, 0) + Formatos.FormatarNumerico(ValorLancamento, 2) + Formatos.FormatarAlfanumerico(CodigoHistoricoContabil, 0) + Formatos.FormatarAlfanumerico(DescricaoHistoricoContabil, 0) + Formatos.FormatarAlfanumerico(Usuario, 0) + Formatos.FormatarAlfanumerico(CodigoFilial, 0) + Formatos.Delimitador;
        }
    }
}
