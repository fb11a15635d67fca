/*
 * Null object for CancelamentoDevolucaoDto. Both getters return fixed empty values, and the
 * inherited setters still run but nothing reads what they store.
 */
using System;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
  public class CancelamentoDevolucaoDtoNull : CancelamentoDevolucaoDto
  {
    public override DateTime DataHora
    {
      get { return DateTime.MinValue; }
    }

    public override string NomeUsuario
    {
      get { return string.Empty; }
    }
  }
}
