namespace MelriRa.Infrastructure.Crosscutting.Model.OpcoesBuscaNumero
{
    /// <summary>
    /// The number typed is the whole number.
    /// </summary>
    public class Especifico : TipoBuscaNumero
    {
        public Especifico() : base(1, "Específico")
        {
        }
    }
}
