/*
 * Fills a commission report item with the seller's name and commission percentage, taken from the
 * item's seller history record, and returns the same DTO so calls can be chained.
 */
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Infrastructure.Crosscutting.Dto.Relatorios;
using MelriRa.Infrastructure.Crosscutting.Helper;
namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
  public static partial class MovimentacaoProjection
  {
    public static ItemRelatorioComissaoDto PreencherDadosItemSaidaProduto(
      this ItemRelatorioComissaoDto comissaoDto,
      IItemSaidaProduto itemSaidaProduto)
    {
      // With no seller the name becomes an empty string, and non-printable characters are removed
      // from any name.
      comissaoDto.Vendedor = MelriRa.Infrastructure.Crosscutting.Helper.HelperString.RemoverCaracteresNaoImprimiveis(MelriRa.Infrastructure.Crosscutting.Helper.HelperString.ToStringEmptyWhenNull(itemSaidaProduto.Vendedor != null ? itemSaidaProduto.Vendedor.Nome : (string) null)) ?? string.Empty;
      decimal? nullable;
      if (itemSaidaProduto.Vendedor == null)
      {
        nullable = new decimal?();
      }
      else
      {
        // Only a seller that converts to FisicaHistorico and has a Vendedor record gives a
        // percentage; every other case leaves nullable empty.
        FisicaHistorico fisicaHistorico = MelriRa.Infrastructure.Crosscutting.Helper.HelperObject.To<FisicaHistorico>((object) itemSaidaProduto.Vendedor);
        if (fisicaHistorico == null)
        {
          nullable = new decimal?();
        }
        else
        {
          VendedorHistorico vendedor = fisicaHistorico.Vendedor;
          nullable = vendedor == null ? new decimal?() : new decimal?(((ColaboradorHistorico) vendedor).PercentualComissao);
        }
      }
      // An empty nullable becomes 0, so an item with no seller or no seller record reports 0%
      // commission. A seller with PercentualComissao 5 reports 5.
      decimal num = nullable.HasValue ? nullable.GetValueOrDefault() : 0M;
      comissaoDto.PercentualComissao = num;
      return comissaoDto;
    }
  }
}
