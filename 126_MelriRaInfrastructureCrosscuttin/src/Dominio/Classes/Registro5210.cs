/*
 * Models the "5210" record, a posting with a date, debit and credit accounts, an amount, a history
 * code and text, a user and a branch code. It is held as a child by Registro5200 and holds
 * Registro5220 and Registro5230 children. It mirrors Registro5110: Criar gives an empty instance,
 * and each Com… method assigns on the current instance and returns a copy from Build. ObterLinha
 * formats only the record's own fields into one line ended by Delimitador.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    /// <summary>
    /// Both constructors are private, so instances come only from Criar and the Com… methods.
    /// </summary>
    public class Registro5210 : IRegistro
    {
        private Registro5210() { }

        /// <summary>
        /// Used only by Build. Both child sequences are passed by reference, so the copy and its
        /// source share the same sequence objects.
        /// </summary>
        private Registro5210(DateTime datalancamento, 
                             string contacontabildebito, 
                             string contacontabilcredito, 
                             decimal valorlancamento, 
                             string codigohistoricocontabil,
                             string descricaohistoricocontabil, 
                             string usuario, 
                             string codigofilial,
                             IEnumerable<Registro5220> registro5220,
                             IEnumerable<Registro5230> registro5230)
        {
            DataLancamento = datalancamento;
            ContaContabilDebito = contacontabildebito;
            ContaContabilCredito = contacontabilcredito;
            ValorLancamento = valorlancamento;
            CodigoHistoricoContabil = codigohistoricocontabil;
            DescricaoHistoricoContabil = descricaohistoricocontabil;
            Usuario = usuario;
            CodigoFilial = codigofilial;
            Registro5220 = registro5220;
            Registro5230 = registro5230;
        }

        /// <summary>
        /// Record type code, emitted first by ObterLinha.
        /// </summary>
        public string Tipo => "5210";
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
        /// must walk them.
        /// </summary>
        public IEnumerable<Registro5220> Registro5220 { get; protected set; }
        public IEnumerable<Registro5230> Registro5230 { get; protected set; }

        public static Registro5210 Criar() => new Registro5210();
        /// <summary>
        /// Arguments must keep the constructor's parameter order, because six of them are strings
        /// and a swap would compile and move values between fields.
        /// </summary>
        protected Registro5210 Build() => new Registro5210(DataLancamento, ContaContabilDebito, ContaContabilCredito, ValorLancamento,
                                                            CodigoHistoricoContabil, DescricaoHistoricoContabil, Usuario, CodigoFilial, 
                                                            Registro5220, Registro5230);
        public Registro5210 ComDataLancamento(DateTime datalancamento)
        {
            DataLancamento = datalancamento;
            return Build();
        }
        public Registro5210 ComContaContabilDebito(string contacontabildebito)
        {
            ContaContabilDebito = contacontabildebito;
            return Build();
        }
        public Registro5210 ComContaContabilCredito(string contacontabilcredito)
        {
            ContaContabilCredito = contacontabilcredito;
            return Build();
        }
        public Registro5210 ComValorLancamento(decimal valorlancamento)
        {
            ValorLancamento = valorlancamento;
            return Build();
        }
        public Registro5210 ComCodigoHistoricoContabil(string codigohistoricocontabil)
        {
            CodigoHistoricoContabil = codigohistoricocontabil;
            return Build();
        }
        public Registro5210 ComDescricaoHistoricoContabil(string descricaohistoricocontabil)
        {
            DescricaoHistoricoContabil = descricaohistoricocontabil;
            return Build();
        }
        public Registro5210 ComUsuario(string usuario)
        {
            Usuario = usuario;
            return Build();
        }
        public Registro5210 ComCodigoFilial(string codigofilial)
        {
            CodigoFilial = codigofilial;
            return Build();
        }
        /// <summary>
        /// Replaces the 5220 children as a whole, discarding any appended earlier through the
        /// single-item overload.
        /// </summary>
        public Registro5210 ComRegistro5220(IEnumerable<Registro5220> registro5220)
        {
            Registro5220 = registro5220;
            return Build();
        }
        /// <summary>
        /// This class has no single-item append for 5230 children, so they are set only as a
        /// complete sequence.
        /// </summary>
        public Registro5210 ComRegistro5230(IEnumerable<Registro5230> registro5230)
        {
            Registro5230 = registro5230;
            return Build();
        }
        /// <summary>
        /// Appends one 5220 child. A null argument leaves the sequence unchanged and still returns
        /// a copy. Otherwise the sequence goes through ToListEmptyWhenNull, gets the record and is
        /// stored back before Build, so children keep call order.
        /// </summary>
        public Registro5210 ComRegistro5220(Registro5220 registro5220)
        {
            if (registro5220.IsNull())
            {
                return Build();
            }

            var listregistro5220 = Registro5220.ToListEmptyWhenNull();
            listregistro5220.Add(registro5220);
            Registro5220 = listregistro5220;
            return Build();
        }

        /// <summary>
        /// Field order: type, posting date as dd/MM/yyyy, debit account, credit account, amount
        /// through FormatarNumerico with 2, history code, history text, user, branch, then
        /// Delimitador. The child records are not included.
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
