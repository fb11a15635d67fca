using System;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.FasesProducao
{
    /// <summary>
    /// Entities of this type are stored in the "FasesProducao" collection; renaming this string
    /// points reads and writes at a different collection.
    /// </summary>
    [CollectionNameAttribute("FasesProducao")]
    public class FaseProducao : Entity
    {
        /// <summary>
        /// Backing field for Descricao; the parameterless constructor leaves it unset when MongoDB
        /// fills the object.
        /// </summary>
        private string _descricao;

        /// <summary>
        /// Fases de produção
        /// </summary>
        /// <param name="descricao">Descricao da fase de produção</param>
        /// <param name="ativo"> Indica se estará disponivel para uso</param>
        /// <param name="versao">Controle de conflito para operações no servidor</param>
        /// <param name="id">Chave primária no banco de dados</param>
        public FaseProducao(string descricao, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId))
            : base(ativo, versao, id)
        {
            // Rejects a description shorter than one character, so an empty description never
            // reaches a constructed entity; the message names the field and the concrete type.
            AssertionConcern.AssertArgumentLength(
                descricao,
                1,
                int.MaxValue,
                string.Format(Messages.exception_Invalido, "Descricao", this.GetType().Name));
            // Assigned only after the length check, so a rejected description is never stored.
            Descricao = descricao;
        }

        #region Propriedade: Descricao

        /// <summary>
        /// Descricao da fase de produção
        /// obrigatório
        /// </summary>
        public virtual string Descricao
        {
            // The accessors are kept out of inlining, so the getter and setter stay real method
            // calls.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            get
            {
                return _descricao;
            }

            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
            protected set
            {
                _descricao = value;
            }
        }
        #endregion

        /// <summary>
        /// Construtor criado para mapear do MongoDb para Aggregates.IndustriasAgg.FasesProducao.FaseProducao
        /// </summary>
        public FaseProducao()
        {
        }
    }
}
