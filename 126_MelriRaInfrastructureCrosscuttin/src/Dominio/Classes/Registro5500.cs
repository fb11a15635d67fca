/*
 * Builds a 5500 record holding a series string, a numeric document number, two dates, six decimal
 * amounts, an accumulator code and an optional sequence of nested Registro5510 entries. Instances
 * start from Criar with default values: null strings, zero numbers and DateTime.MinValue dates.
 * Each Com method assigns the receiver's property before Build copies every field into a new
 * object. Build passes the Registro5510 sequence by reference, so the copies share one sequence.
 * ObterLinha turns only the record's own fields into one delimited line and leaves out the nested
 * entries.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro5500 : IRegistro
    {
        /// <summary>
        /// Private, so callers start from Criar and reach the full constructor only through Build.
        /// </summary>
        private Registro5500() { }
        private Registro5500(
            string numeroseriesat,
            long numerocfe,
            DateTime datavencimentoparcela,
            DateTime datapagamento,
            decimal valorrecebido,
            decimal valorjuros,
            decimal valormulta,
            decimal valoroutras,
            decimal valordesconto,
            decimal valordevolucao,
            string acumuladorpagamento,
            IEnumerable<Registro5510> registro5510)
        {
            NumeroSerieSat = numeroseriesat;
            NumeroCFe = numerocfe;
            DataVencimentoParcela = datavencimentoparcela;
            DataPagamento = datapagamento;
            ValorRecebido = valorrecebido;
            ValorJuros = valorjuros;
            ValorMulta = valormulta;
            ValorOutras = valoroutras;
            ValorDesconto = valordesconto;
            ValorDevolucao = valordevolucao;
            AcumuladorPagamento = acumuladorpagamento;
            Registro5510 = registro5510;
        }

        public string Tipo => "5500";

        public string NumeroSerieSat { get; protected set; }

        public long NumeroCFe { get; protected set; }

        public DateTime DataVencimentoParcela { get; protected set; }

        public DateTime DataPagamento { get; protected set; }

        public decimal ValorRecebido { get; protected set; }

        public decimal ValorJuros { get; protected set; }

        public decimal ValorMulta { get; protected set; }

        public decimal ValorOutras { get; protected set; }

        public decimal ValorDesconto { get; protected set; }

        public decimal ValorDevolucao { get; protected set; }

        public string AcumuladorPagamento { get; protected set; }

        public IEnumerable<Registro5510> Registro5510 { get; protected set; }

        public static Registro5500 Criar() => new Registro5500();

        /// <summary>
        /// Copies every property, including the Registro5510 sequence reference, into a new
        /// instance. A property added to the class must also be added here and to the constructor,
        /// or the next Com call will drop its value.
        /// </summary>
        protected Registro5500 Build() => new Registro5500(
            NumeroSerieSat,
            NumeroCFe,
            DataVencimentoParcela,
            DataPagamento,
            ValorRecebido,
            ValorJuros,
            ValorMulta,
            ValorOutras,
            ValorDesconto,
            ValorDevolucao,
            AcumuladorPagamento,
            Registro5510);

        /// <summary>
        /// Like every Com method in this class, it sets the receiver's property and then returns a
        /// copy, so both objects carry the value.
        /// </summary>
        public Registro5500 ComNumeroSerieSat(string numeroseriesat)
        {
            NumeroSerieSat = numeroseriesat;
            return Build();
        }

        public Registro5500 ComNumeroCFe(long numerocfe)
        {
            NumeroCFe = numerocfe;
            return Build();
        }

        public Registro5500 ComDataVencimentoParcela(DateTime datavencimentoparcela)
        {
            DataVencimentoParcela = datavencimentoparcela;
            return Build();
        }

        public Registro5500 ComDataPagamento(DateTime datapagamento)
        {
            DataPagamento = datapagamento;
            return Build();
        }

        public Registro5500 ComValorRecebido(decimal valorrecebido)
        {
            ValorRecebido = valorrecebido;
            return Build();
        }

        public Registro5500 ComValorJuros(decimal valorjuros)
        {
            ValorJuros = valorjuros;
            return Build();
        }

        public Registro5500 ComValorMulta(decimal valormulta)
        {
            ValorMulta = valormulta;
            return Build();
        }

        public Registro5500 ComValorOutras(decimal valoroutras)
        {
            ValorOutras = valoroutras;
            return Build();
        }

        public Registro5500 ComValorDesconto(decimal valordesconto)
        {
            ValorDesconto = valordesconto;
            return Build();
        }

        public Registro5500 ComValorDevolucao(decimal valordevolucao)
        {
            ValorDevolucao = valordevolucao;
            return Build();
        }

        public Registro5500 ComAcumuladorPagamento(string acumuladorpagamento)
        {
            AcumuladorPagamento = acumuladorpagamento;
            return Build();
        }

        /// <summary>
        /// Appends one nested entry. When HelperObject.IsNull returns true for the argument, the
        /// sequence is left as it is and only a copy is returned. Otherwise the current sequence
        /// goes through ToListEmptyWhenNull, the entry is added and the list is stored back, so
        /// repeated calls accumulate entries in call order.
        /// </summary>
        public Registro5500 ComRegistro5510(Registro5510 registro5510)
        {
            if (HelperObject.IsNull(registro5510)) return Build();

            var registro5510List = Registro5510.ToListEmptyWhenNull();
            registro5510List.Add(registro5510);
            Registro5510 = registro5510List;

            return Build();
        }

        /// <summary>
        /// Replaces the whole sequence and discards any entries added one at a time before it, so
        /// the result of mixing the two overloads depends on call order.
        /// </summary>
        public Registro5500 ComRegistro5510(IEnumerable<Registro5510> registro5510)
        {
            Registro5510 = registro5510;
            return Build();
        }

        /// <summary>
        /// The field order here differs from the declaration order: ValorDesconto is written before
        /// ValorOutras. The money amounts use precision argument 2, NumeroCFe uses 0, and both
        /// dates use the dd/MM/yyyy pattern.
        /// </summary>
        public string ObterLinha()
        {
            return $"{Formatos.FormatarAlfanumerico(Tipo, 0)}" +
                   $"{Formatos.FormatarAlfanumerico(NumeroSerieSat, 0)}" +
                   $"{Formatos.FormatarNumerico(NumeroCFe, 0)}" +
                   $"{Formatos.FormatarData(DataVencimentoParcela, "dd/MM/yyyy")}" +
                   $"{Formatos.FormatarData(DataPagamento, "dd/MM/yyyy")}" +
                   $"{Formatos.FormatarNumerico(ValorRecebido, 2)}" +
                   $"{Formatos.FormatarNumerico(ValorJuros, 2)}" +
                   $"{Formatos.FormatarNumerico(ValorMulta, 2)}" +
                   $"{Formatos.FormatarNumerico(ValorDesconto, 2)}" +
                   $"{Formatos.FormatarNumerico(ValorOutras, 2)}" +
                   $"{Formatos.FormatarNumerico(ValorDevolucao, 2)}" +
                   $"{Formatos.FormatarAlfanumerico(AcumuladorPagamento, 0)}" +
                   $"{Formatos.Delimitador}";
        }
    }
}
