/*
 * Fills a selectable list with three Deficiencia options (codes 0, 1, 2), positions it on the
 * entry whose code matches the incoming DTO, and Dto turns the current selection back into a
 * DeficienciaDto.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.Deficiencias;

namespace Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica
{
    public class DeficienciaViewComboBoxModel : Lista<Deficiencia>
    {
        public DeficienciaViewComboBoxModel(DeficienciaDto dto)
        {
            Adicionar(new NaoInformar());
            Adicionar(new Sim());
            Adicionar(new Nao());

            // Runs after all three items are added so every code can match; for example,
            // dto.Codigo 1 selects Sim.
            Posicionar(x=>x.Codigo.Equals(dto.Codigo));
        }

        public DeficienciaDto Dto()
        {
            return new DeficienciaDto { Codigo = ItemSelecionado.Codigo, Descricao = ItemSelecionado.Descricao };
        }
    }
}
