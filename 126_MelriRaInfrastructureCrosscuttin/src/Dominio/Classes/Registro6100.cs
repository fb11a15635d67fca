/*
 * Models a 6100 record holding a date, debit and credit account strings, a decimal amount, a
 * history code and description, a user, an integer branch code and a decimal SCP amount.
 * Registro6000 carries one of these in its Registro6100 property. A record can be made with the
 * public full constructor, or with Criar followed by Com calls. Each Com method assigns the
 * receiver's property and returns a new object from Build. ObterLinha writes the nine fields after
 * the type code in declaration order and ends with the delimiter.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro6100 : IRegistro
    {
        private Registro6100() { }

        /// <summary>
        /// Public, so a fully populated record can be created in one call without the Com chain.
        /// The argument order must match the parameter list.
        /// </summary>
        public Registro6100(
            DateTime dataLancamento,
            string contaContabilDebito,
            string contaContabilCredito,
            decimal valorDoLancamento,
            string codigoHistoricoContabil,
            string descricaoHistoricoContabil,
            string usuario,
            int codigoFilial,
            decimal lancamentosScp
        )
        {
            DataLancamento = dataLancamento;
            ContaContabilDebito = contaContabilDebito;
            ContaContabilCredito = contaContabilCredito;
            ValorDoLancamento = valorDoLancamento;
            CodigoHistoricoContabil = codigoHistoricoContabil;
            DescricaoHistoricoContabil = descricaoHistoricoContabil;
            Usuario = usuario;
            CodigoFilial = codigoFilial;
            LancamentosScp = lancamentosScp;
        }

        public string Tipo => "6100";

        public DateTime DataLancamento { get; protected set; }

        public string ContaContabilDebito { get; protected set; }

        public string ContaContabilCredito { get; protected set; }

        public decimal ValorDoLancamento { get; protected set; }

        public string CodigoHistoricoContabil { get; protected set; }

        public string DescricaoHistoricoContabil { get; protected set; }

        public string Usuario { get; protected set; }

        public int CodigoFilial { get; protected set; }

        public decimal LancamentosScp { get; protected set; }

        /// <summary>
        /// Factory that returns an all-default instance whose strings stay null until they are set.
        /// </summary>
        public static Registro6100 Criar() => new Registro6100();

        /// <summary>
        /// Copies all nine fields. Keep it aligned with the constructor when fields change, or the
        /// next Com call will lose a value.
        /// </summary>
        protected Registro6100 Build()
        {
            return new Registro6100(
                DataLancamento,
                ContaContabilDebito,
                ContaContabilCredito,
                ValorDoLancamento,
                CodigoHistoricoContabil,
                DescricaoHistoricoContabil,
                Usuario,
                CodigoFilial,
                LancamentosScp);
        }

        public Registro6100 ComDataLancamento(DateTime dataLancamento)
        {
            DataLancamento = dataLancamento;
            return Build();
        }

        public Registro6100 ComContaContabilDebito(string contaContabilDebito)
        {
            ContaContabilDebito = contaContabilDebito;
            return Build();
        }

        public Registro6100 ComContaContabilCredito(string contaContabilCredito)
        {
            ContaContabilCredito = contaContabilCredito;
            return Build();
        }

        public Registro6100 ComValorDoLancamento(decimal valorDoLancamento)
        {
            ValorDoLancamento = valorDoLancamento;
            return Build();
        }

        public Registro6100 ComCodigoHistoricoContabil(string codigoHistoricoContabil)
        {
            CodigoHistoricoContabil = codigoHistoricoContabil;
            return Build();
        }

        public Registro6100 ComDescricaoHistoricoContabil(string descricaoHistoricoContabil)
        {
            DescricaoHistoricoContabil = descricaoHistoricoContabil;
            return Build();
        }

        public Registro6100 ComUsuario(string usuario)
        {
            Usuario = usuario;
            return Build();
        }

        /// <summary>
        /// Takes an int, unlike the string branch code in Registro5510, and ObterLinha writes it
        /// through the integer formatter rather than FormatarAlfanumerico.
        /// </summary>
        public Registro6100 ComCodigoFilial(int codigoFilial)
        {
            CodigoFilial = codigoFilial;
            return Build();
        }

        /// <summary>
        /// LancamentosScp is the last field written before the delimiter.
        /// </summary>
        public Registro6100 ComLancamentosScp(decimal lancamentosScp)
        {
            LancamentosScp = lancamentosScp;
            return Build();
        }

        /// <summary>
        /// Dates use the dd/MM/yyyy pattern, ValorDoLancamento and LancamentosScp use precision
        /// argument 2, and CodigoFilial uses the separate integer formatter. For example, with
        /// nothing set, the date passed is DateTime.MinValue and both amounts and the branch are
        /// zero.
        /// </summary>
        public string ObterLinha()
        {
            return $"{Formatos.FormatarAlfanumerico(Tipo, 0)}" +
                   $"{Formatos.FormatarData(DataLancamento, "dd/MM/yyyy")}" +
                   $"{Formatos.FormatarAlfanumerico(ContaContabilDebito, 0)}" +
                   $"{Formatos.FormatarAlfanumerico(ContaContabilCredito, 0)}" +
                   $"{Formatos.FormatarNumerico(ValorDoLancamento, 2)}" +
                   $"{Formatos.FormatarAlfanumerico(CodigoHistoricoContabil, 0)}" +
                   $"{Formatos.FormatarAlfanumerico(DescricaoHistoricoContabil, 0)}" +
                   $"{Formatos.FormatarAlfanumerico(Usuario, 0)}" +
                   $"{FortesFiscal.Formatos.FormatarInteiro(CodigoFilial)}" +
                   $"{Formatos.FormatarNumerico(LancamentosScp, 2)}" +
                   $"{Formatos.Delimitador}";
        }
    }
}
