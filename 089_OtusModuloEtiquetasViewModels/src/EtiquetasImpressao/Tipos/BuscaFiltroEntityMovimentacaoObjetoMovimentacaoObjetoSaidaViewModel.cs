/*
 * Label search over the objects of an outgoing movement. Picking a movement in
 * MovimentacaoSaidaListaView clears the current rows and loads that movement's entries through the
 * inherited AdicionarItensTemporarios. SetarMovimentacao feeds a movement directly without
 * clearing.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao.Tipos
{
  public class BuscaFiltroEntityMovimentacaoObjetoMovimentacaoObjetoSaidaViewModel : BuscaFiltroMovimentacaoObjetoViewModel<MovimentacaoDto>
  {
    public BuscaFiltroEntityMovimentacaoObjetoMovimentacaoObjetoSaidaViewModel()
        : base("MovimentacaoSaidaListaView") { }

    public override ISelecaoCommandParameter SelecaoCommand()
    {
      var comando = new SelecaoCommandParameter<MovimentacaoDto>("MovimentacaoSaidaListaView", movimentacao =>
      {
        DescricaoReferencia = movimentacao.ToText;
        // Clearing first makes each pick replace earlier rows. SetarMovimentacao skips this step
        // and so appends.
        DadosTemporarios.Limpar();
        var lista = new List<MovimentacaoDto>() { movimentacao };
        AdicionarItensTemporarios(lista);
      }, true);
      comando.AdicionarParametro("OcultarCheckbox", true);

      return comando;
    }

    public void SetarMovimentacao(MovimentacaoDto movimentacaoDto)
    {
      var lista = new List<MovimentacaoDto>() { movimentacaoDto };
      AdicionarItensTemporarios(lista);
    }
  }
}
