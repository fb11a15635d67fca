/*
 * Builds a 5510 record holding an entry date, debit and credit account strings, a decimal amount,
 * a history code and text, a user, a branch code, and two optional nested sequences of
 * Registro5520 and Registro5530 items. Criar yields defaults. Each Com method updates the receiver
 * and returns a Build copy, and the nested sequences are shared by reference between copies.
 * ObterLinha emits only the scalar fields, and neither nested sequence appears in the line.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro5510 : IRegistro
    {
        private Registro5510() { }
        private Registro5510(DateTime datalancamento,
            string contadebito,
            string contacredito,
            decimal valorlancamento,
            string codigohistoricocontabil,
            string descricaohistoricocontabil,
            string usuario,
            string codigofilial,
            IEnumerable<Registro5520> registro5520,
            IEnumerable<Registro5530> registro5530)
        {
            DataLancamento = datalancamento;
            ContaDebito = contadebito;
            ContaCredito = contacredito;
            ValorLancamento = valorlancamento;
            CodigoHistoricoContabil = codigohistoricocontabil;
            DescricaoHistoricoContabil = descricaohistoricocontabil;
            Usuario = usuario;
            CodigoFilial = codigofilial;
            Registro5520 = registro5520;
            Registro5530 = registro5530;
        }

        /// <summary>
        /// Constant type code written first on the line. It has no setter, so every instance
        /// reports 5510.
        /// </summary>
        public string Tipo => "5510";

        public DateTime DataLancamento { get; protected set; }

        public string ContaDebito { get; protected set; }

        public string ContaCredito { get; protected set; }

        public decimal ValorLancamento { get; protected set; }

        public string CodigoHistoricoContabil { get; protected set; }

        public string DescricaoHistoricoContabil { get; protected set; }

        public string Usuario { get; protected set; }

        public string CodigoFilial { get; protected set; }

        public IEnumerable<Registro5520> Registro5520 { get; protected set; }

        public IEnumerable<Registro5530> Registro5530 { get; protected set; }

        public static Registro5510 Criar() => new Registro5510();

        /// <summary>
        /// Must list every property in constructor order, because a property left out would be
        /// reset to its default on the next Com call.
        /// </summary>
        protected Registro5510 Build() => new Registro5510(
            DataLancamento,
            ContaDebito,
            ContaCredito,
            ValorLancamento,
            CodigoHistoricoContabil,
            DescricaoHistoricoContabil,
            Usuario,
            CodigoFilial,
            Registro5520,
            Registro5530);

        /// <summary>
        /// Fields can be set in any order; only ObterLinha fixes the output order.
        /// </summary>
        public Registro5510 ComDataLancamento(DateTime datalancamento)
        {
            DataLancamento = datalancamento;
            return Build();
        }

        public Registro5510 ComContaDebito(string contadebito)
        {
            ContaDebito = contadebito;
            return Build();
        }

        public Registro5510 ComContaCredito(string contacredito)
        {
            ContaCredito = contacredito;
            return Build();
        }

        public Registro5510 ComValorLancamento(decimal valorlancamento)
        {
            ValorLancamento = valorlancamento;
            return Build();
        }

        public Registro5510 ComCodigoHistoricoContabil(string codigohistoricocontabil)
        {
            CodigoHistoricoContabil = codigohistoricocontabil;
            return Build();
        }

        public Registro5510 ComDescricaoHistoricoContabil(string descricaohistoricocontabil)
        {
            DescricaoHistoricoContabil = descricaohistoricocontabil;
            return Build();
        }

        public Registro5510 ComUsuario(string usuario)
        {
            Usuario = usuario;
            return Build();
        }

        public Registro5510 ComCodigoFilial(string codigofilial)
        {
            CodigoFilial = codigofilial;
            return Build();
        }

        /// <summary>
        /// Replaces the Registro5520 sequence outright, including any entries added through the
        /// single-item overload.
        /// </summary>
        public Registro5510 ComRegistro5520(IEnumerable<Registro5520> registro5520)
        {
            Registro5520 = registro5520;
            return Build();
        }

        /// <summary>
        /// Adds one Registro5520 entry. An argument for which HelperObject.IsNull returns true is
        /// skipped. Otherwise the existing sequence is turned into a list by ToListEmptyWhenNull,
        /// extended and stored back, so two calls with items A and then B leave the sequence ending
        /// with A, B.
        /// </summary>
        public Registro5510 ComRegistro5520(Registro5520 registro5520)
        {
            if (HelperObject.IsNull(registro5520)) return Build();

            var registro5520List = Registro5520.ToListEmptyWhenNull();
            registro5520List.Add(registro5520);
            Registro5520 = registro5520List;

            return Build();
        }

        /// <summary>
        /// Registro5530 has only this whole-sequence setter and no single-item overload, so callers
        /// pass the full collection at once.
        /// </summary>
        public Registro5510 ComRegistro5530(IEnumerable<Registro5530> registro5530)
        {
            Registro5530 = registro5530;
            return Build();
        }

        /// <summary>
        /// DataLancamento is written with the dd/MM/yyyy pattern and ValorLancamento with precision
        /// argument 2. An unset date is passed to the formatter as DateTime.MinValue.
        /// </summary>
        public string ObterLinha()
        {
            return $"{Formatos.FormatarAlfanumerico(Tipo, 0)}" +
                   $"{Formatos.FormatarData(DataLancamento, "dd/MM/yyyy")}" +
                   $"{Formatos.FormatarAlfanumerico(ContaDebito, 0)}" +
                   $"{Formatos.FormatarAlfanumerico(ContaCredito, 0)}" +
                   $"{Formatos.FormatarNumerico(ValorLancamento, 2)}" +
                   $"{Formatos.FormatarAlfanumerico(CodigoHistoricoContabil, 0)}" +
                   $"{Formatos.FormatarAlfanumerico(DescricaoHistoricoContabil, 0)}" +
                   $"{Formatos.FormatarAlfanumerico(Usuario, 0)}" +
                   $"{Formatos.FormatarAlfanumerico(CodigoFilial, 0)}" +
                   $"{Formatos.Delimitador}";
        }
    }
}
