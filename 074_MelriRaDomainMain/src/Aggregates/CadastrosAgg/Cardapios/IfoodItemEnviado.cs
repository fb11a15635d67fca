/*
 * Stores, in the IfoodItensEnviados collection, a company product Id together with a barcode, a
 * signature string, an active flag and an integration identifier. A record is built from Criar and
 * then through the Com methods. Each Com method sets one property on the receiver and returns a
 * new instance copied by Build. Unlike Ifood, the copy keeps the Id, so a chain started from a
 * loaded record still refers to that same record.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MongoDB.Bson.Serialization.Attributes;
using MongoDB.Bson;
using System;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cardapios
{
    [CollectionNameAttribute("IfoodItensEnviados")]
    public class IfoodItemEnviado : EntityBase
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected IfoodItemEnviado()
        {
            // Criar relies on this, so a new record starts with ObjectId.Empty as its Id.
            Id = ObjectId.Empty;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public IfoodItemEnviado(ObjectId produtoEmpresaReferencia, string barcode, string assinatura, bool ativo, string integrationUuid, ObjectId id = default)
        {
            Id = id;
            ProdutoEmpresaReferencia = produtoEmpresaReferencia;
            Barcode = barcode;
            Assinatura = assinatura;
            Ativo = ativo;
            IntegrationUuid = integrationUuid;
        }

        [Index("ProdutoEmpresaReferencia")]
        public virtual ObjectId ProdutoEmpresaReferencia { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual string Barcode { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual string Assinatura { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual bool Ativo { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual string IntegrationUuid { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        #region Instanciação

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static IfoodItemEnviado Criar()
        {
            return new IfoodItemEnviado();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private IfoodItemEnviado Build()
        {
            // Passes Id through unchanged, so a record keeps its Id across every Com call. The
            // other five values come from the receiver after its change.
            return new IfoodItemEnviado(
                ProdutoEmpresaReferencia,
                Barcode,
                Assinatura,
                Ativo,
                IntegrationUuid,
                Id
            );
        }
        #endregion

        #region Behavior

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IfoodItemEnviado ComProdutoEmpresaReferencia(ObjectId produtoEmpresaReferencia)
        {
            // The receiver is mutated before the copy is built, so either reference shows the same
            // values afterwards.
            this.ProdutoEmpresaReferencia = produtoEmpresaReferencia;
            return this.Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IfoodItemEnviado ComBarcode(string barcode)
        {
            this.Barcode = barcode;
            return this.Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IfoodItemEnviado ComAssinatura(string assinatura)
        {
            this.Assinatura = assinatura;
            return this.Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IfoodItemEnviado ComAtivo(bool ativo)
        {
            // Only the flag changes; the record and its Id stay the same, so setting false does
            // not make a separate entity.
            this.Ativo = ativo;
            return this.Build();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual IfoodItemEnviado ComIntegrationUuid(string integrationUuid)
        {
            // No check is made here or in ComBarcode and ComAssinatura, so null or empty strings
            // are stored as given.
            this.IntegrationUuid = integrationUuid;
            return this.Build();
        }

        #endregion
    }
}
