/*
 * Model for code NotaFiscalGasCanalizado with string "28"; the same constant, 20, is also passed
 * to CopiarTexto in ObterPorChaveAcesso.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class NotaFiscalGasCanalizado : ModeloDocumentoFiscal
    {
        public NotaFiscalGasCanalizado() : base(ModelosDocumentoFiscal.NotaFiscalGasCanalizado
            , "Nota Fiscal/Conta de Fornecimento de Gás Canalizado"
            , "28")
        {
        }
    }
}
