/*
 * Target environment: 1 for production, 2 for homologation, each with a Portuguese label.
 */
using System.Security.Cryptography.X509Certificates;
using MelriRa.Infrastructure.Crosscutting.Attribute;

namespace MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes
{
    public enum TipoAmbiente
    {
        [DescricaoAttribute("Produção")] Producao = 1,
        [DescricaoAttribute("Homologação")] Homologacao = 2
    }
}
