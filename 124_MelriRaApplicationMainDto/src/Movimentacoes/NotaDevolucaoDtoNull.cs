/*
 * Null object for NotaDevolucaoDto. Its getters always return empty strings and DateTime.MinValue,
 * ignoring what the inherited setters stored.
 */
using System;

namespace MelriRa.Application.Main.Dto.Movimentacoes
{
  public class NotaDevolucaoDtoNull : NotaDevolucaoDto
  {
    public override string MovimentacaoReferencia
    {
      get { return string.Empty; }
    }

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
