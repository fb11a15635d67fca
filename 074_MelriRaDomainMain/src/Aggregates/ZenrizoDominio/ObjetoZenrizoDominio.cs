/*
 * Abstract persisted base for records kept in step with an external domain, holding a sync flag,
 * the owning company reference, a date, the external id, two pairs of status code and description
 * texts and a lifecycle status. Property setters are protected, so outside code changes state only
 * through the Setar methods. Limpar and Consultar are built from those same virtual setters, so a
 * subclass override of any setter also runs when they are called. Both return the instance for
 * chaining.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;

namespace MelriRa.Domain.Main.Aggregates.ZenrizoDominio
{
    /// <summary>
    /// Instances map to the collection named here, and the two properties marked with
    /// IndexAttribute are declared as index keys.
    /// </summary>
    [CollectionNameAttribute("DadosZenrizoDominio")]
    public abstract class ObjetoZenrizoDominio : EntityVersao, IEntityEmpresa
    {
        [IndexAttribute("Sincronizado")]
        public virtual bool Sincronizado { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        [IndexAttribute("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual DateTime Data { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual string IdDominio { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual string CodigoStatus { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual string DescricaoStatus { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual StatusObjetoZenrizoDominio StatusObjetoZenrizoDominio { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual string CodigoStatusApi { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }
        public virtual string DescricaoStatusApi { [MethodImpl(MethodImplOptions.NoInlining)] get; [MethodImpl(MethodImplOptions.NoInlining)] protected set; }

        /// <summary>
        /// versao and id fall back to their default struct values when omitted and are handed to
        /// EntityVersao unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ObjetoZenrizoDominio(bool sincronizado, ObjectId empresaReferencia, DateTime data, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
            : base(versao, id)
        {
            this.Sincronizado = sincronizado;
            this.EmpresaReferencia = empresaReferencia;
            this.Data = data;

            // Every object built through this constructor starts in the Incluir status whatever
            // the arguments are. IdDominio and the four status texts stay null until they are set,
            // unlike after Limpar, which sets them to empty strings.
            this.StatusObjetoZenrizoDominio = StatusObjetoZenrizoDominio.Incluir;
        }

        /// <summary>
        /// Parameterless constructor leaves every property at its default, including
        /// StatusObjetoZenrizoDominio, so the Incluir state is not applied here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ObjetoZenrizoDominio()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarNaoSincronizado()
        {
            this.Sincronizado = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarSincronizado()
        {
            this.Sincronizado = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarIdDominio(string id)
        {
            this.IdDominio = id;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarCodigoStatus(string codigoStatus)
        {
            this.CodigoStatus = codigoStatus;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarDescricaoStatus(string descricaoStatus)
        {
            this.DescricaoStatus = descricaoStatus;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarStatusObjetoZenrizoDominio(StatusObjetoZenrizoDominio statusObjetoZenrizoDominio)
        {
            this.StatusObjetoZenrizoDominio = statusObjetoZenrizoDominio;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarCodigoStatusApi(string codigoStatusApi)
        {
            this.CodigoStatusApi = codigoStatusApi;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarDescricaoStatusApi(string descricaoStatusApi)
        {
            this.DescricaoStatusApi = descricaoStatusApi;
        }

        /// <summary>
        /// Returns the object to the state of a new record that still has to be included: not
        /// synchronized, no external id, status Incluir, and all four status texts empty.
        /// EmpresaReferencia, Data and the inherited version and id are left as they were. For
        /// example, a synchronized object with IdDominio "X" ends with Sincronizado false,
        /// IdDominio "" and status Incluir.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoZenrizoDominio Limpar()
        {
            this.SetarNaoSincronizado();
            this.SetarIdDominio(string.Empty);
            this.SetarStatusObjetoZenrizoDominio(StatusObjetoZenrizoDominio.Incluir);
            this.SetarCodigoStatus(string.Empty);
            this.SetarDescricaoStatus(string.Empty);
            this.SetarCodigoStatusApi(string.Empty);
            this.SetarDescricaoStatusApi(string.Empty);

            return this;
        }

        /// <summary>
        /// Switches the object to the Consultar status and clears the four status texts so that
        /// results from an earlier operation do not remain. Unlike Limpar, it keeps Sincronizado
        /// and IdDominio unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoZenrizoDominio Consultar()
        {
            this.SetarStatusObjetoZenrizoDominio(StatusObjetoZenrizoDominio.Consultar);
            this.SetarCodigoStatus(string.Empty);
            this.SetarDescricaoStatus(string.Empty);
            this.SetarCodigoStatusApi(string.Empty);
            this.SetarDescricaoStatusApi(string.Empty);

            return this;
        }
    }
}
