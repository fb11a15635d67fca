using System;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;

using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Validation;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.EstoquesFisico
{
    /// <summary>
    /// EstoqueFisico
    /// </summary>
    [CollectionNameAttribute("EstoquesFisicos")]
    public class EstoqueFisico : Entity, IEntityEmpresa
    {
        /// <summary>
        ///     Domain Entity EstoqueFisico 
        /// </summary>
        /// <param name="descricao">Nome do estoque</param>
        /// <param name="empresaReferencia">Id da empresa proprietária</param>
        /// <param name="ativo">Se estará disponivel para uso</param>
        /// <param name="versao">Controle de conflito para operações no servidor</param>
        /// <param name="id">Chave primária no banco de dados</param>
        public EstoqueFisico(string descricao, ObjectId empresaReferencia, bool ativo = true, TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId))
            : base(ativo, versao, id)
        {
            // Rejects an empty description before any property is set, so a stock built through
            // this constructor always has at least one character of description.
            AssertionConcern.AssertArgumentLength(
                descricao,
                1,
                int.MaxValue,
                string.Format(Messages.exception_Invalido, "Descricao", this.GetType().Name));
            Descricao = descricao;
            // The company identifier is stored as given; this constructor does not check it.
            EmpresaReferencia = empresaReferencia;
        }


        #region Property: Descricao
        /// <summary>
        /// Descrição do Estoque
        /// </summary>
        public virtual string Descricao { get; protected set; }
        #endregion

        #region Property: EmpresaReferencia
        /// <summary>
        /// EmpresaReferencia
        /// </summary>
        public virtual ObjectId EmpresaReferencia { get; protected set; }
        #endregion

        /// <summary>
        /// Ctor mongodb
        /// </summary>
        public EstoqueFisico()
        {
        }
    }
}
