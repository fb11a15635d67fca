/*
 * Gathers a return record: its items, the Empresa person, referenced movements, and the Credito,
 * NotaDevolucao, Cancelamento, AjusteEstoqueMei and HistoricoDavDevolvido sub-records. Every
 * reference property starts as an empty string, an empty sequence or a Null subclass, and its
 * setter throws ArgumentNullException on null. Consumers can therefore chain reads such as
 * Credito.NomeUsuario without null checks. Total and TotalGerarCredito are recomputed from Itens
 * on every read, and PossuiTotalBruto is derived from the second sum.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
    /// <summary>
    /// Registers DevolucaoDtoNull as a known subtype for data contract serialization.
    /// </summary>
    [KnownType(typeof (DevolucaoDtoNull))]
    public class DevolucaoDto : EntityDto
    {
        /// <summary>
        /// DateTime is a value type, so an unset emission time shows up as DateTime.MinValue rather
        /// than null.
        /// </summary>
        public virtual DateTime MovimentacaoDataHoraEmissao { get; set; } = DateTime.MinValue;

    /// <summary>
    /// Starts as an empty sequence, so Total and TotalGerarCredito return 0 until items are
    /// assigned.
    /// </summary>
    public virtual IEnumerable<ItemDevolucaoDto> Itens
    {
      get { return _Itens; }
      set
      {
        if (value == null)
        {
          throw new ArgumentNullException(nameof (value), "Cannot set the value of property '" + nameof (Itens) + "' to null.");
        }
        _Itens = value;
      }
    }

    public virtual PessoaDto Empresa
    {
      get { return _Empresa; }
      set
      {
        // The cast to object makes this a pure reference check that bypasses any == operator
        // PessoaDto might overload. A PessoaDtoNull instance passes it.
        if ((object) value == null)
        {
          throw new ArgumentNullException(nameof (value), "Cannot set the value of property '" + nameof (Empresa) + "' to null.");
        }
        _Empresa = value;
      }
    }

    /// <summary>
    /// Holds several references, while MovimentacaoReferencia holds one. The two are set
    /// independently, and nothing here keeps them consistent.
    /// </summary>
    public virtual IEnumerable<string> MovimentacoesReferencia
    {
      get { return _MovimentacoesReferencia; }
      set
      {
        if (value == null)
        {
          throw new ArgumentNullException(nameof (value), "Cannot set the value of property '" + nameof (MovimentacoesReferencia) + "' to null.");
        }
        _MovimentacoesReferencia = value;
      }
    }

    public virtual string MovimentacaoReferencia
    {
      get { return _MovimentacaoReferencia; }
      set
      {
        if (value == null)
        {
          throw new ArgumentNullException(nameof (value), "Cannot set the value of property '" + nameof (MovimentacaoReferencia) + "' to null.");
        }
        _MovimentacaoReferencia = value;
      }
    }

    public virtual string MovimentacaoDescricao
    {
      get { return _MovimentacaoDescricao; }
      set
      {
        if (value == null)
        {
          throw new ArgumentNullException(nameof (value), "Cannot set the value of property '" + nameof (MovimentacaoDescricao) + "' to null.");
        }
        _MovimentacaoDescricao = value;
      }
    }

    /// <summary>
    /// Null is rejected; to mark that no credit exists, assign a CreditoDevolucaoDtoNull instead.
    /// </summary>
    public virtual CreditoDevolucaoDto Credito
    {
      get { return _Credito; }
      set
      {
        if (value == null)
        {
          throw new ArgumentNullException(nameof (value), "Cannot set the value of property '" + nameof (Credito) + "' to null.");
        }
        _Credito = value;
      }
    }

    public virtual NotaDevolucaoDto NotaDevolucao
    {
      get { return _NotaDevolucao; }
      set
      {
        if (value == null)
        {
          throw new ArgumentNullException(nameof (value), "Cannot set the value of property '" + nameof (NotaDevolucao) + "' to null.");
        }
        _NotaDevolucao = value;
      }
    }

    public virtual CancelamentoDevolucaoDto Cancelamento
    {
      get { return _Cancelamento; }
      set
      {
        if (value == null)
        {
          throw new ArgumentNullException(nameof (value), "Cannot set the value of property '" + nameof (Cancelamento) + "' to null.");
        }
        _Cancelamento = value;
      }
    }

    public virtual AjusteEstoqueMeiDto AjusteEstoqueMei
    {
      get { return _AjusteEstoqueMei; }
      set
      {
        if (value == null)
        {
          throw new ArgumentNullException(nameof (value), "Cannot set the value of property '" + nameof (AjusteEstoqueMei) + "' to null.");
        }
        _AjusteEstoqueMei = value;
      }
    }

    public virtual HistoricoDavDevolvidoDto HistoricoDavDevolvido
    {
      get { return _HistoricoDavDevolvido; }
      set
      {
        if (value == null)
        {
          throw new ArgumentNullException(nameof (value),
            "Cannot set the value of property '" + nameof (HistoricoDavDevolvido) + "' to null.");
        }
        _HistoricoDavDevolvido = value;
      }
    }

    public virtual string PessoaNome
    {
      get { return _PessoaNome; }
      set
      {
        if (value == null)
        {
          throw new ArgumentNullException(nameof (value), "Cannot set the value of property '" + nameof (PessoaNome) + "' to null.");
        }
        _PessoaNome = value;
      }
    }

    public virtual string PessoaDocumento
    {
      get { return _PessoaDocumento; }
      set
      {
        if (value == null)
        {
          throw new ArgumentNullException(nameof (value), "Cannot set the value of property '" + nameof (PessoaDocumento) + "' to null.");
        }
        _PessoaDocumento = value;
      }
    }

    public virtual string PessoaReferencia
    {
      get { return _PessoaReferencia; }
      set
      {
        if (value == null)
        {
          throw new ArgumentNullException(nameof (value), "Cannot set the value of property '" + nameof (PessoaReferencia) + "' to null.");
        }
        _PessoaReferencia = value;
      }
    }

    public virtual string NomeUsuario
    {
      get { return _NomeUsuario; }
      set
      {
        if (value == null)
        {
          throw new ArgumentNullException(nameof (value), "Cannot set the value of property '" + nameof (NomeUsuario) + "' to null.");
        }
        _NomeUsuario = value;
      }
    }

    public virtual bool Cancelado { get; set; }

    public virtual int TipoDevolucao { get; set; }

    /// <summary>
    /// True only when TipoDevolucao equals 1. Any other value, including the default 0, gives
    /// false.
    /// </summary>
    public virtual bool IsDevolucaoDav
    {
      get { return this.TipoDevolucao.Equals(1); }
    }

    /// <summary>
    /// Sums each item's Total by enumerating Itens on every read, so a deferred query assigned to
    /// Itens is re-run each time. An empty sequence gives 0. The property is not virtual, so
    /// subclasses cannot replace it.
    /// </summary>
    public decimal Total
    {
      get { return this.Itens.Sum(x => x.Total); }
    }

        /// <summary>
        /// Follows the same pattern over each item's TotalGerarCredito; for example, items of 30.00
        /// and 20.00 give 50.00.
        /// </summary>
        public decimal TotalGerarCredito
        {
            get { return this.Itens.Sum(x => x.TotalGerarCredito); }
        }

        /// <summary>
        /// True only for a strictly positive credit total. For example, items of 10 and -10 sum to
        /// 0, so this gives false.
        /// </summary>
        public bool PossuiTotalBruto
        {
            get => TotalGerarCredito > 0;
        }

    /// <summary>
    /// These initial values are what the getters return until a setter runs, and because every
    /// setter rejects null, none of these fields is ever null.
    /// </summary>
    private IEnumerable<ItemDevolucaoDto> _Itens = Enumerable.Empty<ItemDevolucaoDto>();
    /// <summary>
    /// Null objects stand in for absent sub-records, so a chained read like Cancelamento.DataHora
    /// returns DateTime.MinValue instead of throwing.
    /// </summary>
    private PessoaDto _Empresa = new PessoaDtoNull();
    private IEnumerable<string> _MovimentacoesReferencia = Enumerable.Empty<string>();
    private string _MovimentacaoReferencia = string.Empty;
    private string _MovimentacaoDescricao = string.Empty;
    private CreditoDevolucaoDto _Credito = new CreditoDevolucaoDtoNull();
    private NotaDevolucaoDto _NotaDevolucao = new NotaDevolucaoDtoNull();
    private CancelamentoDevolucaoDto _Cancelamento = new CancelamentoDevolucaoDtoNull();
    private AjusteEstoqueMeiDto _AjusteEstoqueMei = new AjusteEstoqueMeiDtoNull();
    private HistoricoDavDevolvidoDto _HistoricoDavDevolvido = new HistoricoDavDevolvidoDtoNull();
    private string _PessoaNome = string.Empty;
    private string _PessoaDocumento = string.Empty;
    private string _PessoaReferencia = string.Empty;
    private string _NomeUsuario = string.Empty;
  }
}
