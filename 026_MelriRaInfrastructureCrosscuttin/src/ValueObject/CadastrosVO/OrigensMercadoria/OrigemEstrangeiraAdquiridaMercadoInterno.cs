namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria
{
    /// <summary>
    /// Origin 2: Estrangeira - Adquirida no mercado interno, exceto a indicada no código 7.
    /// </summary>
    public class OrigemEstrangeiraAdquiridaMercadoInterno : OrigemMercadoria, IOrigemEstrangeira
    {
        public OrigemEstrangeiraAdquiridaMercadoInterno() : base(2, "Estrangeira - Adquirida no mercado interno, exceto a indicada no código 7")
        {
        }
    }
}
