/*
 * Holds one BGC record's dates and amounts and renders them as a single text line that starts with
 * the literal type code BGC. Instances start empty from Criar and are filled by chained Com*
 * calls. Each call writes the value onto the receiver and then returns a fresh copy built from all
 * current values, so the last object in a chain carries every value set along the way. Tgc keeps a
 * collection of these records, but nothing in this class refers back to it.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisGasCanalizado
{
    public class Bgc : IRegistro
    {
        /// <summary>
        /// Reached only through Criar, so every chain starts with DataBaixa at DateTime.MinValue
        /// and all amounts at zero.
        /// </summary>
        private Bgc()
        {
            
        }

        /// <summary>
        /// Used only by Build and receives every settable value; a new property must be added both
        /// here and in Build, or it falls back to its default in the copy each Com* call returns.
        /// </summary>
        private Bgc(DateTime databaixa, decimal valorbaixa, decimal valormulta, decimal valorjuros, decimal valorcofinsretido, decimal valorpisretido, decimal valorcslretido, decimal valortotal, decimal valordesconto, decimal valorirpjretido)
        {
            DataBaixa = databaixa;
            ValorBaixa = valorbaixa;
            ValorMulta = valormulta;
            ValorJuros = valorjuros;
            ValorCofinsRetido = valorcofinsretido;
            ValorPisRetido = valorpisretido;
            ValorCslRetido = valorcslretido;
            ValorTotal = valortotal;
            ValorDesconto = valordesconto;
            ValorIrpjRetido = valorirpjretido;
        }

        /// <summary>
        /// Fixed record code written first on every line; it has no setter and Build does not copy
        /// it.
        /// </summary>
        public string Tipo
        {
            get { return "BGC"; }
        }

        public DateTime DataBaixa { get; protected set; }

        public decimal ValorBaixa { get; protected set; }

        public decimal ValorMulta { get; protected set; }

        public decimal ValorJuros { get; protected set; }

        public decimal ValorCofinsRetido { get; protected set; }

        public decimal ValorPisRetido { get; protected set; }

        public decimal ValorCslRetido { get; protected set; }

        public decimal ValorTotal { get; protected set; }

        public decimal ValorDesconto { get; protected set; }

        public decimal ValorIrpjRetido { get; protected set; }

        /// <summary>
        /// Returns an empty string, as do the five ReceitaTributavel properties below it;
        /// ObterLinha still emits all six, each through FormatarAlfanumerico with 15, so these
        /// positions stay in the line.
        /// </summary>
        public string ReceitaTributavelCs1
        {
            get
            {
                return "";
            }
        }

        public string ReceitaTributavelCs2
        {
            get
            {
                return "";
            }
        }

        public string ReceitaTributavelIrpj1
        {
            get
            {
                return "";
            }
        }

        public string ReceitaTributavelIrpj2
        {
            get
            {
                return "";
            }
        }

        public string ReceitaTributavelIrpj3
        {
            get
            {
                return "";
            }
        }

        public string ReceitaTributavelIrpj4
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// Concatenates fields in a fixed order with no separator, so only position identifies each
        /// field. The order is the type code, DataBaixa through FormatarData, the nine amounts
        /// through FormatarNumerico with 2 in constructor order, then the six ReceitaTributavel
        /// fields. Reordering or inserting a term shifts every later field.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo +
                     Formatos.FormatarData(DataBaixa) +
                     Formatos.FormatarNumerico(ValorBaixa, 2) +
                     Formatos.FormatarNumerico(ValorMulta, 2) +
                     Formatos.FormatarNumerico(ValorJuros, 2) +
                     Formatos.FormatarNumerico(ValorCofinsRetido, 2) +
                     Formatos.FormatarNumerico(ValorPisRetido, 2) +
                     Formatos.FormatarNumerico(ValorCslRetido, 2) +
                     Formatos.FormatarNumerico(ValorTotal, 2) +
                     Formatos.FormatarNumerico(ValorDesconto, 2) +
                     Formatos.FormatarNumerico(ValorIrpjRetido, 2) +
                     Formatos.FormatarAlfanumerico(ReceitaTributavelCs1, 15) +
                     Formatos.FormatarAlfanumerico(ReceitaTributavelCs2, 15) +
                     Formatos.FormatarAlfanumerico(ReceitaTributavelIrpj1, 15) +
                     Formatos.FormatarAlfanumerico(ReceitaTributavelIrpj2, 15) +
                     Formatos.FormatarAlfanumerico(ReceitaTributavelIrpj3, 15) +
                     Formatos.FormatarAlfanumerico(ReceitaTributavelIrpj4, 15);
        }

        /// <summary>
        /// Snapshots the current values into a new instance; each Com* method ends by calling it.
        /// </summary>
        protected Bgc Build()
        {
            return new Bgc(DataBaixa,
                ValorBaixa,
                ValorMulta,
                ValorJuros,
                ValorCofinsRetido,
                ValorPisRetido,
                ValorCslRetido,
                ValorTotal,
                ValorDesconto,
                ValorIrpjRetido);
        }

        /// <summary>
        /// Entry point for building a record; both constructors are private, so code outside the
        /// class gets instances only from here and from the Com* methods.
        /// </summary>
        public static Bgc Criar()
        {
            return new Bgc();
        }

        /// <summary>
        /// Like every Com* method, this also changes the instance it is called on, not only the
        /// returned copy, so the receiver holds the new value too.
        /// </summary>
        public Bgc ComDataBaixa(DateTime databaixa)
        {
            this.DataBaixa = databaixa;

            return Build();
        }

        public Bgc ComValorBaixa(decimal valorbaixa)
        {
            this.ValorBaixa = valorbaixa;

            return Build();
        }

        public Bgc ComValorMulta(decimal valormulta)
        {
            this.ValorMulta = valormulta;

            return Build();
        }

        public Bgc ComValorJuros(decimal valorjuros)
        {
            this.ValorJuros = valorjuros;

            return Build();
        }

        public Bgc ComValorCofinsRetido(decimal valorcofinsretido)
        {
            this.ValorCofinsRetido = valorcofinsretido;

            return Build();
        }

        public Bgc ComValorPisRetido(decimal valorpisretido)
        {
            this.ValorPisRetido = valorpisretido;

            return Build();
        }

        public Bgc ComValorCslRetido(decimal valorcslretido)
        {
            this.ValorCslRetido = valorcslretido;

            return Build();
        }

        public Bgc ComValorTotal(decimal valortotal)
        {
            this.ValorTotal = valortotal;

            return Build();
        }

        public Bgc ComValorDesconto(decimal valordesconto)
        {
            this.ValorDesconto = valordesconto;

            return Build();
        }

        /// <summary>
        /// The order of Com* calls does not matter, because each sets only its own property and
        /// Build copies all of them.
        /// </summary>
        public Bgc ComValorIrpjRetido(decimal valorirpjretido)
        {
            this.ValorIrpjRetido = valorirpjretido;

            return Build();
        }
    }
}
