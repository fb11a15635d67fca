/*
 * Builds one fixed-layout text line for a record typed "BTC": a payment date, fifteen money
 * amounts, and two child collections that the line itself never writes. A caller starts from
 * Criar, chains Com* calls to set values, then calls ObterLinha. Each Com* call writes its value
 * into the instance it is called on and then returns a fresh copy made by Build from all current
 * values. Values set earlier in a chain are therefore carried forward. The text layout is fixed
 * entirely by the order of the pieces joined in ObterLinha.
 */
using System;

using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.ConhecimentosTransporte
{
    /// <summary>
    /// Every value has a protected setter, so only this class or a subclass can change it; the Com*
    /// methods are the public way to set values.
    /// </summary>
    public class Btc : Interfaces.IRegistro
    {
        /// <summary>
        /// Reached only through Criar. It leaves DataBaixa at DateTime.MinValue, every amount at
        /// zero and both collections null until the matching Com* call runs.
        /// </summary>
        private Btc()
        {

        }

        /// <summary>
        /// Used only by Build. Its parameter order must match the argument order in Build exactly,
        /// because many parameters share the decimal type and a swap would still compile.
        /// </summary>
        private Btc(
            DateTime databaixa,
            decimal valorbaixa,
            decimal valormulta,
            decimal valorjuros,
            decimal valorcofinsretido,
            decimal valorpisretido,
            decimal valorcslretido,
            decimal valortotal,
            decimal valordesconto,
            decimal valorirpjretido,
            decimal receitatributavelcs1,
            decimal receitatributavelcs2,
            decimal receitatributavelirpj1,
            decimal receitatributavelirpj2,
            decimal receitatributavelirpj3,
            decimal receitatributavelirpj4,
            IEnumerable<Rtc> rtc,
            IEnumerable<Xtc> xtc
            )
        {
            this.DataBaixa = databaixa;
            this.ValorBaixa = valorbaixa;
            this.ValorMulta = valormulta;
            this.ValorJuros = valorjuros;
            this.ValorCofinsRetido = valorcofinsretido;
            this.ValorPisRetido = valorpisretido;
            this.ValorCslRetido = valorcslretido;
            this.ValorTotal = valortotal;
            this.ValorDesconto = valordesconto;
            this.ValorIrpjRetido = valorirpjretido;
            this.ReceitaTributavelCs1 = receitatributavelcs1;
            this.ReceitaTributavelCs2 = receitatributavelcs2;
            this.ReceitaTributavelIrpj1 = receitatributavelirpj1;
            this.ReceitaTributavelIrpj2 = receitatributavelirpj2;
            this.ReceitaTributavelIrpj3 = receitatributavelirpj3;
            this.ReceitaTributavelIrpj4 = receitatributavelirpj4;
            this.Rtc = rtc;
            this.Xtc = xtc;
        }

        /// <summary>
        /// Fixed prefix, so every line from ObterLinha starts with these three characters.
        /// </summary>
        public string Tipo { get { return "BTC"; } }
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
        public decimal ReceitaTributavelCs1 { get; protected set; }
        public decimal ReceitaTributavelCs2 { get; protected set; }
        public decimal ReceitaTributavelIrpj1 { get; protected set; }
        public decimal ReceitaTributavelIrpj2 { get; protected set; }
        public decimal ReceitaTributavelIrpj3 { get; protected set; }
        public decimal ReceitaTributavelIrpj4 { get; protected set; }
        /// <summary>
        /// Rtc and Xtc are carried through Build but are not part of the text from ObterLinha; any
        /// output for them has to be produced separately.
        /// </summary>
        public IEnumerable<Rtc> Rtc { get; protected set; }
        public IEnumerable<Xtc> Xtc { get; protected set; }

        /// <summary>
        /// Joins the prefix, the formatted date and fifteen amounts, each formatted with two
        /// decimal places, into one string with no separator. Field positions depend only on this
        /// order and on the widths Formatos produces.
        /// </summary>
        public string ObterLinha()
        {
            // Moving, adding or removing a term shifts every later field in the line, so the
            // sequence must keep to the layout the reader of the file expects.
            return this.Tipo +
                Formatos.FormatarData(this.DataBaixa) +
                Formatos.FormatarNumerico(this.ValorBaixa, 2) +
                Formatos.FormatarNumerico(this.ValorMulta, 2) +
                Formatos.FormatarNumerico(this.ValorJuros, 2) +
                Formatos.FormatarNumerico(this.ValorCofinsRetido, 2) +
                Formatos.FormatarNumerico(this.ValorPisRetido, 2) +
                Formatos.FormatarNumerico(this.ValorCslRetido, 2) +
                Formatos.FormatarNumerico(this.ValorTotal, 2) +
                Formatos.FormatarNumerico(this.ValorDesconto, 2) +
                Formatos.FormatarNumerico(this.ValorIrpjRetido, 2) +
                Formatos.FormatarNumerico(this.ReceitaTributavelCs1, 2) +
                Formatos.FormatarNumerico(this.ReceitaTributavelCs2, 2) +
                Formatos.FormatarNumerico(this.ReceitaTributavelIrpj1, 2) +
                Formatos.FormatarNumerico(this.ReceitaTributavelIrpj2, 2) +
                Formatos.FormatarNumerico(this.ReceitaTributavelIrpj3, 2) +
                Formatos.FormatarNumerico(this.ReceitaTributavelIrpj4, 2);
        }

        /// <summary>
        /// Copies every current value into a new instance. Rtc and Xtc are reference assignments,
        /// so the copy points to the same sequences, not to new collections.
        /// </summary>
        protected Btc Build()
        {
            return new Btc(
                this.DataBaixa,
                this.ValorBaixa,
                this.ValorMulta,
                this.ValorJuros,
                this.ValorCofinsRetido,
                this.ValorPisRetido,
                this.ValorCslRetido,
                this.ValorTotal,
                this.ValorDesconto,
                this.ValorIrpjRetido,
                this.ReceitaTributavelCs1,
                this.ReceitaTributavelCs2,
                this.ReceitaTributavelIrpj1,
                this.ReceitaTributavelIrpj2,
                this.ReceitaTributavelIrpj3,
                this.ReceitaTributavelIrpj4,
                this.Rtc,
                this.Xtc
                );
        }

        /// <summary>
        /// Entry point for building a record; follow it with Com* calls before calling ObterLinha.
        /// </summary>
        public static Btc Criar()
        {
            return new Btc();
        }

        /// <summary>
        /// Each Com* method follows the same two steps: it sets the property on this instance, then
        /// returns a new copy from Build. For example, Criar().ComValorBaixa(10).ComValorMulta(2)
        /// yields a copy with ValorBaixa 10 and ValorMulta 2, because the second call runs on the
        /// copy made by the first.
        /// </summary>
        public Btc ComDataBaixa(DateTime databaixa)
        {
            this.DataBaixa = databaixa;
            return this.Build();
        }
        public Btc ComValorBaixa(decimal valorbaixa)
        {
            this.ValorBaixa = valorbaixa;
            return this.Build();
        }
        public Btc ComValorMulta(decimal valormulta)
        {
            this.ValorMulta = valormulta;
            return this.Build();
        }
        public Btc ComValorJuros(decimal valorjuros)
        {
            this.ValorJuros = valorjuros;
            return this.Build();
        }
        public Btc ComValorCofinsRetido(decimal valorcofinsretido)
        {
            this.ValorCofinsRetido = valorcofinsretido;
            return this.Build();
        }
        public Btc ComValorPisRetido(decimal valorpisretido)
        {
            this.ValorPisRetido = valorpisretido;
            return this.Build();
        }
        public Btc ComValorCslRetido(decimal valorcslretido)
        {
            this.ValorCslRetido = valorcslretido;
            return this.Build();
        }
        public Btc ComValorTotal(decimal valortotal)
        {
            this.ValorTotal = valortotal;
            return this.Build();
        }
        public Btc ComValorDesconto(decimal valordesconto)
        {
            this.ValorDesconto = valordesconto;
            return this.Build();
        }
        public Btc ComValorIrpjRetido(decimal valorirpjretido)
        {
            this.ValorIrpjRetido = valorirpjretido;
            return this.Build();
        }
        public Btc ComReceitaTributavelCs1(decimal receitatributavelcs1)
        {
            this.ReceitaTributavelCs1 = receitatributavelcs1;
            return this.Build();
        }
        public Btc ComReceitaTributavelCs2(decimal receitatributavelcs2)
        {
            this.ReceitaTributavelCs2 = receitatributavelcs2;
            return this.Build();
        }
        public Btc ComReceitaTributavelIrpj1(decimal receitatributavelirpj1)
        {
            this.ReceitaTributavelIrpj1 = receitatributavelirpj1;
            return this.Build();
        }
        public Btc ComReceitaTributavelIrpj2(decimal receitatributavelirpj2)
        {
            this.ReceitaTributavelIrpj2 = receitatributavelirpj2;
            return this.Build();
        }
        public Btc ComReceitaTributavelIrpj3(decimal receitatributavelirpj3)
        {
            this.ReceitaTributavelIrpj3 = receitatributavelirpj3;
            return this.Build();
        }
        public Btc ComReceitaTributavelIrpj4(decimal receitatributavelirpj4)
        {
            this.ReceitaTributavelIrpj4 = receitatributavelirpj4;
            return this.Build();
        }
        /// <summary>
        /// Stores the given sequence reference as is; null is accepted, and the sequence is not
        /// enumerated here.
        /// </summary>
        public Btc ComRtc(IEnumerable<Rtc> rtc)
        {
            this.Rtc = rtc;
            return this.Build();
        }
        /// <summary>
        /// Same pattern as ComRtc, for the Xtc collection.
        /// </summary>
        public Btc ComXtc(IEnumerable<Xtc> xtc)
        {
            this.Xtc = xtc;
            return this.Build();
        }
    }
}
