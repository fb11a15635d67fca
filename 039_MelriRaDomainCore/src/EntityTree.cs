namespace MelriRa.Domain.Core
{
  using MelriRa.Infrastructure.Crosscutting.Helper;
  using MelriRa.Infrastructure.Data.Core.Interfaces;
  using MongoDB.Bson;
  using System.Collections.Generic;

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
  }
}
