/*
 * Builds and serializes a BTD record: a date, fifteen decimal amounts and two child collections,
 * Rtd and Xtd, all set through fluent Com methods. Criar gives an empty object. Each Com method
 * assigns one value to the receiving instance and returns a new copy from Build. ObterLinha emits
 * the type code, the date and the fifteen amounts in a fixed order. Both collections travel with
 * every copy but are not written by ObterLinha, so the line holds only the scalar fields.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria
{
    public class Btd : IRegistro
    {
        /// <summary>
        /// Stays at default(DateTime), which is DateTime.MinValue, unless ComDataBaixa is called;
        /// that value is still passed to FormatarData.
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

        /// <summary>
        /// The six ReceitaTributavel amounts are written after ValorIrpjRetido: Cs1 and Cs2 first,
        /// then Irpj1 through Irpj4.
        /// </summary>
        public decimal ReceitaTributavelCs1 { get; protected set; }

        public decimal ReceitaTributavelCs2 { get; protected set; }

        public decimal ReceitaTributavelIrpj1 { get; protected set; }

        public decimal ReceitaTributavelIrpj2 { get; protected set; }

        public decimal ReceitaTributavelIrpj3 { get; protected set; }

        public decimal ReceitaTributavelIrpj4 { get; protected set; }

        /// <summary>
        /// Null until ComRtd is called. Build copies only the reference, so every copy shares the
        /// same sequence object, and nothing in this class enumerates it.
        /// </summary>
        public IEnumerable<Rtd> Rtd { get; protected set; }

        public IEnumerable<Xtd> Xtd { get; protected set; }

        /// <summary>
        /// Parameter order mirrors the property order and Build depends on it, so adding a field
        /// means updating the constructor, Build and ObterLinha together.
        /// </summary>
        private Btd(DateTime databaixa, decimal valorbaixa, decimal valormulta, decimal valorjuros, decimal valorcofinsretido, decimal valorpisretido, decimal valorcslretido, decimal valortotal, decimal valordesconto, decimal valorirpjretido, decimal receitatributavelcs1, decimal receitatributavelcs2, decimal receitatributavelirpj1, decimal receitatributavelirpj2, decimal receitatributavelirpj3, decimal receitatributavelirpj4, IEnumerable<Rtd> rtd, IEnumerable<Xtd> xtd)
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
            Rtd = rtd;
            Xtd = xtd;
        }

        private Btd()
        {
        }

        public string Tipo => "BTD";

        /// <summary>
        /// Emits the type code and DataBaixa through FormatarData. Then come ValorBaixa,
        /// ValorMulta, ValorJuros, the Cofins, Pis and Csl retained amounts, ValorTotal,
        /// ValorDesconto, ValorIrpjRetido and the six ReceitaTributavel amounts, each via
        /// FormatarNumerico with 2. The interpolation itself inserts no separators between fields.
        /// </summary>
        public string ObterLinha()
        {
            return $@"{Tipo}{Formatos.FormatarData(DataBaixa)}{Formatos.FormatarNumerico(ValorBaixa, 2)}{Formatos.FormatarNumerico(ValorMulta, 2)}" +
                $@"{Formatos.FormatarNumerico(ValorJuros, 2)}{Formatos.FormatarNumerico(ValorCofinsRetido, 2)}{Formatos.FormatarNumerico(ValorPisRetido, 2)}" +
                $@"{Formatos.FormatarNumerico(ValorCslRetido, 2)}{Formatos.FormatarNumerico(ValorTotal, 2)}{Formatos.FormatarNumerico(ValorDesconto, 2)}" +
                $@"{Formatos.FormatarNumerico(ValorIrpjRetido, 2)}{Formatos.FormatarNumerico(ReceitaTributavelCs1, 2)}{Formatos.FormatarNumerico(ReceitaTributavelCs2, 2)}" +
                $@"{Formatos.FormatarNumerico(ReceitaTributavelIrpj1, 2)}{Formatos.FormatarNumerico(ReceitaTributavelIrpj2, 2)}{Formatos.FormatarNumerico(ReceitaTributavelIrpj3, 2)}" +
                $@"{Formatos.FormatarNumerico(ReceitaTributavelIrpj4, 2)}";
        }

        /// <summary>
        /// Takes a snapshot of the current state. The copy is independent for the date and amounts,
        /// but Rtd and Xtd refer to the same collection objects as the source.
        /// </summary>
        protected Btd Build()
        {
            return new Btd(DataBaixa, ValorBaixa, ValorMulta, ValorJuros, ValorCofinsRetido, ValorPisRetido, ValorCslRetido, ValorTotal, ValorDesconto, ValorIrpjRetido, ReceitaTributavelCs1, ReceitaTributavelCs2, ReceitaTributavelIrpj1, ReceitaTributavelIrpj2, ReceitaTributavelIrpj3, ReceitaTributavelIrpj4, Rtd, Xtd);
        }

        /// <summary>
        /// Entry point for building: every amount starts at zero, the date at MinValue and both
        /// collections at null.
        /// </summary>
        public static Btd Criar()
        {
            return new Btd();
        }

        /// <summary>
        /// Like every Com method below, this assigns to this instance and returns a new copy.
        /// Calling it on an object that is already shared changes that object as well, so hold on
        /// to the returned value for further calls.
        /// </summary>
        public Btd ComDataBaixa(DateTime databaixa)
        {
            DataBaixa = databaixa;
            return Build();
        }

        public Btd ComValorBaixa(decimal valorbaixa)
        {
            ValorBaixa = valorbaixa;
            return Build();
        }

        public Btd ComValorMulta(decimal valormulta)
        {
            ValorMulta = valormulta;
            return Build();
        }

        public Btd ComValorJuros(decimal valorjuros)
        {
            ValorJuros = valorjuros;
            return Build();
        }

        public Btd ComValorCofinsRetido(decimal valorcofinsretido)
        {
            ValorCofinsRetido = valorcofinsretido;
            return Build();
        }

        public Btd ComValorPisRetido(decimal valorpisretido)
        {
            ValorPisRetido = valorpisretido;
            return Build();
        }

        public Btd ComValorCslRetido(decimal valorcslretido)
        {
            ValorCslRetido = valorcslretido;
            return Build();
        }

        public Btd ComValorTotal(decimal valortotal)
        {
            ValorTotal = valortotal;
            return Build();
        }

        public Btd ComValorDesconto(decimal valordesconto)
        {
            ValorDesconto = valordesconto;
            return Build();
        }

        public Btd ComValorIrpjRetido(decimal valorirpjretido)
        {
            ValorIrpjRetido = valorirpjretido;
            return Build();
        }

        public Btd ComReceitaTributavelCs1(decimal receitatributavelcs1)
        {
            ReceitaTributavelCs1 = receitatributavelcs1;
            return Build();
        }

        public Btd ComReceitaTributavelCs2(decimal receitatributavelcs2)
        {
            ReceitaTributavelCs2 = receitatributavelcs2;
            return Build();
        }

        public Btd ComReceitaTributavelIrpj1(decimal receitatributavelirpj1)
        {
            ReceitaTributavelIrpj1 = receitatributavelirpj1;
            return Build();
        }

        public Btd ComReceitaTributavelIrpj2(decimal receitatributavelirpj2)
        {
            ReceitaTributavelIrpj2 = receitatributavelirpj2;
            return Build();
        }

        public Btd ComReceitaTributavelIrpj3(decimal receitatributavelirpj3)
        {
            ReceitaTributavelIrpj3 = receitatributavelirpj3;
            return Build();
        }

        public Btd ComReceitaTributavelIrpj4(decimal receitatributavelirpj4)
        {
            ReceitaTributavelIrpj4 = receitatributavelirpj4;
            return Build();
        }

        /// <summary>
        /// Stores the given sequence as is, null included; ComXtd handles Xtd the same way.
        /// </summary>
        public Btd ComRtd(IEnumerable<Rtd> rtd)
        {
            Rtd = rtd;
            return Build();
        }

        public Btd ComXtd(IEnumerable<Xtd> xtd)
        {
            Xtd = xtd;
            return Build();
        }
    }
}
