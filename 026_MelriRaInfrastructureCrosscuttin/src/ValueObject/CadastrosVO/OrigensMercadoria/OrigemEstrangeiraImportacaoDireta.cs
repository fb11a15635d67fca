namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria
{
    /// <summary>
    /// Origin 1: Estrangeira - Importação direta, exceto a indicada no código 6.
    /// </summary>
    public class OrigemEstrangeiraImportacaoDireta : OrigemMercadoria, IOrigemEstrangeira
    {
        public OrigemEstrangeiraImportacaoDireta() : base(1, "Estrangeira - Importação direta, exceto a indicada no código 6")
        {
        }
    }
}
