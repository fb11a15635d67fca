/*
 * Declares a covariant strategy in which Instanciar yields a strategy and Obter yields its result.
 */
namespace MelriRa.Domain.Main.Strategy
{
    public interface IStrategy<out TResult>
    {
        IStrategy<TResult> Instanciar();
        TResult Obter();
    }
}
