/*
 * Builds DevExpress printing pages for the images attached to a MovimentacaoDto.
 */
using DevExpress.XtraPrinting;
using MelriRa.Application.Main.Dto.Movimentacoes;

namespace Otus.Infraestrutura.Interfaces
{
    public interface IImpressaoImagemAnexaDavOsService
    {
        PageList RetornarPaginas(MovimentacaoDto movimentacao);
    }
}
