/*
 * Models one "5100" record of an accounting export: document series and number, installment due
 * and payment dates, the received amount, tax and adjustment amounts, a supplier CNPJ and a
 * segment, plus a sequence of child Registro5110 records. Criar returns an empty instance, and the
 * Com… methods fill it in. Each Com… method assigns its field on the instance it is called on,
 * then returns a new copy made by Build, so a fluent chain always continues on the newest copy.
 * ObterLinha turns the record's own fields into one text line, in a fixed column order, through
 * the Formatos helpers. It leaves the child records to whatever code walks the Registro5110
 * sequence.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    /// <summary>
    /// Implements IRegistro through Tipo and ObterLinha. Both constructors are private, so code
    /// outside the class gets instances only from Criar and the Com… methods.
    /// </summary>
    public class Registro5100 : IRegistro
    {
        /// <summary>
        /// Empty instance for Criar. Until a Com… method sets them, strings and the child sequence
        /// are null, decimals are zero and dates are default(DateTime).
        /// </summary>
        private Registro5100() { }

        /// <summary>
        /// Full-state constructor, used only by Build to copy every property into a new instance.
        /// The child sequence is passed by reference, so the copy and its source point at the same
        /// sequence object.
        /// </summary>
        private Registro5100(string codigoespecienota,
                             string serienota,
                             string subserienota,
                             string numerodocumento,
                             DateTime datavencimentoparcela,
                             DateTime datapagamentoparcela,
                             decimal valorrecebido,
                             decimal valorjuros,
                             decimal valormulta,
                             decimal valordesconto,
                             decimal valordevolucao,
                             decimal valorpis,
                             decimal valorcofins,
                             decimal valorcsoc,
                             decimal valorcrf,
                             decimal valorirrf,
                             decimal valorirrfp,
                             decimal valoroutras,
                             string cnpjfornecedor,
                             string segmento,
                             IEnumerable<Registro5110> registro5110)
        {
            CodigoEspecieNota = codigoespecienota;
            SerieNota = serienota;
            SubserieNota = subserienota;
            NumeroDocumento = numerodocumento;
            DataVencimentoParcela = datavencimentoparcela;
            DataPagamentoParcela = datapagamentoparcela;
            ValorRecebido = valorrecebido;
            ValorJuros = valorjuros;
            ValorMulta = valormulta;
            ValorDesconto = valordesconto;
            ValorDevolucao = valordevolucao;
            ValorPis = valorpis;
            ValorCofins = valorcofins;
            ValorCsoc = valorcsoc;
            ValorCrf = valorcrf;
            ValorIrrf = valorirrf;
            ValorIrrfp = valorirrfp;
            ValorOutras = valoroutras;
            CnpjFornecedor = cnpjfornecedor;
            Segmento = segmento;
            Registro5110 = registro5110;
        }

        /// <summary>
        /// Fixed record type code; ObterLinha writes it as the first field of the line.
        /// </summary>
        public string Tipo => "5100";
        public string CodigoEspecieNota { get; protected set; }
        public string SerieNota { get; protected set; }
        public string SubserieNota { get; protected set; }
        public string NumeroDocumento { get; protected set; }
        public DateTime DataVencimentoParcela { get; protected set; }
        public DateTime DataPagamentoParcela { get; protected set; }
        public decimal ValorRecebido { get; protected set; }
        public decimal ValorJuros { get; protected set; }
        public decimal ValorMulta { get; protected set; }
        public decimal ValorDesconto { get; protected set; }
        public decimal ValorDevolucao { get; protected set; }
        public decimal ValorPis { get; protected set; }
        public decimal ValorCofins { get; protected set; }
        public decimal ValorCsoc { get; protected set; }
        public decimal ValorCrf { get; protected set; }
        public decimal ValorIrrf { get; protected set; }
        public decimal ValorIrrfp { get; protected set; }
        public decimal ValorOutras { get; protected set; }
        public string CnpjFornecedor { get; protected set; }
        public string Segmento { get; protected set; }
        /// <summary>
        /// Child records, kept in the order they were appended. ObterLinha does not output them, so
        /// code that writes the file must walk this sequence itself.
        /// </summary>
        public IEnumerable<Registro5110> Registro5110 { get; protected set; }

        /// <summary>
        /// Start of a build chain; keep the value returned by the last Com… call, because that is
        /// the instance holding every value set along the chain.
        /// </summary>
        public static Registro5100 Criar() => new Registro5100();
        /// <summary>
        /// Passes every property positionally to the full constructor. Many parameters are
        /// decimals, so a change in argument order would compile and silently move amounts between
        /// fields. Example: Criar() gives A. A.ComSerieNota("1") sets A.SerieNota and returns B.
        /// B.ComNumeroDocumento("10") sets B.NumeroDocumento and returns C, which holds both
        /// values, while A has only SerieNota.
        /// </summary>
        protected Registro5100 Build() => new Registro5100(CodigoEspecieNota, SerieNota, SubserieNota, NumeroDocumento, DataVencimentoParcela, DataPagamentoParcela, ValorRecebido,
                                                            ValorJuros, ValorMulta, ValorDesconto, ValorDevolucao, ValorPis, ValorCofins, ValorCsoc, ValorCrf,
                                                            ValorIrrf, ValorIrrfp, ValorOutras, CnpjFornecedor, Segmento, Registro5110);
        /// <summary>
        /// Every single-field setter below follows the same pattern: assign on this instance, then
        /// return a copy through Build. A null string is stored as given and reaches
        /// FormatarAlfanumerico unchanged.
        /// </summary>
        public Registro5100 ComCodigoEspecieNota(string codigoespecienota)
        {
            CodigoEspecieNota = codigoespecienota;
            return Build();
        }
        public Registro5100 ComSerieNota(string serienota)
        {
            SerieNota = serienota;
            return Build();
        }
        public Registro5100 ComSubserieNota(string subserienota)
        {
            SubserieNota = subserienota;
            return Build();
        }
        public Registro5100 ComNumeroDocumento(string numerodocumento)
        {
            NumeroDocumento = numerodocumento;
            return Build();
        }
        /// <summary>
        /// The full DateTime is stored, but ObterLinha prints only day, month and year, so any
        /// time-of-day part never reaches the line.
        /// </summary>
        public Registro5100 ComDataVencimentoParcela(DateTime datavencimentoparcela)
        {
            DataVencimentoParcela = datavencimentoparcela;
            return Build();
        }
        public Registro5100 ComDataPagamentoParcela(DateTime datapagamentoparcela)
        {
            DataPagamentoParcela = datapagamentoparcela;
            return Build();
        }
        /// <summary>
        /// Amounts are stored exactly as passed; ObterLinha hands each one to FormatarNumerico with
        /// 2 as its second argument.
        /// </summary>
        public Registro5100 ComValorRecebido(decimal valorrecebido)
        {
            ValorRecebido = valorrecebido;
            return Build();
        }
        public Registro5100 ComValorJuros(decimal valorjuros)
        {
            ValorJuros = valorjuros;
            return Build();
        }
        public Registro5100 ComValorMulta(decimal valormulta)
        {
            ValorMulta = valormulta;
            return Build();
        }
        public Registro5100 ComValorDesconto(decimal valordesconto)
        {
            ValorDesconto = valordesconto;
            return Build();
        }
        public Registro5100 ComValorDevolucao(decimal valordevolucao)
        {
            ValorDevolucao = valordevolucao;
            return Build();
        }
        public Registro5100 ComValorPis(decimal valorpis)
        {
            ValorPis = valorpis;
            return Build();
        }
        public Registro5100 ComValorCofins(decimal valorcofins)
        {
            ValorCofins = valorcofins;
            return Build();
        }
        public Registro5100 ComValorCsoc(decimal valorcsoc)
        {
            ValorCsoc = valorcsoc;
            return Build();
        }
        public Registro5100 ComValorCrf(decimal valorcrf)
        {
            ValorCrf = valorcrf;
            return Build();
        }
        public Registro5100 ComValorIrrf(decimal valorirrf)
        {
            ValorIrrf = valorirrf;
            return Build();
        }
        public Registro5100 ComValorIrrfp(decimal valorirrfp)
        {
            ValorIrrfp = valorirrfp;
            return Build();
        }
        public Registro5100 ComValorOutras(decimal valoroutras)
        {
            ValorOutras = valoroutras;
            return Build();
        }
        public Registro5100 ComCnpjFornecedor(string cnpjfornecedor)
        {
            CnpjFornecedor = cnpjfornecedor;
            return Build();
        }
        public Registro5100 ComSegmento(string segmento)
        {
            Segmento = segmento;
            return Build();
        }
        /// <summary>
        /// Replaces the whole child sequence with the one given, discarding records appended
        /// earlier through the single-item overload. Passing null leaves the sequence null.
        /// </summary>
        public Registro5100 ComRegistro5110(IEnumerable<Registro5110> registro5110)
        {
            Registro5110 = registro5110;
            return Build();
        }
        /// <summary>
        /// Appends one child record, so repeated calls accumulate children in call order. A null
        /// argument changes nothing and still returns a copy.
        /// </summary>
        public Registro5100 ComRegistro5110(Registro5110 registro5110)
        {
            if (registro5110.IsNull())
            {
                return Build();
            }

            // ToListEmptyWhenNull turns the current sequence into something that supports Add; the
            // result is extended and then stored back.
            var listregistro5110 = Registro5110.ToListEmptyWhenNull();
            listregistro5110.Add(registro5110);
            // Storing the list back is what makes the new child visible on this instance and on
            // the copy Build returns.
            Registro5110 = listregistro5110;
            return Build();
        }

        /// <summary>
        /// Builds the line by plain concatenation in this order: type, the four document
        /// identifiers, both dates as dd/MM/yyyy, twelve amounts, the supplier CNPJ and the
        /// segment. No separator is inserted between terms, so any separation between fields comes
        /// from the Formatos helpers. Delimitador closes the line, and reordering these terms
        /// changes the column layout of the output.
        /// </summary>
        public string ObterLinha() => $"{Formatos.FormatarAlfanumerico(Tipo)}" +
                                      $"{Formatos.FormatarAlfanumerico(CodigoEspecieNota)}" +
                                      $"{Formatos.FormatarAlfanumerico(SerieNota)}" +
                                      $"{Formatos.FormatarAlfanumerico(SubserieNota)}" +
                                      $"{Formatos.FormatarAlfanumerico(NumeroDocumento)}" +
                                      $"{Formatos.FormatarData(DataVencimentoParcela, "dd/MM/yyyy")}" +
                                      $"{Formatos.FormatarData(DataPagamentoParcela, "dd/MM/yyyy")}" +
                                      $"{Formatos.FormatarNumerico(ValorRecebido, 2)}" +
                                      $"{Formatos.FormatarNumerico(ValorJuros, 2)}" +
                                      $"{Formatos.FormatarNumerico(ValorMulta, 2)}" +
                                      $"{Formatos.FormatarNumerico(ValorDesconto, 2)}" +
                                      $"{Formatos.FormatarNumerico(ValorDevolucao, 2)}" +
                                      $"{Formatos.FormatarNumerico(ValorPis, 2)}" +
                                      $"{Formatos.FormatarNumerico(ValorCofins, 2)}" +
                                      $"{Formatos.FormatarNumerico(ValorCsoc, 2)}" +
                                      $"{Formatos.FormatarNumerico(ValorCrf, 2)}" +
                                      $"{Formatos.FormatarNumerico(ValorIrrf, 2)}" +
                                      $"{Formatos.FormatarNumerico(ValorIrrfp, 2)}" +
                                      $"{Formatos.FormatarNumerico(ValorOutras, 2)}" +
                                      $"{Formatos.FormatarAlfanumerico(CnpjFornecedor)}" +
                                      $"{Formatos.FormatarAlfanumerico(Segmento)}" +
                                      $"{Formatos.Delimitador}";
    }
}
