/*
 * Stands in for an absent promotion: every read returns a fixed value, such as DateTime.MinValue
 * for both validity dates, false for the flags, empty text and zero version. The collection
 * getters return empty sequences, so callers can enumerate items and products without null checks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Main.Dto.Cadastros.Promocoes
{
  public class PromocaoDtoNull : PromocaoDto
  {
    #region Overrides

    public override DateTime DataVigenciaFinal
    {
      get { return DateTime.MinValue; }
    }

    public override DateTime DataVigenciaInicial
    {
      get { return DateTime.MinValue; }
    }

    public override bool RespeitarHorario
    {
      get { return false; }
    }

    public override string Descricao
    {
      get { return string.Empty; }
    }

    public override IEnumerable<ItemPromocaoDto> Itens
    {
      // Builds a new empty list on each read, so anything a caller adds to it is lost on the next
      // read.
      get { return new List<ItemPromocaoDtoNull>(); }
    }

    public override bool Ativo
    {
      get { return false; }
    }

    public override DateTime DataInclusao
    {
      get { return DateTime.MinValue; }
    }

    public override string Id
    {
      get { return string.Empty; }
    }

    public override TimeSpan Versao
    {
      get { return TimeSpan.Zero; }
    }

    public override IEnumerable<ProdutoServicoEtiquetaDto> ProdutosServicos
    {
      get { return Enumerable.Empty<ProdutoServicoEtiquetaDto>(); }
    }

    #endregion
  }
}
