/*
 * Builds one BDC line of the accounting export from a payment write-off: a fixed type code, then a
 * date and fifteen decimal amounts, each passed through Formatos. Instances start empty from Criar
 * and are filled through chained Com* calls. Each call writes its value onto the current object,
 * and then Build copies every property into a fresh Bdc, which is returned. The Rdc and Xdc
 * sequences travel through every copy but are not part of ObterLinha's output. Values never set
 * keep their type defaults: DateTime.MinValue for the date, 0 for the amounts and null for the
 * sequences.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisServicoComunicacao
{
    // BDC – DADOS BAIXA PAGTO
    public class Bdc : IRegistro
    {
        /// <summary>
        /// Reached only through Criar, so callers cannot pass values to a constructor directly;
        /// every property starts at its type default.
        /// </summary>
        private Bdc()
        {
        }

        /// <summary>
        /// Used only by Build to produce the copy that each Com* call returns. The parameter order
        /// must match the argument order in Build exactly: many neighbouring parameters share the
        /// decimal type, so a swap would compile without error and put values in the wrong fields.
        /// </summary>
        private Bdc(DateTime databaixa,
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
                    IEnumerable<Rdc> rdc,
                    IEnumerable<Xdc> xdc)
        {
            // Plain assignments with no checks, so zero or negative amounts pass straight through
            // to the line.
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
            // The sequence reference is stored as given, so the copy and its source share the same
            // Rdc and Xdc objects rather than holding separate lists.
            this.Rdc = rdc;
            this.Xdc = xdc;
        }

        // BDC – DADOS BAIXA PAGTO

        public string Tipo 
        { 
            // Constant type code that opens the line; it is the same for every instance.
            get { return "BDC"; }
        }

        /// <summary>
        /// Setters are protected, so values change only through the Com* methods. A new field must
        /// be added to the constructor, Build, ObterLinha and a Com* method, or Build will drop it
        /// on the next chained call.
        /// </summary>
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
        /// Child records held with the write-off. ObterLinha does not write them, so anything that
        /// emits them has to read this property itself.
        /// </summary>
        public IEnumerable<Rdc> Rdc { get; protected set; }

        public IEnumerable<Xdc> Xdc { get; protected set; }

        /// <summary>
        /// Concatenates the fields in a fixed order with no separator, so each field's position in
        /// the output depends on this order and moving one term shifts every later field. The date
        /// goes through FormatarData and all fifteen amounts go through FormatarNumerico. This
        /// method adds no sizes of its own; each value's layout is whatever those helpers return.
        /// </summary>
        public string ObterLinha()
        {
            return this.Tipo + 
                   Formatos.FormatarData(this.DataBaixa) + 
                   Formatos.FormatarNumerico(this.ValorBaixa) + 
                   Formatos.FormatarNumerico(this.ValorMulta) + 
                   Formatos.FormatarNumerico(this.ValorJuros) + 
                   Formatos.FormatarNumerico(this.ValorCofinsRetido) + 
                   Formatos.FormatarNumerico(this.ValorPisRetido) + 
                   Formatos.FormatarNumerico(this.ValorCslRetido) + 
                   Formatos.FormatarNumerico(this.ValorTotal) + 
                   Formatos.FormatarNumerico(this.ValorDesconto) + 
                   Formatos.FormatarNumerico(this.ValorIrpjRetido) + 
                   Formatos.FormatarNumerico(this.ReceitaTributavelCs1) + 
                   Formatos.FormatarNumerico(this.ReceitaTributavelCs2) + 
                   Formatos.FormatarNumerico(this.ReceitaTributavelIrpj1) + 
                   Formatos.FormatarNumerico(this.ReceitaTributavelIrpj2) + 
                   Formatos.FormatarNumerico(this.ReceitaTributavelIrpj3) + 
                   Formatos.FormatarNumerico(this.ReceitaTributavelIrpj4);
        }

        /// <summary>
        /// Copies all eighteen stored values into a new Bdc, and every Com* method returns this
        /// copy. A chain such as Criar().ComDataBaixa(d).ComValorBaixa(10m) therefore creates three
        /// objects, and only the last one is sure to carry both values.
        /// </summary>
        protected Bdc Build()
        {
            return new Bdc(this.DataBaixa, 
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
                           this.Rdc,
                           this.Xdc);
        }

        /// <summary>
        /// Entry point for a chain; returns an instance holding only default values.
        /// </summary>
        public static Bdc Criar()
        {
            return new Bdc();
        }

        /// <summary>
        /// Each Com* method changes the object it is called on before copying it. A Bdc kept from
        /// earlier in a chain therefore also takes on any value later set through it, so use only
        /// the returned copy from then on.
        /// </summary>
        public Bdc ComDataBaixa(DateTime databaixa)
        {
            this.DataBaixa = databaixa;

            return this.Build();
        }

        public Bdc ComValorBaixa(decimal valorbaixa)
        {
            this.ValorBaixa = valorbaixa;

            return this.Build();
        }

        public Bdc ComValorMulta(decimal valormulta)
        {
            this.ValorMulta = valormulta;

            return this.Build();
        }

        public Bdc ComValorJuros(decimal valorjuros)
        {
            this.ValorJuros = valorjuros;

            return this.Build();
        }

        public Bdc ComValorCofinsRetido(decimal valorcofinsretido)
        {
            this.ValorCofinsRetido = valorcofinsretido;

            return this.Build();
        }

        public Bdc ComValorPisRetido(decimal valorpisretido)
        {
            this.ValorPisRetido = valorpisretido;

            return this.Build();
        }

        public Bdc ComValorCslRetido(decimal valorcslretido)
        {
            this.ValorCslRetido = valorcslretido;

            return this.Build();
        }

        public Bdc ComValorTotal(decimal valortotal)
        {
            this.ValorTotal = valortotal;

            return this.Build();
        }

        public Bdc ComValorDesconto(decimal valordesconto)
        {
            this.ValorDesconto = valordesconto;

            return this.Build();
        }

        public Bdc ComValorIrpjRetido(decimal valorirpjretido)
        {
            this.ValorIrpjRetido = valorirpjretido;

            return this.Build();
        }

        public Bdc ComReceitaTributavelCs1(decimal receitatributavelcs1)
        {
            this.ReceitaTributavelCs1 = receitatributavelcs1;

            return this.Build();
        }

        public Bdc ComReceitaTributavelCs2(decimal receitatributavelcs2)
        {
            this.ReceitaTributavelCs2 = receitatributavelcs2;

            return this.Build();
        }

        public Bdc ComReceitaTributavelIrpj1(decimal receitatributavelirpj1)
        {
            this.ReceitaTributavelIrpj1 = receitatributavelirpj1;

            return this.Build();
        }

        public Bdc ComReceitaTributavelIrpj2(decimal receitatributavelirpj2)
        {
            this.ReceitaTributavelIrpj2 = receitatributavelirpj2;

            return this.Build();
        }

        public Bdc ComReceitaTributavelIrpj3(decimal receitatributavelirpj3)
        {
            this.ReceitaTributavelIrpj3 = receitatributavelirpj3;

            return this.Build();
        }

        public Bdc ComReceitaTributavelIrpj4(decimal receitatributavelirpj4)
        {
            this.ReceitaTributavelIrpj4 = receitatributavelirpj4;

            return this.Build();
        }

        /// <summary>
        /// Sets the Rdc sequence even though the method's name reads Rcp; null is accepted and
        /// stored as it is.
        /// </summary>
        public Bdc ComRcp(IEnumerable<Rdc> rdc)
        {
            this.Rdc = rdc;

            return this.Build();
        }

        /// <summary>
        /// Sets the Xdc sequence; like ComRcp, it accepts null and stores the reference unchanged.
        /// </summary>
        public Bdc ComXcp(IEnumerable<Xdc> xdc)
        {
            this.Xdc = xdc;

            return this.Build();
        }
    }
}
