/*
 * Label search for the person on an incoming movement. The list view shows incoming movements, but
 * the rows stored are people, so the picked movement's Pessoa is the only row that replaces the
 * current ones.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao.Tipos
{
  public class BuscaFiltroEntityPessoaMovimentacaoEntradaViewModel : BuscaFiltroViewModel<PessoaDto>
  {

    public BuscaFiltroEntityPessoaMovimentacaoEntradaViewModel()
        : base("MovimentacaoEntradaListaView") { }

    public override ISelecaoCommandParameter SelecaoCommand()
    {
      var comando = new SelecaoCommandParameter<MovimentacaoDto>("MovimentacaoEntradaListaView", movimentacao =>
      {
        DescricaoReferencia = movimentacao.Pessoa.ToText;
        DadosTemporarios.Limpar();
        // The movement itself is dropped here, and only its person reaches
        // AdicionarItensTemporarios.
        var lista = new List<PessoaDto>() { movimentacao.Pessoa };
        AdicionarItensTemporarios(lista);
      }, true);
      comando.AdicionarParametro("OcultarCheckbox", true);

      return comando;
    }
  }
}
