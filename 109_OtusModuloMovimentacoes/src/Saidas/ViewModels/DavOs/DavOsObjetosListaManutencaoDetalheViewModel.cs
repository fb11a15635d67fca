/*
 * Ties the generic detail-list base to movement-object DTOs, pairing each MovimentacaoObjetoDto
 * with a DavOsObjetosFichaManutencaoDetalheViewModel form; the constructor only forwards the DTOs.
 */
using MelriRa.Application.Main.Dto.Movimentacoes;
using Otus.Infraestrutura.ViewModels;
using System.Collections.Generic;

namespace Otus.Modulo.Movimentacoes.Saidas.ViewModels.DavOs
{
    public class DavOsObjetosListaManutencaoDetalheViewModel : ListaDetalheManutencaoBase<MovimentacaoObjetoDto, DavOsObjetosFichaManutencaoDetalheViewModel>
    { 
        public DavOsObjetosListaManutencaoDetalheViewModel(IEnumerable<MovimentacaoObjetoDto> dtos) : base(dtos)
        {  
        }        
    }
}
