/*
 * Adapts the static string-signing helpers in Assinaturas to IAssinaturaWrapper, so callers can
 * depend on the interface. Signing returns Base64 and validation reports whether the digest block
 * matches.
 */
using MelriRa.Infrastructure.Crosscutting.NetFramework.Signature;
using MelriRa.Infrastructure.Crosscutting.Wrapper;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.Wrapper
{
	public  class AssinaturaWrapper:IAssinaturaWrapper
	{
		public bool ValidarAssinaturaComChavePublica(string chavePublica, string assinatura, string conteudo)
		{
			return Assinaturas.HabilitacaoTestarAssinaturaComChavePublica(chavePublica, assinatura, conteudo);
		}

		public string AssinarComChavePrivada(string chavePrivada, string informacao)
		{
			return Assinaturas.HabilitacaoGerarAssinaturaComChavePrivada(chavePrivada, informacao);
		}
	}
}
