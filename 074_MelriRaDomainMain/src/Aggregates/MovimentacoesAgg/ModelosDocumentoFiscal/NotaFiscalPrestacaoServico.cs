/*
 * Model for code NotaFiscalPrestacaoServico with model string "98"; it is the only class shown
 * that also implements IModeloNfse.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class NotaFiscalPrestacaoServico : ModeloDocumentoFiscal, IModeloNfse
    {
        public NotaFiscalPrestacaoServico() : base(ModelosDocumentoFiscal.NotaFiscalPrestacaoServico
            , "Nota Fiscal de Prestação de Serviços (ISSQN)"
            , "98")
        {
        }
    }
}
