/*
 * Makes ILogger instances; LoggerFactory.CreateLog calls the one set by SetCurrent.
 */
namespace MelriRa.Infrastructure.Crosscutting.Logging
{
    public interface ILoggerFactory
    {
        ILogger Create();
    }
}
