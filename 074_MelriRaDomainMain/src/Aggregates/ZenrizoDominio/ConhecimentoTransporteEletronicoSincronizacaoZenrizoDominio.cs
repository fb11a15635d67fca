/*
 * Sync record for an electronic transport document in the Zenrizo domain. It adds the source
 * document reference, number, model and access key to what ObjetoZenrizoDominio holds. The sync
 * flag, company, version and id pass to the base constructor before the checks here run.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MongoDB.Bson;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.ZenrizoDominio
{
    public class ConhecimentoTransporteEletronicoSincronizacaoZenrizoDominio : ObjetoZenrizoDominio
    {
        [Index("Referencia")]
        public virtual ObjectId Referencia { get; protected set; }
        public virtual long Numero { get; protected set; }
        public virtual string Modelo { get; protected set; }
        public virtual string ChaveAcesso { get; protected set; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConhecimentoTransporteEletronicoSincronizacaoZenrizoDominio()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ConhecimentoTransporteEletronicoSincronizacaoZenrizoDominio(bool sincronizado, ObjectId referencia, ObjectId empresaReferencia, long numero, DateTime data, string chaveAcesso, string modelo, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
            : base(sincronizado, empresaReferencia, versao, id)
        {
            // An empty or default reference is rejected with ArgumentNullException before any
            // property is set.
            if (referencia.IsDefaultOrEmpty()) throw new ArgumentNullException(nameof(referencia), Messages.exception_NaoPodeSerNulo);
            // The runtime type name is compared with this class's name, so a subclass calling this
            // constructor makes the condition true, and the message names both types.
            AssertionConcern.AssertArgumentFalse(GetType().Name != nameof(ConhecimentoTransporteEletronicoSincronizacaoZenrizoDominio), string.Format(Messages.exception_ModeloDocumentoInformadoParaClasseForaDoPadrao, GetType().Name, nameof(ConhecimentoTransporteEletronicoSincronizacaoZenrizoDominio)));

            Referencia = referencia;
            Numero = numero;
            Modelo = modelo;
            ChaveAcesso = chaveAcesso;
        }
    }
}
