/*
 * Offers Nenhum, Masculino and Feminino (codes 0, 1, 2) as a selectable list and preselects the
 * one whose code equals the given GeneroDto's Codigo. Dto builds a new GeneroDto from whichever
 * item is currently selected.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.Generos;

namespace Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica
{
    public class GeneroViewComboBoxModel : Lista<Genero>
    {
        public GeneroViewComboBoxModel(GeneroDto dto)
        {
            Adicionar(new Nenhum());
            Adicionar(new Masculino());
            Adicionar(new Feminino());

            Posicionar(x => x.Codigo.Equals(dto.Codigo));
        }

        public GeneroDto Dto()
        {
            return new GeneroDto { Codigo = ItemSelecionado.Codigo, Descricao = ItemSelecionado.Descricao };
        }
    }
}
