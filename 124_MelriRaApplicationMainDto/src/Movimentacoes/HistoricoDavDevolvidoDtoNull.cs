/*
 * Null object for HistoricoDavDevolvidoDto. Every getter returns a fixed empty value, and both
 * sequences are fresh empty enumerables, whatever the inherited setters stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
  public class HistoricoDavDevolvidoDtoNull : HistoricoDavDevolvidoDto
  {
    public override DateTime Data
    {
      get { return DateTime.MinValue; }
    }

    public override string NomeUsuario
    {
      get { return string.Empty; }
    }

    /// <summary>
    /// Returns an empty sequence regardless of assignment, so iterating a missing history yields no
    /// references.
    /// </summary>
    public override IEnumerable<string> MovimentacoesReferencia
    {
      get { return Enumerable.Empty<string>(); }
    }

    public override IEnumerable<ItemDevolucaoDavDto> ItensDevolvidos
    {
      get { return Enumerable.Empty<ItemDevolucaoDavDto>(); }
    }
  }
}
