using System;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens
{
    /// <summary>
    /// Marks an item member that the null checks of its class leave aside.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Method | AttributeTargets.Field)]
    public class ExcludeFromGuardAttribute : Attribute
    {
    }
}
