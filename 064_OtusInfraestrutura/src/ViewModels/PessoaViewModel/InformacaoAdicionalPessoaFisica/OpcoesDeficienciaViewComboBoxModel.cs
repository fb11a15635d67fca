/*
 * Lists five OpcoesDeficiencia entries in code order 0 to 4 and selects the one whose code matches
 * the DTO's Codigo. Dto copies the current selection's code and description into a new
 * OpcoesDeficienciaDto.
 */
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica.OpcoesDeficiencias;

namespace Otus.Infraestrutura.ViewModels.PessoaViewModel.InformacaoAdicionalPessoaFisica
{
    public class OpcoesDeficienciaViewComboBoxModel : Lista<OpcoesDeficiencia>
    {
        public OpcoesDeficienciaViewComboBoxModel(OpcoesDeficienciaDto dto)
        {
            Adicionar(new DeficienciaFisica());
            Adicionar(new Auditiva());
            Adicionar(new Visual());
            Adicionar(new Intelectual());
            Adicionar(new Multipla());
            // Runs after all five Adicionar calls; for example, a DTO with Codigo 3 positions the
            // list on Intelectual.
            Posicionar(x=>x.Codigo.Equals(dto.Codigo));
        }

        public OpcoesDeficienciaDto Dto()
        {
            return new OpcoesDeficienciaDto { Codigo = ItemSelecionado.Codigo, Descricao = ItemSelecionado.Descricao };
        }
    }
}
