using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes
{
    /// <summary>
    /// Marks a setting of a group that is offered apart from the group's usual settings.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class ExtraAttribute : Attribute
    {
    }
}
