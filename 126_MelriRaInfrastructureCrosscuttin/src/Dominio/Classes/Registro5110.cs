/*
 * Models the "5110" record of the accounting export: one posting with a date, debit and credit
 * accounts, an amount, a history code and text, a user and a branch code. It holds child
 * Registro5120 and Registro5130 records. It uses the same builder pattern as Registro5100: Criar
 * gives an empty instance, and each Com… method assigns on the current instance and returns a copy
 * from Build. ObterLinha formats only the record's own fields into one line ended by Delimitador.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    /// <summary>
    /// Instances come only from Criar and the Com… methods, because both constructors are private.
    /// </summary>
    public class Registro5110 : IRegistro
    {
        private Registro5110() { }

        /// <summary>
        /// Used only by Build. Both child sequences are passed by reference, so the new instance
        /// and its source point at the same sequence objects.
        /// </summary>
        private Registro5110(DateTime datalancamento,
                             string contacontabildebito,
                             string contacontabilcredito,
                             decimal valorlancamento,
                             string codigohistoricocontabil,
                             string descricaohistoricocontabil,
                             string usuario,
                             string codigofilial,
                             IEnumerable<Registro5120> registro5120,
                             IEnumerable<Registro5130> registro5130)
        {
            DataLancamento = datalancamento;
            ContaContabilDebito = contacontabildebito;
            ContaContabilCredito = contacontabilcredito;
            ValorLancamento = valorlancamento;
            CodigoHistoricoContabil = codigohistoricocontabil;
            DescricaoHistoricoContabil = descricaohistoricocontabil;
            Usuario = usuario;
            CodigoFilial = codigofilial;
            Registro5120 = registro5120;
            Registro5130 = registro5130;
        }

        /// <summary>
        /// Record type code, written first by ObterLinha.
        /// </summary>
        public string Tipo => "5110";
        public DateTime DataLancamento { get; protected set; }
        public string ContaContabilDebito { get; protected set; }
        public string ContaContabilCredito { get; protected set; }
        public decimal ValorLancamento { get; protected set; }
        public string CodigoHistoricoContabil { get; protected set; }
        public string DescricaoHistoricoContabil { get; protected set; }
        public string Usuario { get; protected set; }
        public string CodigoFilial { get; protected set; }
        /// <summary>
        /// Child sequences start null and are not written by ObterLinha; code that writes the file
        /// must walk them itself.
        /// </summary>
        public IEnumerable<Registro5120> Registro5120 { get; protected set; }
        public IEnumerable<Registro5130> Registro5130 { get; protected set; }

        public static Registro5110 Criar() => new Registro5110();
        /// <summary>
        /// Arguments must stay in the constructor's parameter order, because the debit and credit
        /// accounts, history code, history text, user and branch are all strings and a swap would
        /// still compile.
        /// </summary>
        protected Registro5110 Build() => new Registro5110(DataLancamento, ContaContabilDebito, ContaContabilCredito, ValorLancamento,
                                                            CodigoHistoricoContabil, DescricaoHistoricoContabil, Usuario, CodigoFilial, 
                                                            Registro5120, Registro5130);
        public Registro5110 ComDataLancamento(DateTime datalancamento)
        {
            DataLancamento = datalancamento;
            return Build();
        }
        public Registro5110 ComContaContabilDebito(string contacontabildebito)
        {
            ContaContabilDebito = contacontabildebito;
            return Build();
        }
        public Registro5110 ComContaContabilCredito(string contacontabilcredito)
        {
            ContaContabilCredito = contacontabilcredito;
            return Build();
        }
        public Registro5110 ComValorLancamento(decimal valorlancamento)
        {
            ValorLancamento = valorlancamento;
            return Build();
        }
        public Registro5110 ComCodigoHistoricoContabil(string codigohistoricocontabil)
        {
            CodigoHistoricoContabil = codigohistoricocontabil;
            return Build();
        }
        public Registro5110 ComDescricaoHistoricoContabil(string descricaohistoricocontabil)
        {
            DescricaoHistoricoContabil = descricaohistoricocontabil;
            return Build();
        }
        public Registro5110 ComUsuario(string usuario)
        {
            Usuario = usuario;
            return Build();
        }
        public Registro5110 ComCodigoFilial(string codigofilial)
        {
            CodigoFilial = codigofilial;
            return Build();
        }
        /// <summary>
        /// Replaces the 5120 children as a whole, dropping any appended earlier through the
        /// single-item overload.
        /// </summary>
        public Registro5110 ComRegistro5120(IEnumerable<Registro5120> registro5120)
        {
            Registro5120 = registro5120;
            return Build();
        }
        /// <summary>
        /// Appends one 5120 child. A null argument leaves the sequence untouched and still returns
        /// a copy. Otherwise the sequence goes through ToListEmptyWhenNull, gets the new record and
        /// is stored back before the copy is made, so children keep call order.
        /// </summary>
        public Registro5110 ComRegistro5120(Registro5120 registro5120)
        {
            if (registro5120.IsNull())
            {
                return Build();
            }

            var listregistro5120 = Registro5120.ToListEmptyWhenNull();
            listregistro5120.Add(registro5120);
            Registro5120 = listregistro5120;
            return Build();
        }
        /// <summary>
        /// This class has no single-item append for 5130 children, so they are set only as a
        /// complete sequence, replacing whatever was there.
        /// </summary>
        public Registro5110 ComRegistro5130(IEnumerable<Registro5130> registro5130)
        {
            Registro5130 = registro5130;
            return Build();
        }

        /// <summary>
        /// Field order: type, posting date as dd/MM/yyyy, debit account, credit account, amount
        /// through FormatarNumerico with 2, history code, history text, user, branch, then
        /// Delimitador. The child records are not part of this line.
        /// </summary>
        public string ObterLinha() => $"{Formatos.FormatarAlfanumerico(Tipo)}" +
                                      $"{Formatos.FormatarData(DataLancamento, "dd/MM/yyyy")}" +
                                      $"{Formatos.FormatarAlfanumerico(ContaContabilDebito)}" +
                                      $"{Formatos.FormatarAlfanumerico(ContaContabilCredito)}" +
                                      $"{Formatos.FormatarNumerico(ValorLancamento, 2)}" +
                                      $"{Formatos.FormatarAlfanumerico(CodigoHistoricoContabil)}" +
                                      $"{Formatos.FormatarAlfanumerico(DescricaoHistoricoContabil)}" +
                                      $"{Formatos.FormatarAlfanumerico(Usuario)}" +
                                      $"{Formatos.FormatarAlfanumerico(CodigoFilial)}" +
                                      $"{Formatos.Delimitador}";
    }
}
