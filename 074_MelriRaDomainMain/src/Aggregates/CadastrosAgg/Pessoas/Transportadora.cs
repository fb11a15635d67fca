namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas
{
    #region Usings



    using MelriRa.Infrastructure.Crosscutting;

    using MongoDB.Bson.Serialization.Attributes;

    #endregion
    /// <summary>
    ///     Transportadora 
    /// </summary>
    public class Transportadora
    {
    }
}
