/*
 * Builds a selection command over a collection of people chosen in the view. The temporary data is
 * replaced with exactly those people, and the choice is summarised in the reference text.
 */
using System.Linq;
using System.Collections.Generic;
using Otus.Modulo.Etiquetas.ViewModels.Tipos;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;

namespace Otus.Modulo.Etiquetas.ViewModels.EtiquetasImpressao.Tipos
{
    public class BuscaFiltroEntityPessoaViewModel : BuscaFiltroViewModel<PessoaDto>
    {
        public BuscaFiltroEntityPessoaViewModel()
            : base("PessoaListaView")
        {
        }

        public override ISelecaoCommandParameter SelecaoCommand()
        {
            return new SelecaoCommandParameter<IEnumerable<PessoaDto>>
            (View,
                pessoa =>
                {
                    // Zero or one person shows that person's text, and more show a count. For
                    // example, three people give "3 Pessoas selecionados(as)".
                    DescricaoReferencia = pessoa.Count() <= 1 ? pessoa.FirstOrDefault().ToText ?? string.Empty : $"{pessoa.Count()} Pessoas selecionados(as)";

                    DadosTemporarios.Limpar();

                    var lista = new List<PessoaDto>(pessoa);

                    AdicionarItensTemporarios(lista);
                }, true);
        }
    }
}
