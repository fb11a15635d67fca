/*
 * Reads installation parameters from a signed three-line file in the working directory. The first
 * two lines are the content and the third a signature, which is checked against an embedded public
 * key. If the file is absent, the properties keep their defaults; a missing or invalid signature
 * makes the constructor throw.
 */
using System;
using System.IO;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.Signature;

namespace LordeTia.Infraestrutura.Services
{
    public class ConfiguracaoInstalacao
    {
        private const string NomeArquivo = "Parametros.xml";
        public ConfiguracaoInstalacao()
        {
            if (!File.Exists(NomeArquivo))
                return;

            var parametros = File.ReadAllLines(NomeArquivo).ToList();

            var assinatura = parametros.Count > 2 ? parametros[2] : null;
            if (assinatura == null)
                throw new Exception("Assinatura do arquivo inválida!");

            // The signed text is lines one and two joined by Environment.NewLine, so the check
            // does not depend on the file's own line endings.
            var conteudo = $"{parametros[0]}{Environment.NewLine}{parametros[1]}";

            var conteudoValido = Assinaturas.HabilitacaoTestarAssinaturaComChavePublica("-----BEGIN PUBLIC KEY-----\r\nMIGdMA0GCSqGSIb3DQEBAQUAA4GLADCBhwKBgQCrNawRNV3kiJ5ivnEEFOyMIiUO\r\nv+he2GtjRY8p3m7UepNwNeslK8RCfkcozGmyWV/RouD10vOjq0kDOmOQs01yLLHE\r\n9rcGmAPB0YgzKjgLSYtk/S0Hb76mgyBNodbm6Jqs2YVC2pqSudyngP2hVjyU127X\r\n8x3SKwpbMxbDPS9wmwIBAw==\r\n-----END PUBLIC KEY-----\r\n", assinatura.LimparEspacos(), conteudo);

            if (!conteudoValido)
                throw new Exception("Arquivo inválido!");

            // Each value is the text after the first colon, e.g. a line "x:12" gives VersaoPaf 12.
            VersaoPaf = Convert.ToInt32(parametros[0].Split(':')[1]);
            Release = parametros[1].Split(':')[1];
        }

        public string Release { get; set; }
        public int VersaoPaf { get; set; }
        public string HashSistema { get; set; }
        public string HashServidor { get; set; }
    }
}
