/*
 * Builds and checks RSA signatures made from MD5 digests, for text files and for strings. Each
 * signer puts one leading byte, the 16-byte digest and a block of ASCII padding into a 128-byte
 * buffer, then encrypts that buffer with a private key through OpenRsa. A file signature is a hex
 * line starting with "EAD" that is appended to the file. RemoverAssinaturaPafEcfArquivo removes
 * such a line. The string signature is Base64, and HabilitacaoTestarAssinaturaComChavePublica
 * checks it by rebuilding the same buffer.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using MelriRa.Infrastructure.Crosscutting.Criptografia;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.Signature
{
	using File = System.IO.File;

	public static class Assinaturas
	{
		public static string CalcularAssinaturaPafecfArquivo(string chavePrivada, string nomeArquivo)
		{
			// Hash the file before the signature is appended, or the digest would cover the
			// signature itself.
			byte[] entradaHash = Hash.CalcularMd5Arquivo(nomeArquivo);
			byte[] key = new Byte[] {16};
			byte[] keyString = Encoding.ASCII.GetBytes("                                                                                                               ");
			byte[] concatenado = new Byte[128];
			Buffer.BlockCopy(key, 0, concatenado, 0, key.Length);
			// The digest goes right after the one leading byte, so with a 16-byte MD5 it fills
			// offsets 1 to 16.
			Buffer.BlockCopy(entradaHash, 0, concatenado, key.Length, entradaHash.Length);
			// The padding starts at entradaHash.Length + 1, which is offset 17 for an MD5. Bytes
			// of the buffer past the padding stay zero.
			Buffer.BlockCopy(keyString, 0, concatenado, entradaHash.Length + 1, keyString.Length);

			const string namespaceSHA1 = "EAD";
			var hash1 = OpenRsa.CifrarComChavePrivada(concatenado, chavePrivada);
			// BitConverter gives pairs such as "0A-FF". Removing the dashes leaves two uppercase
			// hex characters per encrypted byte.
			var hash2 = BitConverter.ToString(hash1).Replace("-", "");

			return namespaceSHA1 + hash2;
		}

		public static void RemoverAssinaturaPafEcfArquivo(string nomeArquivo)
		{
			var linhas = File.ReadAllLines(nomeArquivo);
			// Every line from the first one that starts with "EAD" to the end of the file is
			// dropped, not only that one line.
			var conteudoSemAssinatura = linhas.TakeWhile(l => !l.StartsWith("EAD"))
				.ToArray();
			File.WriteAllLines(nomeArquivo, conteudoSemAssinatura);
		}

		public static void AdicionarAssinaturaPafEcfArquivo(string assinaturaTexto, string nomeArquivo)
		{
			if (File.Exists(nomeArquivo))
			{
				var arquivoTexto = File.AppendText(nomeArquivo);
				try
				{
					// The text is written with no line break before it, so the signature continues
					// the file's last line unless that line already ends in one.
					arquivoTexto.Write(assinaturaTexto);
					arquivoTexto.Flush();
					arquivoTexto.Close();
				}
				finally
				{
					if (arquivoTexto != null)
					{
						arquivoTexto.Dispose();
					}
				}
				return;
			}
			// If the file does not exist, it is created holding only the signature.
			File.WriteAllText(nomeArquivo, assinaturaTexto);
		}

		public static string HabilitacaoGerarAssinaturaComChavePrivada(string chavePrivada, string informacao)
		{
			var md5Naive = Hash.CalcularMd5Informacao(informacao, false);
			var md5singByCine = ZenrizoMd5Hash(md5Naive);

			var hash1 = OpenRsa.CifrarComChavePrivada(md5singByCine, chavePrivada);
			var hash2 = Convert.ToBase64String(hash1);

			return hash2;
		}

		/// <summary>
		/// Builds the same padded block as the file signer, but with a different leading byte and
		/// padding text. Signer and verifier must both call it so their blocks match.
		/// </summary>
		static byte[] ZenrizoMd5Hash(byte[] entradaHash)
		{
			const int MAX_HASH_SIZE = 128;
			byte[] concatenado = new Byte[MAX_HASH_SIZE];
			var keyString = ASCIIEncoding.ASCII.GetBytes("DEVTEAMZENRIZO                                                                                                 ");
			byte[] key = new Byte[] { 20 };
			var teste = entradaHash;
			Buffer.BlockCopy(key, 0, concatenado, 0, key.Length);
			Buffer.BlockCopy(teste, 0, concatenado, key.Length, teste.Length);
			Buffer.BlockCopy(keyString, 0, concatenado, teste.Length + 1, keyString.Length);
			return concatenado;
		}

		public static bool HabilitacaoTestarAssinaturaComChavePublica(string chavePublica, string assinatura, string informacao)
		{
			var string1Base64 = OpenRsa.DecifrarComChavePublica(Convert.FromBase64String(assinatura), chavePublica);
			var assinaturaOriginal =
				BitConverter.ToString(string1Base64)
					.Replace("-", "");

			var md5Naive = Hash.CalcularMd5Informacao(informacao, false);
			var md5singByCine = ZenrizoMd5Hash(md5Naive);

			var assinaturaCalculada =
				BitConverter.ToString(md5singByCine)
					.Replace("-", "");

			// The whole decrypted block is compared, so the leading byte and the padding must
			// match too, not only the digest.
			return assinaturaOriginal == assinaturaCalculada;
		}
	}
}
