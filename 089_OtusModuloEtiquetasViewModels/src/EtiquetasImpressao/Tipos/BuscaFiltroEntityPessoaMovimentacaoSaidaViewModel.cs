/*
 * Lets the user pick an outgoing movement from the list view and turns that pick into a person
 * filter. The movement's person becomes the reference text and the only temporary item. The
 * command also carries an OcultarCheckbox parameter set to true.
 */
using System.Collections.Generic;
using Otus.Modulo.Etiquetas.ViewModels.Tipos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao.Tipos
{
    public class BuscaFiltroEntityPessoaMovimentacaoSaidaViewModel : BuscaFiltroViewModel<PessoaDto>
    {
        public BuscaFiltroEntityPessoaMovimentacaoSaidaViewModel()
            : base("MovimentacaoSaidaListaView")
        {
        }

        public override ISelecaoCommandParameter SelecaoCommand()
        {
            var selecaoParameterCommand = new SelecaoCommandParameter<MelriRa.Application.Main.Dto.Movimentacoes.MovimentacaoDto>("MovimentacaoSaidaListaView",
                movimentacao =>
                {
                    DescricaoReferencia = movimentacao.Pessoa.ToText;

                    // Clearing first means each new pick replaces the previous person instead of
                    // adding to it.
                    DadosTemporarios.Limpar();

                    var lista = new List<PessoaDto>
                    {
                        movimentacao.Pessoa
                    };

                    AdicionarItensTemporarios(lista);
                }, true);

            selecaoParameterCommand.AdicionarParametro("OcultarCheckbox", true);

            return selecaoParameterCommand;
        }
    }
}
