/*
 * Builds a BCP record and renders it as one line. The record holds a date, fifteen decimal amounts
 * and two child collections, Rcp and Xcp, which are carried along but not written by ObterLinha.
 * Criar returns a default instance. Each Com* method sets one property on it and returns a copy
 * produced by Build, so calls chain. No value is derived from another: totals and taxable revenues
 * are stored exactly as passed in.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscaisEletronicos
{
    public class Bcp : IRegistro
    {
        private Bcp()
        {

        }

        /// <summary>
        /// Called only by Build. Fifteen decimal parameters come in a row, so a misplaced argument
        /// in Build compiles and silently moves an amount into another field.
        /// </summary>
        private Bcp(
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
            IEnumerable<Rcp> rcp,
            IEnumerable<Xcp> xcp)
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
            ReceitaTributavelCs1 = receitatributavelcs1;
            ReceitaTributavelCs2 = receitatributavelcs2;
            ReceitaTributavelIrpj1 = receitatributavelirpj1;
            ReceitaTributavelIrpj2 = receitatributavelirpj2;
            ReceitaTributavelIrpj3 = receitatributavelirpj3;
            ReceitaTributavelIrpj4 = receitatributavelirpj4;
            Rcp = rcp;
            Xcp = xcp;
        }

        public string Tipo => "BCP";

        /// <summary>
        /// Written by FormatarData; it stays at the DateTime default if ComDataBaixa is never
        /// called.
        /// </summary>
        public DateTime DataBaixa { get; protected set; }

        public decimal ValorBaixa { get; protected set; }

        public decimal ValorMulta { get; protected set; }

        public decimal ValorJuros { get; protected set; }

        public decimal ValorCofinsRetido { get; protected set; }

        public decimal ValorPisRetido { get; protected set; }

        public decimal ValorCslRetido { get; protected set; }

        /// <summary>
        /// Stored as given. Nothing here checks or computes it against ValorBaixa, ValorMulta,
        /// ValorJuros or ValorDesconto.
        /// </summary>
        public decimal ValorTotal { get; protected set; }

        public decimal ValorDesconto { get; protected set; }

        public decimal ValorIrpjRetido { get; protected set; }

        /// <summary>
        /// The six taxable-revenue amounts are written last, in the order Cs1, Cs2, Irpj1, Irpj2,
        /// Irpj3, Irpj4.
        /// </summary>
        public decimal ReceitaTributavelCs1 { get; protected set; }

        public decimal ReceitaTributavelCs2 { get; protected set; }

        public decimal ReceitaTributavelIrpj1 { get; protected set; }

        public decimal ReceitaTributavelIrpj2 { get; protected set; }

        public decimal ReceitaTributavelIrpj3 { get; protected set; }

        public decimal ReceitaTributavelIrpj4 { get; protected set; }

        /// <summary>
        /// Build hands the same reference to each copy, so every instance in a chain shares this
        /// sequence; ObterLinha does not write it.
        /// </summary>
        public IEnumerable<Rcp> Rcp { get; protected set; }

        public IEnumerable<Xcp> Xcp { get; protected set; }

        /// <summary>
        /// Constructor, properties and this concatenation all use the same field order. Keep them
        /// aligned, because the order here is the layout of the line.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo + Formatos.FormatarData(DataBaixa) +
                   Formatos.FormatarNumerico(ValorBaixa, 2) + Formatos.FormatarNumerico(ValorMulta, 2) +
                   Formatos.FormatarNumerico(ValorJuros, 2) +
                   Formatos.FormatarNumerico(ValorCofinsRetido, 2) + Formatos.FormatarNumerico(ValorPisRetido, 2) +
                   Formatos.FormatarNumerico(ValorCslRetido, 2) +
                   Formatos.FormatarNumerico(ValorTotal, 2) + Formatos.FormatarNumerico(ValorDesconto, 2) +
                   Formatos.FormatarNumerico(ValorIrpjRetido, 2) +
                   Formatos.FormatarNumerico(ReceitaTributavelCs1, 2) +
                   Formatos.FormatarNumerico(ReceitaTributavelCs2, 2) +
                   Formatos.FormatarNumerico(ReceitaTributavelIrpj1, 2) +
                   Formatos.FormatarNumerico(ReceitaTributavelIrpj2, 2) +
                   Formatos.FormatarNumerico(ReceitaTributavelIrpj3, 2) + Formatos.FormatarNumerico(ReceitaTributavelIrpj4, 2);
        }

        /// <summary>
        /// Lists all eighteen values in constructor order; anything omitted is reset to its default
        /// on the next Com* call.
        /// </summary>
        protected Bcp Build()
        {
            return new Bcp(DataBaixa, ValorBaixa, ValorMulta, ValorJuros, ValorCofinsRetido, ValorPisRetido, ValorCslRetido, ValorTotal, ValorDesconto,
                ValorIrpjRetido, ReceitaTributavelCs1, ReceitaTributavelCs2, ReceitaTributavelIrpj1, ReceitaTributavelIrpj2, ReceitaTributavelIrpj3, ReceitaTributavelIrpj4, Rcp, Xcp);
        }

        /// <summary>
        /// Entry point of the chain, with every amount 0 and both collections null.
        /// </summary>
        public static Bcp Criar()
        {
            return new Bcp();
        }

        /// <summary>
        /// Like every Com* method, it changes this instance and then returns a copy, so references
        /// taken earlier in the chain also see the new value.
        /// </summary>
        public Bcp ComDataBaixa(DateTime databaixa)
        {
            DataBaixa = databaixa;
            return Build();
        }

        public Bcp ComValorBaixa(decimal valorbaixa)
        {
            ValorBaixa = valorbaixa;
            return Build();
        }

        public Bcp ComValorMulta(decimal valormulta)
        {
            ValorMulta = valormulta;
            return Build();
        }

        public Bcp ComValorJuros(decimal valorjuros)
        {
            ValorJuros = valorjuros;
            return Build();
        }

        public Bcp ComValorCofinsRetido(decimal valorcofinsretido)
        {
            ValorCofinsRetido = valorcofinsretido;
            return Build();
        }

        public Bcp ComValorPisRetido(decimal valorpisretido)
        {
            ValorPisRetido = valorpisretido;
            return Build();
        }

        public Bcp ComValorCslRetido(decimal valorcslretido)
        {
            ValorCslRetido = valorcslretido;
            return Build();
        }

        public Bcp ComValorTotal(decimal valortotal)
        {
            ValorTotal = valortotal;
            return Build();
        }

        public Bcp ComValorDesconto(decimal valordesconto)
        {
            ValorDesconto = valordesconto;
            return Build();
        }

        public Bcp ComValorIrpjRetido(decimal valorirpjretido)
        {
            ValorIrpjRetido = valorirpjretido;
            return Build();
        }

        public Bcp ComReceitaTributavelCs1(decimal receitatributavelcs1)
        {
            ReceitaTributavelCs1 = receitatributavelcs1;
            return Build();
        }

        public Bcp ComReceitaTributavelCs2(decimal receitatributavelcs2)
        {
            ReceitaTributavelCs2 = receitatributavelcs2;
            return Build();
        }

        public Bcp ComReceitaTributavelIrpj1(decimal receitatributavelirpj1)
        {
            ReceitaTributavelIrpj1 = receitatributavelirpj1;
            return Build();
        }

        public Bcp ComReceitaTributavelIrpj2(decimal receitatributavelirpj2)
        {
            ReceitaTributavelIrpj2 = receitatributavelirpj2;
            return Build();
        }

        public Bcp ComReceitaTributavelIrpj3(decimal receitatributavelirpj3)
        {
            ReceitaTributavelIrpj3 = receitatributavelirpj3;
            return Build();
        }

        public Bcp ComReceitaTributavelIrpj4(decimal receitatributavelirpj4)
        {
            ReceitaTributavelIrpj4 = receitatributavelirpj4;
            return Build();
        }

        /// <summary>
        /// Stores the reference without copying or checking it; Xcp is handled the same way by
        /// ComXcp.
        /// </summary>
        public Bcp ComRcp(IEnumerable<Rcp> rcp)
        {
            Rcp = rcp;
            return Build();
        }

        public Bcp ComXcp(IEnumerable<Xcp> xcp)
        {
            Xcp = xcp;
            return Build();
        }
    }
}
