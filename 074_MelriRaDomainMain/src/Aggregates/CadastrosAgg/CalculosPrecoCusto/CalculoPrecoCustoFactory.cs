/*
 * Builds CalculoPrecoCusto instances fluently, with each setter returning the factory so calls can
 * be chained. Constituents accumulate in one private list. Criar then hands that list, the
 * description and the inherited Ativo, Versao and Id to the entity constructor, which performs the
 * validation.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.CalculosPrecoCusto;

public class CalculoPrecoCustoFactory : FactoryEntityBase<CalculoPrecoCustoFactory>
{
    public CalculoPrecoCustoFactory()
    {
        //ALTERAR MÉTODO CRIAR() SE CTOR FOR ALTERADO
    }

    public virtual CalculoPrecoCustoFactory SetarDescricao(string descricao)
    {
        this.Descricao = descricao;
        return this;
    }

    public virtual CalculoPrecoCustoFactory AdicionarConstituidor(IConstituidor constituidor)
    {
        // A null constituent is skipped rather than stored.
        if (constituidor is null)
            return this;

        // No duplicate Codigo check happens here; duplicates surface when Criar reaches the entity
        // constructor.
        this._constituidores.Add(constituidor);
        return this;
    }

    public virtual CalculoPrecoCustoFactory AdicionarConstituidores(IEnumerable<IConstituidor> constituidores)
    {
        var constituidoresList = constituidores.ToListEmptyWhenNull();

        if (!constituidoresList.Any())
            return this;

        this._constituidores.AddRange(constituidoresList);
        return this;
    }

    /// <summary>
    /// The list is never cleared, so calling Criar again reuses every constituent added so far.
    /// </summary>
    public virtual CalculoPrecoCusto Criar()
    {
        //CTOR
        var calculoPrecoCusto = new CalculoPrecoCusto(Descricao, this._constituidores, Ativo, Versao, Id);

        return calculoPrecoCusto;
    }

    #region Propriedades
    private string Descricao { get; set; }
    private readonly List<IConstituidor> _constituidores = new List<IConstituidor>();
    #endregion
}
