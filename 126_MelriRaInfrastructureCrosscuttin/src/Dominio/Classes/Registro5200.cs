/*
 * Models the "5200" record of the accounting export, with child Registro5210 records. It carries
 * the same document and installment fields as Registro5100 but a different set of amounts: it has
 * no Crf amount and adds four Cosirf amounts. It also has no supplier CNPJ, and its payment date
 * is named DataPagamento. Criar gives an empty instance, and each Com… method assigns on the
 * current instance and returns a fresh copy from Build, so chains continue on the newest copy.
 * ObterLinha writes only the record's own fields into one line, and other code handles the
 * children.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes
{
    /// <summary>
    /// Implements IRegistro through Tipo and ObterLinha. The constructors are private, so instances
    /// come only from Criar and the Com… methods.
    /// </summary>
    public class Registro5200 : IRegistro
    {
        /// <summary>
        /// Empty instance for Criar. Strings and the child sequence start null, amounts start at
        /// zero and both dates start at default(DateTime).
        /// </summary>
        private Registro5200() { }

        /// <summary>
        /// Full-state constructor, used only by Build. The child sequence is passed by reference,
        /// so the copy shares the same sequence object as its source.
        /// </summary>
        private Registro5200(string codigoespecienota, 
                             string serienota,
                             string subserienota,
                             string numerodocumento, 
                             DateTime datavencimentoparcela, 
                             DateTime datapagamento, 
                             decimal valorrecebido, 
                             decimal valorjuros, 
                             decimal valormulta, 
                             decimal valordesconto,
                             decimal valordevolucao, 
                             decimal valorpis, 
                             decimal valorcofins, 
                             decimal valorcsoc,
                             decimal valorirrf,
                             decimal valorpiscosirf,
                             decimal valorcofinscosirf,
                             decimal valorcsoccosirf,
                             decimal valorirpjcosirf,
                             decimal valorirrfp, 
                             decimal valoroutras, 
                             string segmento, 
                             IEnumerable<Registro5210> registro5210)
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
            Registro5210 = registro5210;
        }

        /// <summary>
        /// Passes all twenty-three properties positionally. Fifteen of them are decimals, so
        /// swapping two arguments would compile and silently exchange amounts between fields. Each
        /// Com… call reaches this, so building a record with n setters creates n intermediate
        /// copies.
        /// </summary>
        protected Registro5200 Build() => new Registro5200(CodigoEspecieNota, SerieNota, SubserieNota, NumeroDocumento, DataVencimentoParcela, DataPagamento, ValorRecebido,
                                                            ValorJuros, ValorMulta, ValorDesconto, ValorDevolucao, ValorPis, ValorCofins, ValorCsoc, ValorIrrf,
                                                            ValorPisCosirf, ValorCofinsCosirf, ValorCsocCosirf, ValorIrpjCosirf, ValorIrrfp,
                                                            ValorOutras, Segmento, Registro5210);

        /// <summary>
        /// Fixed record type code, written first by ObterLinha.
        /// </summary>
        public string Tipo => "5200";
        public string CodigoEspecieNota { get; protected set; }
        public string SerieNota { get; protected set; }
        public string SubserieNota { get; protected set; }
        public string NumeroDocumento { get; protected set; }
        public DateTime DataVencimentoParcela { get; protected set; }
        /// <summary>
        /// Payment date for this record; ObterLinha writes it, like the due date, as dd/MM/yyyy.
        /// </summary>
        public DateTime DataPagamento { get; protected set; }
        public decimal ValorRecebido { get; protected set; }
        public decimal ValorJuros { get; protected set; }
        public decimal ValorMulta { get; protected set; }
        public decimal ValorDesconto { get; protected set; }
        public decimal ValorDevolucao { get; protected set; }
        public decimal ValorPis { get; protected set; }
        public decimal ValorCofins { get; protected set; }
        public decimal ValorCsoc { get; protected set; }
        public decimal ValorIrrf { get; protected set; }
        /// <summary>
        /// The four Cosirf amounts are written in this order, between ValorIrrf and ValorIrrfp, in
        /// the line.
        /// </summary>
        public decimal ValorPisCosirf { get; protected set; }
        public decimal ValorCofinsCosirf { get; protected set; }
        public decimal ValorCsocCosirf { get; protected set; }
        public decimal ValorIrpjCosirf { get; protected set; }
        public decimal ValorIrrfp { get; protected set; }
        public decimal ValorOutras { get; protected set; }
        public string Segmento { get; protected set; }
        /// <summary>
        /// Child records in append order; ObterLinha does not output them.
        /// </summary>
        public IEnumerable<Registro5210> Registro5210 { get; protected set; }

        /// <summary>
        /// Start of a build chain. Keep the result of the last Com… call: earlier links hold only
        /// the values set before them, plus the one assigned on them.
        /// </summary>
        public static Registro5200 Criar() => new Registro5200();
        /// <summary>
        /// Every single-field setter below assigns on this instance and returns a copy through
        /// Build. A null string is stored unchanged and later passed to FormatarAlfanumerico as
        /// null.
        /// </summary>
        public Registro5200 ComCodigoEspecieNota(string codigoespecienota)
        {
            CodigoEspecieNota = codigoespecienota;
            return Build();
        }
        public Registro5200 ComSerieNota(string serienota)
        {
            SerieNota = serienota;
            return Build();
        }
        public Registro5200 ComSubserieNota(string subserienota)
        {
            SubserieNota = subserienota;
            return Build();
        }
        public Registro5200 ComNumeroDocumento(string numerodocumento)
        {
            NumeroDocumento = numerodocumento;
            return Build();
        }
        /// <summary>
        /// The full DateTime is kept, but only day, month and year reach the line.
        /// </summary>
        public Registro5200 ComDataVencimentoParcela(DateTime datavencimentoparcela) 
        {
            DataVencimentoParcela = datavencimentoparcela;
            return Build();
        }
        public Registro5200 ComDataPagamento(DateTime datapagamento)
        {
            DataPagamento = datapagamento;
            return Build();
        }
        public Registro5200 ComValorRecebido(decimal valorrecebido)
        {
            ValorRecebido = valorrecebido;
            return Build();
        }
        public Registro5200 ComValorJuros(decimal valorjuros)
        {
            ValorJuros = valorjuros;
            return Build();
        }
        public Registro5200 ComValorMulta(decimal valormulta)
        {
            ValorMulta = valormulta;
            return Build();
        }
        public Registro5200 ComValorDesconto(decimal valordesconto)
        {
            ValorDesconto = valordesconto;
            return Build();
        }
        public Registro5200 ComValorDevolucao(decimal valordevolucao)
        {
            ValorDevolucao = valordevolucao;
            return Build();
        }
        public Registro5200 ComValorPis(decimal valorpis)
        {
            ValorPis = valorpis;
            return Build();
        }
        public Registro5200 ComValorCofins(decimal valorcofins)
        {
            ValorCofins = valorcofins;
            return Build();
        }
        public Registro5200 ComValorCsoc(decimal valorcsoc)
        {
            ValorCsoc = valorcsoc;
            return Build();
        }
        public Registro5200 ComValorIrrf(decimal valorirrf)
        {
            ValorIrrf = valorirrf;
            return Build();
        }
        /// <summary>
        /// Amounts are stored without rounding; formatting happens only in ObterLinha, through
        /// FormatarNumerico with 2.
        /// </summary>
        public Registro5200 ComValorPisCosirf(decimal valorpiscosirf)
        {
            ValorPisCosirf = valorpiscosirf;
            return Build();
        }
        public Registro5200 ComValorCofinsCosirf(decimal valorcofinscosirf)
        {
            ValorCofinsCosirf = valorcofinscosirf;
            return Build();
        }
        public Registro5200 ComValorCsocCosirf(decimal valorcsoccosirf)
        {
            ValorCsocCosirf = valorcsoccosirf;
            return Build();
        }
        public Registro5200 ComValorIrpjCosirf(decimal valorirpjcosirf)
        {
            ValorIrpjCosirf = valorirpjcosirf;
            return Build();
        }
        public Registro5200 ComValorIrrfp(decimal valorirrfp)
        {
            ValorIrrfp = valorirrfp;
            return Build();
        }
        public Registro5200 ComValorOutras(decimal valoroutras)
        {
            ValorOutras = valoroutras;
            return Build();
        }
        public Registro5200 ComSegmento(string segmento)
        {
            Segmento = segmento;
            return Build();
        }
        /// <summary>
        /// Replaces the whole child sequence, discarding anything appended through the single-item
        /// overload; null leaves the sequence null.
        /// </summary>
        public Registro5200 ComRegistro5210(IEnumerable<Registro5210> registro5210)
        {
            Registro5210 = registro5210;
            return Build();
        }
        /// <summary>
        /// Appends one child. A null argument returns a copy with the sequence unchanged. Otherwise
        /// the current sequence goes through ToListEmptyWhenNull, the record is added and the list
        /// is stored back before Build, so children keep call order.
        /// </summary>
        public Registro5200 ComRegistro5210(Registro5210 registro5210)
        {
            if (registro5210.IsNull())
            {
                return Build();
            }

            var listregistro5210 = Registro5210.ToListEmptyWhenNull();
            listregistro5210.Add(registro5210);
            Registro5210 = listregistro5210;
            return Build();
        }

        /// <summary>
        /// Concatenates in this order: type, four document identifiers, due date and payment date
        /// as dd/MM/yyyy, fifteen amounts and the segment, then Delimitador. No literal separator
        /// appears between terms, so any field separation comes from the Formatos helpers, and
        /// reordering terms changes the output columns.
        /// </summary>
        public string ObterLinha() => $"{Formatos.FormatarAlfanumerico(Tipo)}" +
                                      $"{Formatos.FormatarAlfanumerico(CodigoEspecieNota)}" +
                                      $"{Formatos.FormatarAlfanumerico(SerieNota)}" +
                                      $"{Formatos.FormatarAlfanumerico(SubserieNota)}" +
                                      $"{Formatos.FormatarAlfanumerico(NumeroDocumento)}" +
                                      $"{Formatos.FormatarData(DataVencimentoParcela, "dd/MM/yyyy")}" +
                                      $"{Formatos.FormatarData(DataPagamento, "dd/MM/yyyy")}" +
                                      $"{Formatos.FormatarNumerico(ValorRecebido, 2)}" +
                                      $"{Formatos.FormatarNumerico(ValorJuros, 2)}" +
                                      $"{Formatos.FormatarNumerico(ValorMulta, 2)}" +
                                      $"{Formatos.FormatarNumerico(ValorDesconto, 2)}" +
                                      $"{Formatos.FormatarNumerico(ValorDevolucao, 2)}" +
                                      $"{Formatos.FormatarNumerico(ValorPis, 2)}" +
                                      $"{Formatos.FormatarNumerico(ValorCofins, 2)}" +
                                      $"{Formatos.FormatarNumerico(ValorCsoc, 2)}" +
                                      $"{Formatos.FormatarNumerico(ValorIrrf, 2)}" +
                                      $"{Formatos.FormatarNumerico(ValorPisCosirf, 2)}" +
                                      $"{Formatos.FormatarNumerico(ValorCofinsCosirf, 2)}" +
                                      $"{Formatos.FormatarNumerico(ValorCsocCosirf, 2)}" +
                                      $"{Formatos.FormatarNumerico(ValorIrpjCosirf, 2)}" +
                                      $"{Formatos.FormatarNumerico(ValorIrrfp, 2)}" +
                                      $"{Formatos.FormatarNumerico(ValorOutras, 2)}" +
                                      $"{Formatos.FormatarAlfanumerico(Segmento)}" +
                                      $"{Formatos.Delimitador}";
    }
}
