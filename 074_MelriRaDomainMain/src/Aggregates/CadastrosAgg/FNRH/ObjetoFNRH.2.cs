/*
 * Abstract base for FNRH records, tagged with collection name "DadosZenrizoFNRH" and versioned
 * through EntityVersao. The protected constructor rejects a default reference, drops seconds from
 * both period dates and copies the other arguments into properties with protected setters, so
 * later changes go through the Setar methods. Methods returning ObjetoFNRH return the same
 * instance and can be chained; the void ones cannot. Sincronizado and PeriodoHospedagemAtualizado
 * are indexed flags that these methods switch on and off.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.FNRH
{
    [CollectionName("DadosZenrizoFNRH")]
    public abstract class ObjetoFNRH : EntityVersao
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected ObjetoFNRH(bool sincronizado, bool periodoHospedagemAtualizado, ObjectId referencia, ObjectId empresaReferencia, string idFNRH, string idResponsavel, int status, int numero, List<string> listaHospedesIds, string erro, 
            DateTime dataInicial,DateTime dataFinal, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId)) : 
            base(versao, id)
        {
            // Runs before any property is set, so a default or empty ObjectId reference aborts
            // construction with the "cannot be null" message.
            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(referencia), string.Format(Messages.exception_NaoPodeSerNulo, "Referência", GetType().Name));
            
            // Rebuilding the DateTime keeps year through minute and sets seconds to zero, so
            // 14:35:47.250 becomes 14:35:00; this overload also gives DateTimeKind.Unspecified.
            DataInicial = new DateTime(dataInicial.Year, dataInicial.Month, dataInicial.Day, dataInicial.Hour, dataInicial.Minute, 0);
            DataFinal = new DateTime(dataFinal.Year, dataFinal.Month, dataFinal.Day, dataFinal.Hour, dataFinal.Minute, 0);
            PeriodoHospedagemAtualizado = periodoHospedagemAtualizado;
            Sincronizado = sincronizado;
            Referencia = referencia;
            Numero = numero;
            Status = status;
            IdFNRH = idFNRH;
            EmpresaReferencia = empresaReferencia;
            // Stores the caller's list reference itself, so later AdicionarHospede calls also show
            // in that list.
            ListaHospedesIds = listaHospedesIds;
            IdResponsavel = idResponsavel;
            Erro = erro;

        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ObjetoFNRH()
        {
        }

        [Index("Referencia")]
        public virtual ObjectId Referencia { get; protected set; }

        [Index("Sincronizado")]
        public virtual bool Sincronizado { get; protected set; }

        [Index("PeriodoHospedagemAtualizado")]
        public virtual bool PeriodoHospedagemAtualizado { get; protected set; }

        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia { get; protected set; }

        public virtual List<string> ListaHospedesIds { get; protected set; }

        public virtual string IdResponsavel { get; protected set; }

        public virtual string IdFNRH { get; protected set; }

        /// <summary>
        /// The constructor never sets this; it stays null until SetarStatusFNRH is called.
        /// </summary>
        public virtual string StatusFNRH { get; protected set; }
        
        public virtual int Status { get; protected set; }

        public virtual int Numero { get; protected set; }

        public virtual string Erro { get; protected set; }

        public virtual DateTime DataInicial { get; protected set; }

        public virtual DateTime DataFinal { get; protected set; }

        
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoFNRH SetarStatusFNRH(string status)
        {
            StatusFNRH = status;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoFNRH SetarIdFnrh(string id)
        {
            IdFNRH = id;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoFNRH SetarNaoSincronizado()
        {
            Sincronizado = false;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoFNRH SetarResponsavel(string responsavel)
        {
            IdResponsavel = responsavel;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoFNRH SetarMensagemErro(string mensagem)
        {
            Erro = mensagem;

            return this;
        }

        /// <summary>
        /// Unlike the constructor, stores both dates exactly as given, seconds and Kind included,
        /// and leaves PeriodoHospedagemAtualizado unchanged.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual ObjetoFNRH AtualizarPeriodoHospedagem(DateTime dataInicial, DateTime dataFinal)
        {
            DataInicial = dataInicial;
            DataFinal = dataFinal;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarSincronizado()
        {
            Sincronizado = true;
        }

        /// <summary>
        /// Sets PeriodoHospedagemAtualizado to true, while SetarPeriodoHospedagemAtualizado below
        /// sets it to false.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarAtualizarPeriodoHospedagem()
        {
            PeriodoHospedagemAtualizado = true;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarPeriodoHospedagemAtualizado()
        {
            PeriodoHospedagemAtualizado = false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void AdicionarHospede(string idHospede)
        {
            // Needs ListaHospedesIds to be non-null, which the parameterless constructor does not
            // provide; duplicates are not checked.
            ListaHospedesIds.Add(idHospede);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual void SetarStatus(int status)
        {
            Status = status;
        }
    }
}
