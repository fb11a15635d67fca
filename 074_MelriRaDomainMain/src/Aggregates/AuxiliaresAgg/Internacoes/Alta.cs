/*
 * Holds one record of a veterinarian's ObjectId reference, a date and time, a report text and a
 * user name. Values come in only through the four-argument constructor, which AltaFactory calls in
 * its Criar method, or through a subclass, because every setter is protected. The parameterless
 * constructor leaves all four values at their defaults. Nothing is validated, so null or empty
 * strings are stored as given.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Internacoes
{
    using MongoDB.Bson;
    using System;
    using System.Runtime.CompilerServices;

    ///////////
    /// <summary>
    /// Implementação de Alta
    /// </summary>
    ///
    ///////////
    public class Alta
    {
        /// <summary>
        /// ObjectId is a value type, so this field is never null; after the parameterless
        /// constructor it holds default(ObjectId).
        /// </summary>
        private ObjectId veterinarioReferencia;
        /// <summary>
        /// A DateTime struct, so it equals DateTime.MinValue when the empty constructor is used or
        /// the factory's SetarDataHora was never called.
        /// </summary>
        private DateTime dataHora;
        /// <summary>
        /// May be null: neither the constructor nor the setter checks the value.
        /// </summary>
        private string relatorio;
        private string usuario;

        ///////////
        /// <summary>
        /// contrutor
        /// </summary>
        ///
        ///////////
        /// <param name="veterinarioReferencia">Reference do Veterinario.</param>
        /// <param name="dataHora">Data e hora da alta.</param>
        /// <param name="relatorio">Relatorio de alta.</param>
        /// <param name="usuario">Nome do usuario.</param>
        ///
        ///////////
        /// <returns></returns>
        ///
        ///////////
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Alta(ObjectId veterinarioReferencia, DateTime dataHora, string relatorio, string usuario)
        {
            // Assignments go through the virtual property setters rather than the fields, so a
            // subclass that overrides a setter has its override run here, before that subclass's
            // own constructor body.
            this.VeterinarioReferencia = veterinarioReferencia;
            this.DataHora = dataHora;
            this.Relatorio = relatorio;
            this.Usuario = usuario;
        }

        ///////////
        /// <summary>
        /// contrutor vazio
        /// </summary>
        ///
        ///////////
        [MethodImpl(MethodImplOptions.NoInlining)]
        public Alta()
        {
        }

        ///////////
        /// <summary>
        /// Propriedade de Reference do Veterinario
        /// </summary>
        ///
        ///////////
        public virtual ObjectId VeterinarioReferencia
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.veterinarioReferencia;
            }

            // The protected setter means code outside this class and its subclasses can read
            // VeterinarioReferencia but cannot change it after construction.
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                this.veterinarioReferencia = value;
            }
        }

        ///////////
        /// <summary>
        /// Propriedade de DataHora
        /// </summary>
        ///
        ///////////
        public virtual DateTime DataHora
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.dataHora;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                this.dataHora = value;
            }
        }

        ///////////
        /// <summary>
        /// Propriedade de Relatorio
        /// </summary>
        ///
        ///////////
        public virtual string Relatorio
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.relatorio;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                this.relatorio = value;
            }
        }

        ///////////
        /// <summary>
        /// Propriedade de Usuario
        /// </summary>
        ///
        ///////////
        public virtual string Usuario
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this.usuario;
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                this.usuario = value;
            }
        }
    }
}
