namespace MelriRa.Infrastructure.Crosscutting.Enum.DocumentosFiscaisEletronicos
{
    /// <summary>
    /// Government entity that buys (tpEnteGov of the government purchase group).
    /// </summary>
    public enum OrgaoGovernamental
    {
        Nenhum = 0,
        Federal = 1,
        Estadual = 2,
        DistritoFederal = 3,
        Municipal = 4,
        Sefaz = 5
    }
}
