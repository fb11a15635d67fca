/*
 * Process-wide, lazily loaded list of segmentations fetched from the segmentation service. Obter
 * loads once and reuses the list. Invalidar drops it so the next Obter fetches again.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.Segmentacoes;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Movimentacoes.Base.ViewModels.Itens.Segmentacao
{
  public static class SegmentacaoCache
  {
    private static readonly object Bloqueio = new object();
    private static IEnumerable<SegmentacaoDto> _segmentacoes;

    public static IEnumerable<SegmentacaoDto> Obter()
    {
      // The lock is held across the remote call, so concurrent first callers wait for one fetch
      // instead of each starting their own.
      lock (Bloqueio)
      {
        // The result is materialised into a list once, so later callers all get the same list
        // without another service call.
        return _segmentacoes ?? (_segmentacoes = DadosSistema.GetService().Canal((ISegmentacaoModuleService service) =>
        {
          return service.Obter();
        }).ToListEmptyWhenNull());
      }
    }

    public static void Invalidar()
    {
      lock (Bloqueio)
      {
        // Only the reference is cleared; callers already holding the old list keep it.
        _segmentacoes = null;
      }
    }
  }
}
