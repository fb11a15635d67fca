/*
 * List of component detail rows that keeps SomaPercentuais, the total of the Percentual values of
 * its rows.
 */
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using Otus.Infraestrutura.ViewModels;
using Otus.Modulo.ProdutosServicos.ViewModels.Decomposicoes;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Componentes
{
    public class ComponenteBaseListaManutencaoDetalhe<T> : ListaDetalheManutencaoBase<ComponenteDto, T> where T : ComponenteBaseFichaManutencaoDetalhe
    {
        private void OnAlterouEvent(object sender, IEnumerable<T> componentePercentualFichaManutencaoDetalhes)
        {
            // Rows that are not ComponentePercentualFichaManutencaoDetalhe are skipped. An empty
            // list gives 0, and rows of 30 and 70 give 100.
            SomaPercentuais = componentePercentualFichaManutencaoDetalhes.OfType<ComponentePercentualFichaManutencaoDetalhe>().Sum(x => x.Percentual);
        }

        public decimal SomaPercentuais
        {
            get { return GetProperty(() => SomaPercentuais); }
            set { SetProperty(() => SomaPercentuais, value); }
        }
    }
}
