/*
 * Offers a fixed list of eight classifications to pick from and turns the chosen one back into a
 * ClassificacaoDto. The constructor fills the list and picks the starting item, and Dto reads
 * whatever item is selected when it is called.
 */
namespace Otus.Modulo.Pessoas.ViewModels.PessoaFichaViewModelDetalhes.Pessoas
{
    using System.Collections.Generic;
    using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.Classificacoes;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.Model.Classificacoes;
    using MelriRa.Infrastructure.Crosscutting.Mvvm;

    public class ClassificacaoComboBoxViewModel : Lista<Classificacao>
    {
        public ClassificacaoComboBoxViewModel(ClassificacaoDto dto)
        {
            Adicionar(new List<Classificacao>
                          {
                              new NaoContribuinte(),
                              new Contribuinte(),
                              new ContribuinteSimplesNacional(),
                              new Industria(),
                              new IndustriaSimplesNacional(),
                              new Publico(),
                              new ProdutorRuralPessoaFisica(),
                              new ProdutorRuralPessoaJuridica()
                          });

            // A ClassificacaoDtoNull means no classification was recorded, so the first entry,
            // NaoContribuinte, is selected instead of matching a code.
            if (HelperObject.Is<ClassificacaoDtoNull>(dto))
            {
                PosicionarNoPrimeiro();
                return;
            }

            Posicionar(x => x.Codigo.Equals(dto.Codigo));
        }

        public ClassificacaoDto Dto()
        {
            // Builds a new DTO from the selected item's code and description, so later selection
            // changes do not alter the returned object.
            return new ClassificacaoDto
            {
                Codigo = ItemSelecionado.Codigo,
                Descricao = ItemSelecionado.Descricao
            };
        }
    }
}
