/*
 * Holds one labor cost setting per company: percentage of unproductive hours, paid rest days, an
 * hour and a minute value, and the owning company's ObjectId. The entity is tagged for the
 * "MaosObra" collection and indexed on that company reference. Values come in through the
 * constructor; the protected setters stop outside code from changing them later. MaoObraFactory
 * gathers the same values through chained calls, keeping the company reference as a string. When
 * Criar runs, it parses that string into an ObjectId and passes everything, with the factory's Id,
 * to the full constructor.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;
using System.Runtime.CompilerServices;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.MaosObra
{
    [CollectionName("MaosObra")]
    public class MaoObra : EntityBase, IEntityEmpresa
    {
        #region Atributos

        private decimal percentualHorasImprodutivas;
        private int diasDescansoRemunerado;
        private int hora;
        private int minuto;
        /// <summary>
        /// ObjectId of the owning company; it is the only member with an Index attribute, so
        /// lookups by company go through it.
        /// </summary>
        private ObjectId empresaReferencia;

        #endregion

        #region Construtores

        /// <summary>
        /// Leaves every field at its default: zero for the numbers and an empty ObjectId for the
        /// company reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MaoObra()
        {
        }

        /// <summary>
        /// Assigns through the protected setters, so an override in a subclass also runs during
        /// construction. When id is omitted it is default(ObjectId), and that is what gets stored.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public MaoObra(decimal percentualHorasImprodutivas, int diasDescansoRemunerado, int hora, int minuto, ObjectId empresaReferencia, ObjectId id = default(ObjectId))
        {
            this.PercentualHorasImprodutivas = percentualHorasImprodutivas;
            this.DiasDescansoRemunerado = diasDescansoRemunerado;
            this.Hora = hora;
            this.Minuto = minuto;
            this.EmpresaReferencia = empresaReferencia;
            this.Id = id;
        }

        #endregion Construtores

        #region Propriedades

        /// <summary>
        /// Hora and Minuto below are stored as given, with no range check, so values like 25 or 75
        /// pass through unchanged.
        /// </summary>
        public virtual decimal PercentualHorasImprodutivas {[MethodImpl(MethodImplOptions.NoInlining)]get { return this.percentualHorasImprodutivas; } [MethodImpl(MethodImplOptions.NoInlining)]protected set { this.percentualHorasImprodutivas = value; } }

        public virtual int DiasDescansoRemunerado {[MethodImpl(MethodImplOptions.NoInlining)]get { return this.diasDescansoRemunerado; } [MethodImpl(MethodImplOptions.NoInlining)]protected set { this.diasDescansoRemunerado = value; } }

        public virtual int Hora {[MethodImpl(MethodImplOptions.NoInlining)]get { return this.hora; } [MethodImpl(MethodImplOptions.NoInlining)]protected set { this.hora = value; } }

        public virtual int Minuto {[MethodImpl(MethodImplOptions.NoInlining)]get { return this.minuto; } [MethodImpl(MethodImplOptions.NoInlining)]protected set { this.minuto = value; } }

        [Index("EmpresaReferencia")]
        public virtual ObjectId EmpresaReferencia {[MethodImpl(MethodImplOptions.NoInlining)]get { return this.empresaReferencia; } [MethodImpl(MethodImplOptions.NoInlining)]protected set { this.empresaReferencia = value; } }

        #endregion Propriedades
    }
}
namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.MaosObra {
    /// <summary>
    /// Each Setar method stores one value and returns the same instance, so calls chain, e.g.
    /// SetarHora(8).SetarMinuto(30).Criar(). Unset fields stay at their defaults.
    /// </summary>
    public class MaoObraFactory : FactoryEntityBase<MaoObraFactory> {
        private int diasDescansoRemunerado;
        /// <summary>
        /// Kept as text and only converted to an ObjectId inside Criar.
        /// </summary>
        private string empresaReferencia;
        private int hora;
        private int minuto;
        private decimal percentualHorasImprodutivas;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual MaoObraFactory SetarPercentualHorasImprodutivas(decimal percentualHorasImprodutivas) {
            this.percentualHorasImprodutivas = percentualHorasImprodutivas;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual MaoObraFactory SetarDiasDescansoRemunerado(int diasDescansoRemunerado) {
            this.diasDescansoRemunerado = diasDescansoRemunerado;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual MaoObraFactory SetarHora(int hora) {
            this.hora = hora;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual MaoObraFactory SetarMinuto(int minuto) {
            this.minuto = minuto;

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual MaoObraFactory SetarEmpresaReferencia(string empresaReferencia) {
            this.empresaReferencia = empresaReferencia;

            return this;
        }

        /// <summary>
        /// Can be called more than once. Each call builds a new MaoObra from the factory's current
        /// values.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public virtual MaoObra Criar() {
            // Id comes from FactoryEntityBase. The constructor's argument order must match, since
            // three of the values are ints.
            return new MaoObra(this.percentualHorasImprodutivas, this.diasDescansoRemunerado, this.hora, this.minuto, HelperObjectId.TryParseReferencia(this.empresaReferencia), this.Id);
        }
    }
}
