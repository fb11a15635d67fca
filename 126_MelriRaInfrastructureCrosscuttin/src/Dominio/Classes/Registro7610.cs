/*
 * Holds one record of type 7610 in the accounting file: debit and credit accounts, amount, history
 * code and text, user and branch, plus the 7611 and 7612 records that belong to it. Instances are
 * built with Criar followed by Com calls. Each call sets a property on the current object and
 * returns a new one made by Build from all current values. ObterLinha renders only this record's
 * own fields, in a fixed order, as one delimited line.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro7610 : IRegistro
    {
        /// <summary>
        /// Private constructors leave Criar and the Com chain as the only way to build a record
        /// from outside.
        /// </summary>
        private Registro7610() { }

        /// <summary>
        /// Receives every property, including the child collections, which are passed by reference
        /// and so shared between copies.
        /// </summary>
        private Registro7610(string contacontabildebitar, string contacontabilcreditar, decimal valorlancamento, string codigohistoricocontabil, string descricaohistoricocontabil, string usuario, string codigofilial,             IEnumerable<Registro7611> registro7611,
            IEnumerable<Registro7612> registro7612)
        {
            ContaContabilDebitar = contacontabildebitar;
            ContaContabilCreditar = contacontabilcreditar;
            ValorLancamento = valorlancamento;
            CodigoHistoricoContabil = codigohistoricocontabil;
            DescricaoHistoricoContabil = descricaohistoricocontabil;
            Usuario = usuario;
            CodigoFilial = codigofilial;
            Registro7611 = registro7611;
            Registro7612 = registro7612;
        }

        /// <summary>
        /// Fixed type code, written as the first field of the line.
        /// </summary>
        public string Tipo { get { return "7610"; } }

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
        public IEnumerable<Registro7611> Registro7611 { get; protected set; }
        public IEnumerable<Registro7612> Registro7612 { get; protected set; }

        public static Registro7610 Criar()
        {
            return new Registro7610();
        }

        /// <summary>
        /// A new object is returned on every call. The receiver has already been changed by the
        /// calling Com method, so both hold the same values afterwards.
        /// </summary>
        protected Registro7610 Build()
        {
            return new Registro7610(ContaContabilDebitar, ContaContabilCreditar, ValorLancamento, CodigoHistoricoContabil, DescricaoHistoricoContabil, Usuario, CodigoFilial, Registro7611, Registro7612);
        }

        public Registro7610 ComContaContabilDebitar(string contacontabildebitar)
        {
            ContaContabilDebitar = contacontabildebitar;
            return Build();
        }
        public Registro7610 ComContaContabilCreditar(string contacontabilcreditar)
        {
            ContaContabilCreditar = contacontabilcreditar;
            return Build();
        }
        public Registro7610 ComValorLancamento(decimal valorlancamento)
        {
            ValorLancamento = valorlancamento;
            return Build();
        }
        public Registro7610 ComCodigoHistoricoContabil(string codigohistoricocontabil)
        {
            CodigoHistoricoContabil = codigohistoricocontabil;
            return Build();
        }
        public Registro7610 ComDescricaoHistoricoContabil(string descricaohistoricocontabil)
        {
            DescricaoHistoricoContabil = descricaohistoricocontabil;
            return Build();
        }
        public Registro7610 ComUsuario(string usuario)
        {
            Usuario = usuario;
            return Build();
        }
        public Registro7610 ComCodigoFilial(string codigofilial)
        {
            CodigoFilial = codigofilial;
            return Build();
        }
        /// <summary>
        /// Stores the sequence reference itself. Later changes to a list passed here show up in
        /// every copy that shares it.
        /// </summary>
        public Registro7610 ComRegistro7611(IEnumerable<Registro7611> registro7611)
        {
            Registro7611 = registro7611;
            return Build();
        }
        public Registro7610 ComRegistro7612(IEnumerable<Registro7612> registro7612)
        {
            Registro7612 = registro7612;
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
