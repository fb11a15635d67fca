/*
 * Gives IHashWrapper access to the static Hash helpers. MD5 checks, file digests, the decrypted
 * private key and the encrypted MD5 of a string are each passed straight through to the matching
 * Hash call.
 */
using MelriRa.Infrastructure.Crosscutting.Criptografia;
using MelriRa.Infrastructure.Crosscutting.Wrapper;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.Wrapper
{
	public class HashWrapper:IHashWrapper
	{
		public bool ValidarHash(string conteudo, string hash)
		{
			return Hash.Testar(conteudo, hash, AlgoritimoHash.Md5);
		}

		public byte[] CalcularHashMd5DeArquivo(string arquivo)
		{
			return Hash.CalcularMd5Arquivo(arquivo);
		}

		public string ObterChavePrivadaHabilitacao()
		{
			return Hash.RetornarChavePrivadaHabilitacaoDecifrada();
		}

		public string CalcularECifrarMd5DaInformacao(string informacao)
		{
			// The true flag is passed unchanged to Hash.CalcularECifrarMd5Informacao.
			return Hash.CalcularECifrarMd5Informacao(informacao, true);
		}

		public bool DecifrarETestarMd5Informacao(string informacao, string hash)
		{
			return Hash.DecifrarETestarMd5Informacao(informacao, hash);
		}
	}
}
