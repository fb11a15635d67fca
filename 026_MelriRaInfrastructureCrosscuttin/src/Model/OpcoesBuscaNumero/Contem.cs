namespace MelriRa.Infrastructure.Crosscutting.Model.OpcoesBuscaNumero
{
    /// <summary>
    /// The number contains the text typed.
    /// </summary>
    public class Contem : TipoBuscaNumero
    {
        public Contem() : base(2, "Contém")
        {
        }
    }
}
