namespace MelriRa.Infrastructure.Crosscutting.Wrapper
{
    /// <summary>
    /// Signing and signature checks of the activation data.
    /// </summary>
    public interface IAssinaturaWrapper
    {
        bool ValidarAssinaturaComChavePublica(string chavePublica, string assinatura, string conteudo);

        string AssinarComChavePrivada(string chavePrivada, string informacao);
    }
}
