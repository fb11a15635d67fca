/*
 * Defines the freight record stored in the Fretes collection. It holds a description, a value and
 * the owning company's ObjectId. The checking constructor is the one FreteFactory.Criar calls, and
 * a bare constructor sets none of these.
 */
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Fretes
{
    /// <summary>
    /// Representação de uma entidade do domínio de frete
    /// </summary>
    [CollectionName("Fretes")]
    public class Frete : Entity, IEntityEmpresa
    {
        public Frete(string descricao, decimal valor, ObjectId empresaReferencia, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = new ObjectId())
            : base(ativo, versao, id)
        {
            // Descricao must have a length of at least 1. This check runs before the Split call
            // below, which cannot work on a null string.
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Descricao", this.GetType().Name));
            Descricao = descricao;

            Valor = valor;

            AssertionConcern.AssertArgumentFalse(HelperObjectId.IsDefaultOrEmpty(empresaReferencia), string.Format(Messages.exception_Invalido, "Emitente", this.GetType().Name));
            EmpresaReferencia = empresaReferencia;

            // Split() with no arguments breaks on whitespace, so "Frete expresso" adds the terms
            // "Frete" and "expresso". Two adjacent spaces also give an empty term.
            AdicionarInformacaoPesquisa(this.Descricao.Split());
        }

        public virtual string Descricao { get; protected set; }

        public virtual decimal Valor { get; protected set; }

        public virtual ObjectId EmpresaReferencia { get; protected set; }

        public Frete()
            : base()
        {

        }
    }
}
