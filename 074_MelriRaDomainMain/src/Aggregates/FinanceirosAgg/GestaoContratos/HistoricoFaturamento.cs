/*
 * Records a billing event: a date, a number, and ObjectId references to a movement and to an
 * installment. Instances are filled through chained Com methods, which change this same object and
 * return it. Build then copies the four values into a new instance. ObterHistoricoFaturamento
 * renders the record as one line and adds "Fatura" depending on the installment reference.
 */
using System;
using MelriRa.Domain.Core;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.FinanceirosAgg.GestaoContratos
{
    public class HistoricoFaturamento
    {
        public virtual ObjectId MovimentacaoReferencia { get; protected set; }
        public virtual ObjectId ParcelaReferencia { get; protected set; }
        public virtual long Numero { get; protected set; }
        public virtual DateTime Data { get; protected set; }

        /// <summary>
        /// Returns an empty instance that starts the chain. Each field keeps its default until a
        /// Com method sets it.
        /// </summary>
        public static HistoricoFaturamento Criar()
        {
            return new HistoricoFaturamento();
        }

        public HistoricoFaturamento()
        {
        }

        protected HistoricoFaturamento(DateTime data, long numero, ObjectId movimentacaoReferencia, ObjectId parcelaReferencia)
        {
            Data = data;
            Numero = numero;
            MovimentacaoReferencia = movimentacaoReferencia;
            ParcelaReferencia = parcelaReferencia;
        }

        /// <summary>
        /// Changes this instance instead of copying it, so every holder of the same reference sees
        /// the new date.
        /// </summary>
        public virtual HistoricoFaturamento ComDataEmissao(DateTime dataEmissao)
        {
            Data = dataEmissao;
            return this;
        }

        public virtual HistoricoFaturamento ComNumero(long numero)
        {
            Numero = numero;
            return this;
        }

        public virtual HistoricoFaturamento ComMovimentacaoReferencia(ObjectId movimentacaoReferencia)
        {
            MovimentacaoReferencia = movimentacaoReferencia;
            return this;
        }

        public virtual HistoricoFaturamento ComParcelaReferencia(ObjectId parcelaReferencia)
        {
            ParcelaReferencia = parcelaReferencia;
            return this;
        }

        /// <summary>
        /// Copies the current values into a separate object, so later Com calls on the builder
        /// leave the built entry unchanged.
        /// </summary>
        public virtual HistoricoFaturamento Build()
        {
            return new HistoricoFaturamento(Data, Numero, MovimentacaoReferencia, ParcelaReferencia);
        }
        
        public virtual string ObterHistoricoFaturamento()
        {
            // The installment reference alone decides whether "Fatura" is added. In both formats,
            // {1:000000000} pads the number to nine digits, so 42 prints as 000000042, and longer
            // numbers print in full.
            if (!HelperObjectId.IsDefaultOrEmpty(ParcelaReferencia))
                return String.Format("Data: {0:dd/MM/yyyy HH:mm} - Número: {1:000000000} - Fatura", Data, Numero);
            else
                return String.Format("Data: {0:dd/MM/yyyy HH:mm} - Número: {1:000000000}", Data, Numero);
        }
    }
}
