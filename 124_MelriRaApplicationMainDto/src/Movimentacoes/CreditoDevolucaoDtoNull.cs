/*
 * Null object for CreditoDevolucaoDto. Its getters always return DateTime.MinValue and an empty
 * string, whatever the inherited setters were given.
 */
using System;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
  public class CreditoDevolucaoDtoNull : CreditoDevolucaoDto
  {
    public override DateTime Data
    {
      get { return DateTime.MinValue; }
    }

    public override string NomeUsuario
    {
      get { return string.Empty; }
    }
  }
}
