/*
 * Defines a price-cost calculation entity stored in the CalculosPrecoCusto collection, made of a
 * description and a set of constituents. The constructor asserts a description of at least one
 * character, at least one constituent and no two constituents sharing a Codigo. A static class
 * alongside it supplies a fixed Id and a default description.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.CalculosPrecoCusto;

[CollectionName("CalculosPrecoCusto")]
public class CalculoPrecoCusto : Entity
{
    public CalculoPrecoCusto()
    {
        //ALTERAR MÉTODO CRIAR() SE CONSTRUTOR FOR ALTERADO
    }

    /// <summary>
    /// ativo, versao and id go to the Entity base, and the factory's Criar calls this constructor
    /// with its own values for them.
    /// </summary>
    public CalculoPrecoCusto(string descricao, IEnumerable<IConstituidor> constituidores, bool ativo = true, TimeSpan versao = new TimeSpan(), ObjectId id = default)
        : base(ativo, versao, id)
    {
        var constituidoresList = constituidores.ToListEmptyWhenNull();

        AssertionConcern.AssertArgumentLength(descricao, 1, Int32.MaxValue, string.Format(Messages.exception_Invalido, nameof(Descricao), GetType().Name));
        AssertionConcern.AssertArgumentTrue(constituidoresList.Any(), string.Format(Messages.exception_Invalido, nameof(constituidores), GetType().Name));
        // Groups the constituents by Codigo. Codes A, B, A form a group A with count 2, so the
        // assertion fails.
        AssertionConcern.AssertArgumentFalse(constituidoresList.GroupBy(c => c.Codigo).Any(c => c.Count() > 1), string.Format(Messages.exception_Invalido, nameof(constituidores), GetType().Name));

        Descricao = descricao;
        // Split with no arguments breaks on whitespace, so "Custo padrão" passes the terms "Custo"
        // and "padrão" to the search information.
        AdicionarInformacaoPesquisa(descricao.Split());
        Constituidores = constituidoresList;
    }

    public virtual string Descricao { get; protected set; }

    public virtual IEnumerable<IConstituidor> Constituidores { get; protected set; }
}

public static class CalculoPrecoCustoTodosConstituidoresSelecionados
{
    /// <summary>
    /// Id do cálculo fixo
    /// </summary>
    public static ObjectId Id => ObjectId.Parse("507f1f77bcf86cd799439011");

    /// <summary>
    /// Descrição padrão do cálculo sem constituidores selecionados
    /// </summary>
    public static string Descricao => "Custo padrão";
}
