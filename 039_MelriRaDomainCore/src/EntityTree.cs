namespace MelriRa.Domain.Core
{
  using MelriRa.Infrastructure.Crosscutting.Helper;
  using MelriRa.Infrastructure.Data.Core.Interfaces;
  using MongoDB.Bson;
  using System;
  using System.Collections.Generic;
  using System.Linq;

  public abstract partial class EntityTree<T> : Entity, IEntityTree where T : EntityTree<T>
  {
    #region prop
    private List<T> _branches;
    private IEnumerable<string> _codigosUnico;
    private string _descricao;
    private string _codigoUnicoAntecessor;
    private string _codigoUnico;
    protected IEnumerable<IItemEntityTreeValor> _itens;

    /// <summary>
    /// descrição do grupo, exemplo - Mês: Abril
    /// </summary>
    public virtual string Descricao { get => _descricao; protected set => _descricao = value; }
    /// <summary>
    /// propriedade usada somente na construção da árvore
    /// </summary>
    public virtual string CodigoUnicoAntecessor { get => _codigoUnicoAntecessor; protected set => _codigoUnicoAntecessor = value; }
    /// <summary>
    /// Gerado automaticamente na implementação da interface IEntityTree
    /// </summary>
    public virtual string CodigoUnico { get => _codigoUnico; protected set => _codigoUnico = value; }
    /// <summary>
    /// ramificações
    /// </summary>
    public virtual IEnumerable<T> Branches { get => _branches; protected set => _branches = value.ToListEmptyWhenNull(); }
    /// <summary>
    /// Valor de todos os filhos
    /// </summary>
    public virtual IEnumerable<string> CodigosUnico { get => _codigosUnico; protected set => _codigosUnico = value; }
    /// <summary>
    /// Valor para ser apresentado na dre
    /// </summary>
    public virtual decimal ValorVisivelDre => Valor;
    #endregion

    /// <summary>
    /// <para> define da propriedade Codigo </para>
    /// <para> define da codigo unico para builders </para>
    /// </summary>
    private T InicioBuildForNivelInferior(string codigoUnicoAntecessor)
    {
      // Stays null when no branch has CodigoUnico "0"; callers must handle a null result.
      var branchInicial = default(T);

      // Assumes _branches is non-null; the Branches setter turns a null assignment into an empty
      // list, so this holds once Branches was set.
      for (var i = 0; i < _branches.Count; i++)
      {
        // The check runs before SetarCodigoUnico, so it reads the code the branch had on entry;
        // after this loop no branch keeps "0".
        if (_branches[i].CodigoUnico == "0")
          branchInicial = _branches[i];
        // Codes are positional and 1-based: with antecessor "1.2", the third branch gets "1.2.3".
        // Reordering _branches changes every code below it.
        _branches[i].SetarCodigoUnico($"{codigoUnicoAntecessor}.{i + 1}");
        // Each branch builds its own subtree right after its code is set, so the recursion
        // descends depth-first in list order.
        _branches[i].ContruirHerarquia(codigoUnicoAntecessor);
      }

      return branchInicial;
    }

    private void VerificarValorPainel(bool valor)
    {
      Ativo = valor;
    }

    /// <summary>
    /// Somente para construção da árvore
    /// </summary>
    public EntityTree()
    {
    }

    /// <summary>
    /// A root has no predecessor; a node without branches is on the last level.
    /// </summary>
    public virtual bool IsPrincipal => string.IsNullOrEmpty(CodigoUnicoAntecessor);

    public virtual bool IsUltimoNivel => !_branches.ToListEmptyWhenNull().Any();

    /// <summary>
    /// The node's own movements and those of every node below it.
    /// </summary>
    public virtual decimal Valor => _itens.ToListEmptyWhenNull().Sum(x => x.Valor) + _branches.ToListEmptyWhenNull().Sum(x => x.Valor);

    public virtual IEnumerable<IItemAgrupamento> Itens =>
      _itens.ToListEmptyWhenNull().SelectMany(x => x.Itens.ToListEmptyWhenNull()).Concat(_branches.ToListEmptyWhenNull().SelectMany(x => x.Itens)).ToList();

    protected void Atualizar(string descricao, string codigoUnico, string codigoUnicoAntecessor, bool ativo, TimeSpan versao, ObjectId id)
    {
      Descricao = descricao;
      CodigoUnico = codigoUnico;
      CodigoUnicoAntecessor = codigoUnicoAntecessor;
      Ativo = ativo;
      Versao = versao;
      if (!id.IsDefaultOrEmpty())
        Id = id;
    }

    /// <summary>
    /// Takes the description and the active flag of the given node and returns this one.
    /// </summary>
    public virtual T Atualizar(T entity)
    {
      Descricao = entity.Descricao;
      Ativo = entity.Ativo;
      return (T)this;
    }

    public virtual void SetarCodigoUnico(string codigoUnico)
    {
      CodigoUnico = codigoUnico;
    }

    /// <summary>
    /// Renumbers the branches below this node from its code and records every code of the subtree
    /// in CodigosUnico.
    /// </summary>
    public virtual void ContruirHerarquia(string codigoUnicoAntecessor)
    {
      CodigoUnicoAntecessor = codigoUnicoAntecessor;
      if (_branches == null)
        _branches = new List<T>();

      InicioBuildForNivelInferior(CodigoUnico);
      CodigosUnico = new[] { CodigoUnico }.Concat(_branches.SelectMany(x => x.CodigosUnico.ToListEmptyWhenNull())).ToList();
    }

    /// <summary>
    /// Gives each node of the subtree the movements booked under its code.
    /// </summary>
    public virtual void ProcessarItens(IEnumerable<IItemEntityTreeValor> itens)
    {
      var lista = itens.ToListEmptyWhenNull();
      _itens = lista.Where(x => x.CodigoUnico == CodigoUnico).ToList();
      foreach (var branch in _branches.ToListEmptyWhenNull())
        branch.ProcessarItens(lista);
    }

    /// <summary>
    /// This node and every node below it, each parent before its branches.
    /// </summary>
    public virtual IEnumerable<T> Obter()
    {
      return new[] { (T)this }.Concat(_branches.ToListEmptyWhenNull().SelectMany(x => x.Obter()));
    }

    /// <summary>
    /// The node of the subtree with the given code; null when there is none.
    /// </summary>
    public virtual T Obter(string codigoUnico)
    {
      return Obter().FirstOrDefault(x => x.CodigoUnico == codigoUnico);
    }

    public virtual void DesativarTodos()
    {
      VerificarValorPainel(false);
      foreach (var branch in _branches.ToListEmptyWhenNull())
        branch.DesativarTodos();
    }
  }
}
