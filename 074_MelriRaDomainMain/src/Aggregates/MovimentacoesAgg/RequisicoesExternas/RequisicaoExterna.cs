/*
 * Models an external request tied to a company and stored in the RequisicoesExternas collection.
 * It holds an origin, DAV and table/account numbers, a total, a date, a movement reference and
 * fiscal coupon data. Instances start from Criar and are filled through the Com* methods. Each of
 * those writes the value onto the receiver and then returns a fresh instance carrying the seven
 * constructor fields. SetarNumero reads fields that are already set to rebuild the search terms,
 * so it has to be called after them.
 */
using System;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Core;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.RequisicoesExternas
{
    [CollectionName("RequisicoesExternas")]
    public class RequisicaoExterna : EntityBase, IEntityEmpresa
    {
        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }

        [Index("MovimentacaoReferencia")]
        public virtual ObjectId MovimentacaoReferencia { get; protected set; }

        public virtual string Origem { get; protected set; }
        public virtual long Numero { get; protected set; }
        public virtual long NumeroDav { get; protected set; }

        public virtual long NumeroMesaContaCliente { get; protected set; }

        public virtual decimal Total { get; protected set; }

        public virtual long Ccf { get; protected set; }
        public virtual string NumeroFabricacaoEcf { get; protected set; }

        public virtual DateTime DataHora { get; protected set; }
        public virtual bool Denegado { get; protected set; }

        /// <summary>
        /// True only when both coupon fields are filled, as AdicionarDadosCupomFiscal does; a Ccf
        /// of 0 or a null or empty manufacturing number gives false.
        /// </summary>
        public virtual bool EmitiuCupomFiscal
        {
            get
            {
                return Ccf > 0 && !string.IsNullOrEmpty(NumeroFabricacaoEcf);
            }
        }

        private RequisicaoExterna() { }
        /// <summary>
        /// Only these seven fields are copied in, so Numero, Ccf, NumeroFabricacaoEcf and Denegado
        /// keep their defaults (0, null, false) on any instance built here.
        /// </summary>
        private RequisicaoExterna(ObjectId empresareferencia, string origem, DateTime datahora, long numerodav, long numeroMesaContaCliente, decimal total, ObjectId movimentacaoreferencia)
        {
            this.EmpresaReferencia = empresareferencia;
            this.Origem = origem;
            this.DataHora = datahora;
            this.NumeroDav = numerodav;
            this.Total = total;
            this.MovimentacaoReferencia = movimentacaoreferencia;
            this.NumeroMesaContaCliente = numeroMesaContaCliente;
        }

        /// <summary>
        /// Changes and returns this same instance, unlike the Com* methods, so the coupon data
        /// stays on the object the caller already holds.
        /// </summary>
        public virtual RequisicaoExterna AdicionarDadosCupomFiscal(long ccf, string numeroFabricacaoEcf)
        {
            this.Ccf = ccf;
            this.NumeroFabricacaoEcf = numeroFabricacaoEcf;
            return this;
        }

        /// <summary>
        /// Call this once the other fields are set, because the search terms are built from their
        /// current values.
        /// </summary>
        public virtual void SetarNumero(long numero)
        {
            this.Numero = numero;

            // Clearing first stops repeated calls from piling up stale terms. For example, Numero
            // 15, NumeroDav 0, table number 7 and Origem "X" give the terms "15", "7" and "X".
            LimparInformacoesPesquisa();
            this.AdicionarInformacaoPesquisa(this.Numero.ToString());

            // Values of zero or below are left out of the search terms. Numero and Origem are
            // always added.
            if (this.NumeroDav > 0)
                this.AdicionarInformacaoPesquisa(this.NumeroDav.ToString());

            if (this.NumeroMesaContaCliente > 0)
                this.AdicionarInformacaoPesquisa(this.NumeroMesaContaCliente.ToString());

            this.AdicionarInformacaoPesquisa(this.Origem);
        }

        public virtual void Denegar()
        {
            this.Denegado = true;
        }

        /// <summary>
        /// Builds a new object through the seven-argument constructor. Any field outside that list
        /// is not carried over, including values set by AdicionarDadosCupomFiscal, SetarNumero or
        /// Denegar.
        /// </summary>
        private RequisicaoExterna CopiarParaNovoCopia()
        {
            return new RequisicaoExterna(this.EmpresaReferencia, this.Origem, this.DataHora, this.NumeroDav, this.NumeroMesaContaCliente, this.Total, this.MovimentacaoReferencia);
        }

        public static RequisicaoExterna Criar()
        {
            return new RequisicaoExterna();
        }

        /// <summary>
        /// Every Com* method updates the receiver and then returns a copy, so the caller must keep
        /// the returned instance. For example, Criar().ComOrigem(o).ComTotal(10m) yields a third
        /// object that holds both Origem and Total.
        /// </summary>
        public virtual RequisicaoExterna ComEmpresaReferencia(ObjectId empresareferencia)
        {
            this.EmpresaReferencia = empresareferencia;
            return CopiarParaNovoCopia();
        }

        public virtual RequisicaoExterna ComOrigem(string origem)
        {
            this.Origem = origem;
            return CopiarParaNovoCopia();
        }

        public virtual RequisicaoExterna ComDataHora(DateTime datahora)
        {
            this.DataHora = datahora;
            return CopiarParaNovoCopia();
        }

        public virtual RequisicaoExterna ComNumeroDav(long numerodav)
        {
            this.NumeroDav = numerodav;
            return CopiarParaNovoCopia();
        }

        public virtual RequisicaoExterna ComTotal(decimal total)
        {
            this.Total = total;
            return CopiarParaNovoCopia();
        }

        public virtual RequisicaoExterna ComMovimentacaoReferencia(ObjectId movimentacaoreferencia)
        {
            this.MovimentacaoReferencia = movimentacaoreferencia;
            return CopiarParaNovoCopia();
        }

        public virtual RequisicaoExterna ComNumeroMesaConta(long numeroMesaConta)
        {
            this.NumeroMesaContaCliente = numeroMesaConta;
            return CopiarParaNovoCopia();
        }
    }
}
