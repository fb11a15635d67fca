/*
 * A fixed document model whose constructor passes Codigo 18, its description and model string "24"
 * to ModeloDocumentoFiscal.
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class AutorizacaoCarregamentoTransporte : ModeloDocumentoFiscal
    {
        public AutorizacaoCarregamentoTransporte() : base(18, "Autorização de Carregamento e Transporte", "24")
        {
        }
    }
}
