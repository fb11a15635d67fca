/*
 * A list of percentage components that, after the base projection, stores in SomaPercentuais the
 * sum of every DTO's Percentual. For items of 60 and 40 the sum is 100, and an empty list gives 0.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MoreLinq;
using Otus.Modulo.ProdutosServicos.ViewModels.Componentes;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Decomposicoes
{
    public class ComponentePercentualListaManutencaoDetalhe : ComponenteBaseListaManutencaoDetalhe<
        ComponentePercentualFichaManutencaoDetalhe>
    {
        public override void ProjectedAsViewModel()
        {
            base.ProjectedAsViewModel();

            SomaPercentuais = Dtos.Sum(x => x.Percentual);
        }

        public ComponentePercentualListaManutencaoDetalhe(IEnumerable<ComponenteDto> dtos)
            : base(dtos)
        {
        }
    }
}
