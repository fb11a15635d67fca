/*
 * Defines an entity holding one description, plus a fluent builder for it. SetarDescricao stores
 * the text, and Criar passes it with the builder's Ativo, Versao and Id into the validating
 * constructor, so a bad description only fails when Criar runs.
 */
using System;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.IndustriasAgg;

namespace MelriRa.Domain.Main.Aggregates.IndustriasAgg.IncidenciasCustoIndireto
{    
    public class IncidenciaCustoIndireto : MelriRa.Domain.Core.Entity
    {
        public IncidenciaCustoIndireto(string descricao, bool ativo = true, TimeSpan versao = new TimeSpan(), MongoDB.Bson.ObjectId id = new MongoDB.Bson.ObjectId())
        {
            // The inherited checks on ativo, versao and id run before Descricao is assigned.
            this.ValidarInstancia(this, ativo, versao, id);
            // The length must be from 1 to int.MaxValue, so an empty string fails with a message
            // naming Descricao and this type.
            MelriRa.Infrastructure.Crosscutting.Validation.AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue,
           string.Format(MelriRa.Domain.Main.Resources.Messages.exception_Invalido, "Descricao", this.GetType().Name));
            this.Descricao = descricao;
        }
        public virtual string Descricao { get; protected set; }
        /// <summary>
        /// Sets no description and only runs the inherited rule checks.
        /// </summary>
        public IncidenciaCustoIndireto()
        {
            this.ValidarRegrasHerdadas();
        }
    }
    ///<summary>
    ///Classe usada apenas para construção de Entidade 
    ///</summary>
    public class IncidenciaCustoIndiretoFactory : FactoryEntityBase<IncidenciaCustoIndiretoFactory>
    {
        private string descricao;
        public virtual IncidenciaCustoIndiretoFactory SetarDescricao(string descricao)
        {
            this.descricao = descricao;
            // Returning this lets setter calls chain before Criar.
            return this;
        }
        public virtual IncidenciaCustoIndireto Criar()
        {
            return new IncidenciaCustoIndireto(
                descricao, Ativo, Versao, Id
            );
        }
    }
}
