/*
 * Only the parameterless constructor exists, so Message is null until Mensagem is set.
 */
namespace MelriRa.Infrastructure.Crosscutting.Ecf.Exceptions
{
    public class EcfFuncaoNaoSuportadaException : EcfBaseException
    {
    }
}
