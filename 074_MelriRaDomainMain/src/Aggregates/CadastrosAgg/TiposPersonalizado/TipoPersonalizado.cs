/*
 * Entity persisted in the TiposPersonalizado MongoDB collection that defines a user-created field
 * type: a description, an ITipoValor value kind and an optional module code. The constructor
 * validates input, resolves the value kind from a numeric code and registers the description words
 * as search terms. Because it implements ISupportInitialize, the driver calls EndInit after
 * deserialization. EndInit lifts a nested Modulo.Codigo element into CodigoModulo.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Model.TiposValor;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using Resources = MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TiposPersonalizado
{
    [CollectionName("TiposPersonalizado")]
    public class TipoPersonalizado : Entity, ISupportInitialize
    {
        #region Properties

        public virtual string Descricao
        {
            get;
            protected set;
        }

        /// <summary>
        /// Value kind chosen at construction. The Is* checks below test its runtime class.
        /// </summary>
        public virtual ITipoValor TipoValor
        {
            get;
            protected set;
        }

        public virtual bool IsDataHora()
        {
            return this.TipoValor is DataHora;
        }

        public virtual bool IsTexto()
        {
            return this.TipoValor is Texto;
        }

        public virtual bool IsNumerico()
        {
            return this.TipoValor is Numerico;
        }

        public virtual bool IsInteiro()
        {
            return this.TipoValor is Inteiro;
        }

        public virtual bool IsBooleano()
        {
            return this.TipoValor is Booleano;
        }

        /// <summary>
        /// A value of 0 means the type belongs to no module. TipoPersonalizadoModulo sets a
        /// positive code.
        /// </summary>
        public virtual int CodigoModulo
        {
            get;
            protected set;
        }

        /// <summary>
        /// A plain int-to-enum cast, so a code with no matching enum member still yields a value
        /// rather than failing.
        /// </summary>
        public virtual ModuloTipoPersonalizado ModuloTipoPersonalizado
        {
            get { return (ModuloTipoPersonalizado) this.CodigoModulo; }
        }

        /// <summary>
        /// Collects document fields that have no mapped property. EndInit reads the Modulo entry
        /// from here.
        /// </summary>
        [BsonExtraElements]
        public virtual IDictionary<string, object> ExtraElements { get; set; }

        #endregion

        #region Methods

        public virtual void BeginInit()
        {
        }

        /// <summary>
        /// Runs after deserialization has filled the properties and ExtraElements.
        /// </summary>
        public virtual void EndInit()
        {
            object modulo;
            object codigo;

            if (this.ExtraElements != null)
            {
                if (this.ExtraElements.TryGetValue("Modulo", out modulo))
                {
                    // Removing the entry keeps it out of ExtraElements, so it is not written back
                    // when the entity is saved.
                    this.ExtraElements.Remove("Modulo");
                    ((IDictionary<string, object>) modulo).TryGetValue("Codigo", out codigo);

                    // A CodigoModulo already read from the document wins. The nested code is used
                    // only when the mapped value is still 0.
                    if (this.CodigoModulo == 0)
                        this.CodigoModulo = (int) codigo;
                }
            }
        }

        #endregion

        #region Constructors

        public TipoPersonalizado()
        {
        }

        public TipoPersonalizado(string descricao, int codigoTipoValor, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId))
        {
            // Sets the active flag, version and id first, so they are in place before the argument
            // checks run.
            base.SetAtivo(ativo, versao, id);

            // The description must have at least one character.
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue,
                string.Format(Resources.Messages.exception_Invalido, nameof(Descricao), this.GetType().Name));
            // The value-kind code must be 1 or greater, so 0 and negatives are rejected.
            AssertionConcern.AssertArgumentRange(codigoTipoValor, 1, int.MaxValue,
                string.Format(Resources.Messages.exception_Invalido, nameof(TipoValor), this.GetType().Name));

            this.Descricao = descricao;
            this.TipoValor = TiposValor.ObterTipoValorPorCodigo(codigoTipoValor);

            // Split() with no arguments splits on whitespace, so "Conta Corrente" adds the terms
            // "Conta" and "Corrente".
            this.AdicionarInformacaoPesquisa(this.Descricao.Split());

            // Starts without a module. The module subclass overwrites this after the base
            // constructor returns.
            this.CodigoModulo = 0;
        }

        #endregion
    }
}
