/*
 * Builds the component list by passing the ComponenteDto sequence straight to the generic base,
 * with ComponenteFichaManutencaoDetalhe as the item type; it adds no behavior of its own.
 */
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using Otus.Modulo.ProdutosServicos.ViewModels.Componentes;

namespace Otus.Modulo.ProdutosServicos.ViewModels.Composicoes
{
    public class ComponenteListaManutencaoDetalhe : ComponenteBaseListaManutencaoDetalhe<ComponenteFichaManutencaoDetalhe>
    {
        public ComponenteListaManutencaoDetalhe(IEnumerable<ComponenteDto> dtos) 
            : base(dtos)
        {
        }
    }
}
