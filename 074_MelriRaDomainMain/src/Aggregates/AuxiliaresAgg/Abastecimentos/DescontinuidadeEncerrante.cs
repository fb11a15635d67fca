/*
 * Records a break in an encerrante's continuity, built from a RegistroQuebraContinuidadeEncerrante
 * plus a motive and free-text justification and measures taken. It exposes checks on that record:
 * whether the linked break lacks an IdAbastecimento, and whether its final encerrante differs from
 * a later initial one by more than 0.05.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Akka;
using MelriRa.Infrastructure.Crosscutting.Concentrador.Types;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos
{
    [CollectionName("DescontinuidadesEncerrante")]
    public class DescontinuidadeEncerrante : Entity, IEntityEmpresa
    {
        /// <summary>
        /// Dereferences the record, so a null registro throws here; only
        /// QuebraContinuidadeEncerrante and EmpresaReferencia are taken from it.
        /// </summary>
        public DescontinuidadeEncerrante(RegistroQuebraContinuidadeEncerrante registroQuebraContinuidadeEncerrante, MotivoDescontinuidade motivoDescontinuidade, String justificativa, String medidasAdotadas)
        {
            QuebraContinuidadeEncerrante = registroQuebraContinuidadeEncerrante.QuebraContinuidadeEncerrante;
            EmpresaReferencia = registroQuebraContinuidadeEncerrante.EmpresaReferencia;
            MotivoDescontinuidade = motivoDescontinuidade;
            Justificativa = justificativa;
            MedidasAdotadas = medidasAdotadas;
            CriacaoAutomatica(true, TimeSpan.FromTicks(DateTime.Now.Ticks), ObjectId.GenerateNewId());
        }

        public DescontinuidadeEncerrante()
        {
        }

        public virtual QuebraContinuidadeEncerranteResponse QuebraContinuidadeEncerrante { get; protected set; }
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        public virtual MotivoDescontinuidade MotivoDescontinuidade { get; protected set; }
        public virtual String Justificativa { get; protected set; }
        public virtual String MedidasAdotadas { get; protected set; }
        /// <summary>
        /// Starts false, and only SetarVerificadoRemanescente changes it, to true; nothing here
        /// sets it back.
        /// </summary>
        public virtual bool VerificadoRemanescente { get; protected set; }

        /// <summary>
        /// True when the linked break has a null or empty IdAbastecimento;
        /// IsCriadoPorPerdaComunicacao applies exactly the same test.
        /// </summary>
        public virtual bool PorQuebraContinuidadeComPerdaComunicacao
        {
            get
            {
                return String.IsNullOrEmpty(QuebraContinuidadeEncerrante.IdAbastecimento);
            }
        }

        public virtual DescontinuidadeEncerrante SetarVerificadoRemanescente()
        {
            VerificadoRemanescente = true;
            return this;
        }

        public virtual bool IsCriadoPorPerdaComunicacao
        {
            get
            {
                return String.IsNullOrEmpty(QuebraContinuidadeEncerrante.IdAbastecimento);
            }
        }

        /// <summary>
        /// The tolerance is exclusive: with EncerranteFinal 1000.00, an initial value of 1000.05
        /// gives -0.05 and returns false, while 1000.06 gives -0.06 and returns true.
        /// </summary>
        public virtual bool VerificarExistenciaDiferencaEncerranteFinalComProximoEncerrante(decimal encerranteInicial)
        {
            var diferenca = QuebraContinuidadeEncerrante.EncerranteFinal - encerranteInicial;

            return diferenca < -0.05m || diferenca > 0.05m;
        }
    }
}
