/*
 * Holds a profile: its description, restrictions, system, editable flag and ECF list, plus helpers
 * to replace the restrictions and clear the identifier. Every reference-typed getter swaps an
 * unset field for an empty string, an empty list or a SistemaDtoNull, so reads never yield null.
 * PerfilDtoNull fixes every value to its empty or zero form.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Main.Dto.Cadastros.Usuarios
{
  [KnownType(typeof(PerfilDtoNull))]
  public class PerfilDto : EntityDto, IHybridObject
  {
    #region Propriedades

    private string descricao;

    public virtual string Descricao
    {
      get { return descricao ?? String.Empty; }
      set
      {
        if (value == null) throw new ArgumentNullException("value");
        descricao = value;
      }
    }

    private IEnumerable<RestricaoDto> restricoes;

    public virtual IEnumerable<RestricaoDto> Restricoes
    {
      // When unset, a new empty list is built on each read, so items added to the returned list
      // are not kept.
      get { return restricoes ?? new List<RestricaoDtoNull>(); }
      set
      {
        if (value == null) throw new ArgumentNullException("value");
        restricoes = value;
      }
    }

    private SistemaDto sistema;

    public virtual SistemaDto Sistema
    {
      // Returns a fresh SistemaDtoNull on each read while unset, so two reads do not give the same
      // instance.
      get { return sistema ?? new SistemaDtoNull(); }
      set
      {
        if (value == null) throw new ArgumentNullException("value");
        sistema = value;
      }
    }

    public virtual Boolean Editavel { get; set; }

    private IEnumerable<EcfDto> ecfs;

    public virtual IEnumerable<EcfDto> Ecfs
    {
      get { return ecfs ?? new List<EcfDtoNull>(); }
      set
      {
        if (value == null) throw new ArgumentNullException("value");
        ecfs = value;
      }
    }

    #endregion

    #region Métodos

    /// <summary>
    /// Replaces the whole restriction set, it does not append to it; a null argument throws before
    /// anything is assigned.
    /// </summary>
    public void AdicionarRestricoes(IEnumerable<RestricaoDto> restricoesDto)
    {
      if (restricoesDto == null) throw new ArgumentNullException("restricoesDto");
      Restricoes = restricoesDto ?? new List<RestricaoDtoNull>();
    }

    /// <summary>
    /// Clears only Id, leaving description, restrictions, system, ECFs and flags as they were.
    /// </summary>
    public void Duplicar()
    {
      Id = String.Empty;
    }

    #endregion
  }

  public class PerfilDtoNull : PerfilDto
  {
    #region Propriedades

    public override String Descricao
    {
      get { return String.Empty; }
    }

    public override IEnumerable<RestricaoDto> Restricoes
    {
      get { return new List<RestricaoDtoNull>(); }
    }

    public override SistemaDto Sistema
    {
      get { return new SistemaDtoNull(); }
    }

    public override string Id
    {
      get { return string.Empty; }
    }

    public override DateTime DataInclusao
    {
      get { return DateTime.MinValue; }
    }

    public override TimeSpan Versao
    {
      get { return TimeSpan.Zero; }
    }

    public override Boolean Ativo
    {
      get { return false; }
    }

    public override Boolean Editavel
    {
      get { return false; }
    }

    public override IEnumerable<EcfDto> Ecfs
    {
      get { return new List<EcfDtoNull>(); }
    }

    #endregion
  }
}
