/*
 * Builds DevExpress printing pages from the item images of a MovimentacaoDto.
 */
using DevExpress.XtraPrinting;
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace Otus.Infraestrutura.Interfaces
{
    public interface IImpressaoImagemItensMovimentacaoService
    {
        PageList RetornarPaginas(MovimentacaoDto movimentacao);
    }
}
