/*
 * Model for code NotaFiscalEletronica with string "55"; ObterPorChaveAcesso returns a new one when
 * the key yields "55".
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class NotaFiscalEletronica : ModeloDocumentoFiscal
    {
        public NotaFiscalEletronica() : base(ModelosDocumentoFiscal.NotaFiscalEletronica
            , "Nota Fiscal Eletrônica"
            , "55")
        {
        }
    }
}
