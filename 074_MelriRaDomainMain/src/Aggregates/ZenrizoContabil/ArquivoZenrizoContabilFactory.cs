/*
 * An empty, self-referencing generic base that lets file builders return their own type.
 */
namespace MelriRa.Domain.Main.Aggregates.ZenrizoContabil
{
    public class ArquivoZenrizoContabilFactory<T> : FactoryEntityBase<T> where T : ArquivoZenrizoContabilFactory<T>
    {
    }
}
