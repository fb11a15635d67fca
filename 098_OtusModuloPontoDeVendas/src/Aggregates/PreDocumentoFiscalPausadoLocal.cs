/*
 * Holds a summary of a paused document (id, person name, date and time, total), built by chaining
 * Criar with the Com methods. Each Com method writes its value to the current instance and then
 * returns a new copy carrying all four values.
 */
using System;
using MongoDB.Bson;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public class PreDocumentoFiscalPausadoLocal
    {
        public PreDocumentoFiscalPausadoLocal() { }

        private PreDocumentoFiscalPausadoLocal(ObjectId id, string nomePessoa, DateTime dataHora, decimal total)
        {
            Id = id;
            NomePessoa = nomePessoa;
            DataHora = dataHora;
            Total = total;
        }

        public ObjectId Id { get; protected set; }
        public string NomePessoa { get; protected set; }
        public DateTime DataHora { get; protected set; }
        public decimal Total { get; protected set; }

        /// <summary>
        /// Displays the person's name when the item is shown as text.
        /// </summary>
        public override string ToString()
        {
            return NomePessoa;
        }

        public static PreDocumentoFiscalPausadoLocal Criar() => new PreDocumentoFiscalPausadoLocal();

        /// <summary>
        /// The receiver is also changed, so an earlier reference in a chain sees the new id too.
        /// </summary>
        public PreDocumentoFiscalPausadoLocal ComId(ObjectId id)
        {
            Id = id;
            return Build();
        }

        public PreDocumentoFiscalPausadoLocal ComNomePessoa(string nomePessoa)
        {
            NomePessoa = nomePessoa;
            return Build();
        }

        public PreDocumentoFiscalPausadoLocal ComDataHora(DateTime dataHora)
        {
            DataHora = dataHora;
            return Build();
        }

        public PreDocumentoFiscalPausadoLocal ComTotal(decimal total)
        {
            Total = total;
            return Build();
        }

        /// <summary>
        /// Copies every field collected so far, so Criar().ComId(id).ComTotal(10m) keeps both the
        /// id and the total 10.
        /// </summary>
        private PreDocumentoFiscalPausadoLocal Build() =>
            new PreDocumentoFiscalPausadoLocal(Id, NomePessoa, DataHora, Total);

        /// <summary>
        /// Always an empty string.
        /// </summary>
        public string DescricaoToView => string.Empty;
    }
}
