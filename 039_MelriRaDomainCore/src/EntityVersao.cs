namespace MelriRa.Domain.Core
{
  using MelriRa.Infrastructure.Data.Core.Interfaces;
  using MongoDB.Bson;
  using System;

  /// <summary>
  /// Auxilia na validação para atualização
  /// </summary>
  public abstract class EntityVersao : EntityBase, IEntityVersao
  {
    #region prop

    private TimeSpan _versao;
    /// <summary>
    /// representa a versão da entidade que será usada para anular um efeito adverso no comportamento de updates
    /// </summary>
    public virtual TimeSpan Versao { get => _versao; protected set => _versao = value; }
    #endregion

    /// <summary>
    /// Auxilia na validação para atualização
    /// </summary>
    protected EntityVersao(TimeSpan versao = default(TimeSpan), ObjectId id = default(ObjectId)) : base(id)
    {
      // A default (zero) TimeSpan means "not supplied"; the current local time in ticks becomes
      // the version, so a new entity never carries zero.
      Versao = versao.Equals(default(TimeSpan)) ? TimeSpan.FromTicks(System.DateTime.Now.Ticks) : versao;
    }

    /// <summary>
    /// Leaves Versao at zero; only the protected constructor or AtualizarVersao stamp a time.
    /// </summary>
    public EntityVersao()
    {
    }

    /// <summary>
    /// Atualiza a versão da entidade
    /// </summary>
    public virtual void AtualizarVersao(TimeSpan versao = default(TimeSpan))
    {
      // necessário para atualização tratar se a versao passou ou não em branco colocando assim o DateTime.now
      Versao = versao.Equals(default(TimeSpan)) ? TimeSpan.FromTicks(System.DateTime.Now.Ticks) : versao;
    }

    /// <summary>
    /// Optimistic concurrency check: the stored copy must carry the same version as this instance,
    /// or another connection changed it first.
    /// </summary>
    public virtual void TestarVersao(IEntityVersao entity)
    {
      // A null entity passes silently, so a record not found in storage never raises the conflict.
      if (entity != null && entity.Versao != this.Versao)
        throw new Exception("Objeto atualizado por outra conexão");
    }
  }
}
