/*
 * Builds one BDT record of the fiscal export and renders it as a single text line. A caller starts
 * from Criar, which gives an instance with every field at its default: 0 for the decimals,
 * DateTime.MinValue for DataBaixa, and null for the Rdt and Xdt sequences. The caller then chains
 * Com methods. Each Com method writes its value into the instance it is called on and returns a
 * new Bdt copied from all current values, so the chain ends on an object that holds every value
 * set along the way. ObterLinha joins the type code with the formatted date and fifteen amounts;
 * the Rdt and Xdt child sequences travel with the record but are never written into that line.
 */
using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisServicoTransporte
{
    public class Bdt : IRegistro
    {
        /// <summary>
        /// Private, so instances come only from Criar or Build; every field starts at its type
        /// default.
        /// </summary>
        private Bdt()
        { }
        /// <summary>
        /// Full-value constructor used only by Build. It stores the Rdt and Xdt references as
        /// given, so the new instance shares the same sequence objects with the instance it was
        /// built from.
        /// </summary>
        private Bdt(DateTime databaixa, decimal valorbaixa, decimal valormulta, decimal valorjuros, decimal valorcofinsretido, decimal valorpisretido, decimal valorcslretido, decimal valortotal, decimal valordesconto, decimal valorirpjretido, decimal receitatributavelcs1, decimal receitatributavelcs2, decimal receitatributavelirpj1, decimal receitatributavelirpj2, decimal receitatributavelirpj3, decimal receitatributavelirpj4, IEnumerable<Rdt> rdt, IEnumerable<Xdt> xdt)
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
            Rdt = rdt;
            Xdt = xdt;        
        }
        /// <summary>
        /// Fixed for every instance and written first, so each line opens with these three
        /// characters.
        /// </summary>
        public string Tipo => "BDT";
        /// <summary>
        /// Setters are protected, so outside code can change values only through the Com methods.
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
        /// Child records held with this BDT. ObterLinha does not use them, and they stay null until
        /// ComRdt or ComXdt is called.
        /// </summary>
        public IEnumerable<Rdt> Rdt { get; protected set; }
        public IEnumerable<Xdt> Xdt { get; protected set; }


        /// <summary>
        /// The order of terms fixes the column order of the line: type code, DataBaixa, the nine
        /// Valor amounts, then the six ReceitaTributavel amounts, with each decimal passed 2 as the
        /// second argument. Reordering or inserting a term shifts every later column.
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
                   Formatos.FormatarNumerico(ReceitaTributavelCs1, 2) +
                   Formatos.FormatarNumerico(ReceitaTributavelCs2, 2) +
                   Formatos.FormatarNumerico(ReceitaTributavelIrpj1, 2) +
                   Formatos.FormatarNumerico(ReceitaTributavelIrpj2, 2) +
                   Formatos.FormatarNumerico(ReceitaTributavelIrpj3, 2) +
                   Formatos.FormatarNumerico(ReceitaTributavelIrpj4, 2);
        }


        /// <summary>
        /// Snapshots every current property into a new Bdt. A new property must be added both to
        /// the constructor and to this call, or the copies returned by the Com methods will drop
        /// it.
        /// </summary>
        protected Bdt Build()
        {
            return new Bdt(DataBaixa, ValorBaixa, ValorMulta, ValorJuros, ValorCofinsRetido, ValorPisRetido, ValorCslRetido, ValorTotal, ValorDesconto, ValorIrpjRetido, ReceitaTributavelCs1, ReceitaTributavelCs2, ReceitaTributavelIrpj1, ReceitaTributavelIrpj2, ReceitaTributavelIrpj3, ReceitaTributavelIrpj4, Rdt, Xdt);
        }
        /// <summary>
        /// Entry point for a chain such as Criar().ComDataBaixa(d).ComValorBaixa(v).
        /// </summary>
        public static Bdt Criar()
        {
            return new Bdt();
        }
        /// <summary>
        /// Mutates this instance and then returns a copy. For example, after a = Criar() and b =
        /// a.ComDataBaixa(d), both a and b hold DataBaixa d, but b.ComValorBaixa(10) sets 10 only
        /// on b and on its new copy, not on a.
        /// </summary>
        public Bdt ComDataBaixa(DateTime databaixa)
        {
            DataBaixa = databaixa;
            return Build();
        }
        public Bdt ComValorBaixa(decimal valorbaixa)
        {
            ValorBaixa = valorbaixa;
            return Build();
        }
        public Bdt ComValorMulta(decimal valormulta)
        {
            ValorMulta = valormulta;
            return Build();
        }
        public Bdt ComValorJuros(decimal valorjuros)
        {
            ValorJuros = valorjuros;
            return Build();
        }
        public Bdt ComValorCofinsRetido(decimal valorcofinsretido)
        {
            ValorCofinsRetido = valorcofinsretido;
            return Build();
        }
        public Bdt ComValorPisRetido(decimal valorpisretido)
        {
            ValorPisRetido = valorpisretido;
            return Build();
        }
        public Bdt ComValorCslRetido(decimal valorcslretido)
        {
            ValorCslRetido = valorcslretido;
            return Build();
        }
        public Bdt ComValorTotal(decimal valortotal)
        {
            ValorTotal = valortotal;
            return Build();
        }
        public Bdt ComValorDesconto(decimal valordesconto)
        {
            ValorDesconto = valordesconto;
            return Build();
        }
        public Bdt ComValorIrpjRetido(decimal valorirpjretido)
        {
            ValorIrpjRetido = valorirpjretido;
            return Build();
        }
        public Bdt ComReceitaTributavelCs1(decimal receitatributavelcs1)
        {
            ReceitaTributavelCs1 = receitatributavelcs1;
            return Build();
        }
        public Bdt ComReceitaTributavelCs2(decimal receitatributavelcs2)
        {
            ReceitaTributavelCs2 = receitatributavelcs2;
            return Build();
        }
        public Bdt ComReceitaTributavelIrpj1(decimal receitatributavelirpj1)
        {
            ReceitaTributavelIrpj1 = receitatributavelirpj1;
            return Build();
        }
        public Bdt ComReceitaTributavelIrpj2(decimal receitatributavelirpj2)
        {
            ReceitaTributavelIrpj2 = receitatributavelirpj2;
            return Build();
        }
        public Bdt ComReceitaTributavelIrpj3(decimal receitatributavelirpj3)
        {
            ReceitaTributavelIrpj3 = receitatributavelirpj3;
            return Build();
        }
        public Bdt ComReceitaTributavelIrpj4(decimal receitatributavelirpj4)
        {
            ReceitaTributavelIrpj4 = receitatributavelirpj4;
            return Build();
        }
        /// <summary>
        /// The sequence is kept by reference, not copied, so later changes to the caller's
        /// collection show through in this record and in every copy built from it.
        /// </summary>
        public Bdt ComRdt(IEnumerable<Rdt> rdt)
        {
            Rdt = rdt;
            return Build();
        }
        /// <summary>
        /// Same sharing as ComRdt: the returned copy and this instance point at the same Xdt
        /// sequence.
        /// </summary>
        public Bdt ComXdt(IEnumerable<Xdt> xdt)
        {
            Xdt = xdt;
            return Build();
        }
    }
}
