/*
 * Lists the pet lines of a DAV-OS, one DavOsAnimaisFichaManutencaoDetalheViewModel per
 * MovimentacaoAnimalDto, using the generic list base.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.DavOs
{
    public class DavOsAnimaisListaManutencaoDetalheViewModel : ListaDetalheManutencaoBase<MovimentacaoAnimalDto, DavOsAnimaisFichaManutencaoDetalheViewModel>
    {
        public DavOsAnimaisListaManutencaoDetalheViewModel(IEnumerable<MovimentacaoAnimalDto> dtos) : base(dtos)
        {
        }
    }
}
