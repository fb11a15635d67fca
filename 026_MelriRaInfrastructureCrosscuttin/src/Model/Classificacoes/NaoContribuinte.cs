/*
 * Classification code 6; a class of the same name in IndicadoresIeDestinatario carries code 9
 * instead.
 */
namespace MelriRa.Infrastructure.Crosscutting.Model.Classificacoes
{
    /// <summary>
    /// Não contribuinte (code 6).
    /// </summary>
    public class NaoContribuinte : Classificacao
    {
        public NaoContribuinte() : base(6, "Não contribuinte")
        {
        }
    }
}
