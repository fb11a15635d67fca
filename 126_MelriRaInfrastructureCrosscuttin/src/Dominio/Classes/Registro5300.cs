/*
 * Models a "5300" record with four note identifiers, a due date and a payment date, fifteen
 * decimal amounts, a Segmento and a collection of Registro5310 children. A caller starts with
 * Criar and chains Com methods. Each one sets a field on the current instance and returns a new
 * copy built by Build, so the last object in the chain carries every value set so far. ObterLinha
 * writes only the record's own fields as one delimited line, never the Registro5310 children.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    public class Registro5300 : Dominio.Interfaces.IRegistro
    {
        /// <summary>
        /// Reached only through Criar. All fields start at their defaults: null strings, a null
        /// collection, 0m amounts and DateTime.MinValue dates.
        /// </summary>
        private Registro5300() { }

        /// <summary>
        /// Parameter order must stay aligned with the argument list in Build. Fifteen decimals sit
        /// next to each other, so a swapped pair still compiles but puts amounts in the wrong
        /// properties.
        /// </summary>
        private Registro5300(string codigoespecienota, string serienota, string subserienota, string numerodocumento, DateTime datavencimentoparcela, DateTime datapagamento, decimal valorrecebido, decimal valorjuros, decimal valormulta, decimal valordesconto, decimal valordevolucao, decimal valorpis, decimal valorcofins, decimal valorcsoc, decimal valorirrf, decimal valorpiscosirf, decimal valorcofinscosirf, decimal valorcsoccosirf, decimal valorirpjcosirf, decimal valorirrfp, decimal valoroutras, string segmento, IEnumerable<Registro5310> registro5310)
        {
            CodigoEspecieNota = codigoespecienota;
			SerieNota = serienota;
			SubserieNota = subserienota;
			NumeroDocumento = numerodocumento;
			DataVencimentoParcela = datavencimentoparcela;
			DataPagamento = datapagamento;
			ValorRecebido = valorrecebido;
			ValorJuros = valorjuros;
			ValorMulta = valormulta;
			ValorDesconto = valordesconto;
			ValorDevolucao = valordevolucao;
			ValorPis = valorpis;
			ValorCofins = valorcofins;
			ValorCsoc = valorcsoc;
			ValorIrrf = valorirrf;
			ValorPisCosirf = valorpiscosirf;
			ValorCofinsCosirf = valorcofinscosirf;
			ValorCsocCosirf = valorcsoccosirf;
			ValorIrpjCosirf = valorirpjcosirf;
			ValorIrrfp = valorirrfp;
			ValorOutras = valoroutras;
			Segmento = segmento;
			Registro5310 = registro5310;
        }

        /// <summary>
        /// Copies every current value into a new instance. The Registro5310 collection is passed by
        /// reference, so the original and the copy point at the same collection object.
        /// </summary>
        protected Registro5300 Build()
        {
            return new Registro5300(CodigoEspecieNota, SerieNota, SubserieNota, NumeroDocumento, DataVencimentoParcela, DataPagamento, ValorRecebido, ValorJuros, ValorMulta, ValorDesconto, ValorDevolucao, ValorPis, ValorCofins, ValorCsoc, ValorIrrf, ValorPisCosirf, ValorCofinsCosirf, ValorCsocCosirf, ValorIrpjCosirf, ValorIrrfp, ValorOutras, Segmento, Registro5310);
        }

        /// <summary>
        /// Constant record type code, written first in ObterLinha.
        /// </summary>
        public string Tipo
        {
            get { return "5300"; }
        }

        public string CodigoEspecieNota
        {
            get;
            protected set;
        }

        public string SerieNota
        {
            get;
            protected set;
        }

        public string SubserieNota
        {
            get;
            protected set;
        }

        public string NumeroDocumento
        {
            get;
            protected set;
        }

        /// <summary>
        /// Left unset, this stays default(DateTime), which is DateTime.MinValue, and that is the
        /// value handed to FormatarData.
        /// </summary>
        public DateTime DataVencimentoParcela
        {
            get;
            protected set;
        }

        public DateTime DataPagamento
        {
            get;
            protected set;
        }

        /// <summary>
        /// ValorRecebido and the fourteen amounts after it each stay 0m when their Com method is
        /// never called, and that zero is still written to the line.
        /// </summary>
        public decimal ValorRecebido
        {
            get;
            protected set;
        }

        public decimal ValorJuros
        {
            get;
            protected set;
        }

        public decimal ValorMulta
        {
            get;
            protected set;
        }

        public decimal ValorDesconto
        {
            get;
            protected set;
        }

        public decimal ValorDevolucao
        {
            get;
            protected set;
        }

        public decimal ValorPis
        {
            get;
            protected set;
        }

        public decimal ValorCofins
        {
            get;
            protected set;
        }

        public decimal ValorCsoc
        {
            get;
            protected set;
        }

        public decimal ValorIrrf
        {
            get;
            protected set;
        }

        public decimal ValorPisCosirf
        {
            get;
            protected set;
        }

        public decimal ValorCofinsCosirf
        {
            get;
            protected set;
        }

        public decimal ValorCsocCosirf
        {
            get;
            protected set;
        }

        public decimal ValorIrpjCosirf
        {
            get;
            protected set;
        }

        public decimal ValorIrrfp
        {
            get;
            protected set;
        }

        public decimal ValorOutras
        {
            get;
            protected set;
        }

        /// <summary>
        /// Segmento is the last data column before the delimiter.
        /// </summary>
        public string Segmento
        {
            get;
            protected set;
        }

        /// <summary>
        /// Child records attached to this one. ObterLinha does not read this property, and it is
        /// null until one of the ComRegistro5310 overloads sets it.
        /// </summary>
        public IEnumerable<Registro5310> Registro5310 
        { 
            get;
            protected set;
        }

        public static Registro5300 Criar()
        {
            return new Registro5300();
        }

        /// <summary>
        /// Like every single-field Com method here, this assigns on the receiver and then returns
        /// Build's copy, so keep using the returned object when chaining.
        /// </summary>
        public Registro5300 ComCodigoEspecieNota(string codigoespecienota)
        {
            CodigoEspecieNota = codigoespecienota;

            return Build();
        }

        public Registro5300 ComSerieNota(string serienota)
        {
            SerieNota = serienota;

            return Build();
        }

        public Registro5300 ComSubserieNota(string subserienota)
        {
            SubserieNota = subserienota;

            return Build();
        }

        public Registro5300 ComNumeroDocumento(string numerodocumento)
        {
            NumeroDocumento = numerodocumento;

            return Build();
        }

        public Registro5300 ComDataVencimentoParcela(DateTime datavencimentoparcela)
        {
            DataVencimentoParcela = datavencimentoparcela;

            return Build();
        }

        public Registro5300 ComDataPagamento(DateTime datapagamento)
        {
            DataPagamento = datapagamento;

            return Build();
        }

        public Registro5300 ComValorRecebido(decimal valorrecebido)
        {
            ValorRecebido = valorrecebido;

            return Build();
        }

        public Registro5300 ComValorJuros(decimal valorjuros)
        {
            ValorJuros = valorjuros;

            return Build();
        }

        public Registro5300 ComValorMulta(decimal valormulta)
        {
            ValorMulta = valormulta;

            return Build();
        }

        public Registro5300 ComValorDesconto(decimal valordesconto)
        {
            ValorDesconto = valordesconto;

            return Build();
        }

        public Registro5300 ComValorDevolucao(decimal valordevolucao)
        {
            ValorDevolucao = valordevolucao;

            return Build();
        }

        public Registro5300 ComValorPis(decimal valorpis)
        {
            ValorPis = valorpis;

            return Build();
        }

        public Registro5300 ComValorCofins(decimal valorcofins)
        {
            ValorCofins = valorcofins;

            return Build();
        }

        public Registro5300 ComValorCsoc(decimal valorcsoc)
        {
            ValorCsoc = valorcsoc;

            return Build();
        }

        public Registro5300 ComValorIrrf(decimal valorirrf)
        {
            ValorIrrf = valorirrf;

            return Build();
        }

        public Registro5300 ComValorPisCosirf(decimal valorpiscosirf)
        {
            ValorPisCosirf = valorpiscosirf;

            return Build();
        }

        public Registro5300 ComValorCofinsCosirf(decimal valorcofinscosirf)
        {
            ValorCofinsCosirf = valorcofinscosirf;

            return Build();
        }

        public Registro5300 ComValorCsocCosirf(decimal valorcsoccosirf)
        {
            ValorCsocCosirf = valorcsoccosirf;

            return Build();
        }

        public Registro5300 ComValorIrpjCosirf(decimal valorirpjcosirf)
        {
            ValorIrpjCosirf = valorirpjcosirf;

            return Build();
        }

        public Registro5300 ComValorIrrfp(decimal valorirrfp)
        {
            ValorIrrfp = valorirrfp;

            return Build();
        }

        public Registro5300 ComValorOutras(decimal valoroutras)
        {
            ValorOutras = valoroutras;

            return Build();
        }

        public Registro5300 ComSegmento(string segmento)
        {
            Segmento = segmento;

            return Build();
        }

        /// <summary>
        /// Replaces the whole collection with the given reference. Passing null clears it, and a
        /// later single-item call then starts from ToListEmptyWhenNull on that null.
        /// </summary>
        public Registro5300 ComRegistro5310(IEnumerable<Registro5310> registro5310)
        {
            Registro5310 = registro5310;

            return Build();
        }

        /// <summary>
        /// Adds one Registro5310 child instead of replacing the set, so children can be attached
        /// one per call inside a chain.
        /// </summary>
        public Registro5300 ComRegistro5310(Registro5310 registro5310)
        {
            // A null item adds nothing. The caller still gets a fresh copy, so the chain continues
            // unchanged.
            if (HelperObject.IsNull(registro5310)) return Build();

            // The current children are turned into a list, the new item is appended and the list
            // becomes the property. Two calls with A then B therefore leave A followed by B.
            var listRegistro5310 = Registro5310.ToListEmptyWhenNull();
            listRegistro5310.Add(registro5310);
            Registro5310 = listRegistro5310;

            return Build();
        }

        /// <summary>
        /// Emits the type code followed by the fields in constructor order: four note identifiers,
        /// both dates as dd/MM/yyyy, the fifteen amounts through FormatarNumerico with 2, then
        /// Segmento, and finally Formatos.Delimitador. Moving a term moves its column in the
        /// output.
        /// </summary>
        public string ObterLinha()
        {
            return Formatos.FormatarAlfanumerico(Tipo, 0) + 
            Formatos.FormatarAlfanumerico(CodigoEspecieNota, 0) + 
            Formatos.FormatarAlfanumerico(SerieNota, 0) + 
            Formatos.FormatarAlfanumerico(SubserieNota, 0) + 
            Formatos.FormatarAlfanumerico(NumeroDocumento, 0) + 
            Formatos.FormatarData(DataVencimentoParcela, "dd/MM/yyyy") + 
            Formatos.FormatarData(DataPagamento, "dd/MM/yyyy") + 
            Formatos.FormatarNumerico(ValorRecebido, 2) + 
            Formatos.FormatarNumerico(ValorJuros, 2) + 
            Formatos.FormatarNumerico(ValorMulta, 2) + 
            Formatos.FormatarNumerico(ValorDesconto, 2) + 
            Formatos.FormatarNumerico(ValorDevolucao, 2) + 
            Formatos.FormatarNumerico(ValorPis, 2) + 
            Formatos.FormatarNumerico(ValorCofins, 2) + 
            Formatos.FormatarNumerico(ValorCsoc, 2) + 
            Formatos.FormatarNumerico(ValorIrrf, 2) + 
            Formatos.FormatarNumerico(ValorPisCosirf, 2) + 
            Formatos.FormatarNumerico(ValorCofinsCosirf, 2) + 
            Formatos.FormatarNumerico(ValorCsocCosirf, 2) + 
            Formatos.FormatarNumerico(ValorIrpjCosirf, 2) + 
            Formatos.FormatarNumerico(ValorIrrfp, 2) + 
            Formatos.FormatarNumerico(ValorOutras, 2) + 
            Formatos.FormatarAlfanumerico(Segmento, 0) + 
            Formatos.Delimitador;
        }        
    }
}
