namespace MelriRa.Infrastructure.Crosscutting.Enum
{
    /// <summary>
    /// The edition of the system a licence enables.
    /// </summary>
    public enum Sistema
    {
        Pro = 0,
        ProZenrizo = 1,
        Industria = 2,
        MP = 3,
        RestauranteDelivery = 4,
        DigiPafEcf = 5,
        GERENCIAL = 6,
        Comercial = 7,
        Gerencial = GERENCIAL,
        Administradora = 8,
        AdministradorIndustria = 9,
        ZenriZoMEI = 10,
        ERP = 11,
        PDV = 12,
        App = 13
    }
}
