using DevExpress.XtraPrinting;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;


namespace MelriRa.Application.Main.MovimentacoesModulo
{
    /// <summary>
    /// Interface responsavel por criar uma impressao com base em uma imagem escolhida pelo
    /// usuario e inserida no sistema.
    /// Pode ser aplicado apenas em DAVOSs(Documento Auxiliar de Venda e Ordem de Serviço).
    /// </summary>
    public interface IImpressaoImagemAnexaDavOsService
    {
        /// <summary>
        /// Contrução da listagem de paginas a serem impressas.
        /// Metodo retorna uma PageList - Lista de Paginas que estão prontas para serem impressas pelo DevExpress
        /// </summary>
        PageList RetornarPaginas(DocumentoAuxiliarVendaOrdemServico movimentacao);
    }
}
