/*
 * Fills a selectable list with six Raca entries whose codes run from 0 to 5 in the order they are
 * added. It positions the list on the entry matching the given RacaDto's Codigo, and Dto maps the
 * current selection back to a RacaDto.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.Racas;

namespace Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica
{
    public class RacasViewComboBoxModel : Lista<Raca>
    {
        public RacasViewComboBoxModel(RacaDto dto)
        {
            Adicionar(new NaoInformar());
            Adicionar(new Amarela());
            Adicionar(new Branca());
            Adicionar(new Indigena());
            Adicionar(new Parda());
            Adicionar(new Preta());
            Posicionar(x => x.Codigo.Equals(dto.Codigo));
        }

        public RacaDto Dto()
        {
            return new RacaDto { Codigo = ItemSelecionado.Codigo, Descricao = ItemSelecionado.Descricao };
        }
    }
}
