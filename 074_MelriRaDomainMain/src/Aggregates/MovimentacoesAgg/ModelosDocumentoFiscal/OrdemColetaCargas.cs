/*
 * Model for code OrdemColetaCargas, whose value 14 differs from its model string "20".
 */
namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ModelosDocumentoFiscal
{
    public class OrdemColetaCargas : ModeloDocumentoFiscal
    {
        public OrdemColetaCargas() : base(ModelosDocumentoFiscal.OrdemColetaCargas
            , "Ordem de Coleta de Cargas"
            , "20")
        {
        }
    }
}
