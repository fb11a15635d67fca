namespace MelriRa.Infrastructure.Crosscutting.Service.ApiDePagar.Classes.Shipay
{
    /// <summary>
    /// A digital wallet and whether it is active.
    /// </summary>
    public class CarteiraShipay
    {
        public string wallet { get; set; }

        public bool active { get; set; }
    }
}
