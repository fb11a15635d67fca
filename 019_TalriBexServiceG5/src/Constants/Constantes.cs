/*
 * Shared string constants: several key values, one of them a PEM-encoded public key, plus default
 * display names for a consumer customer and a technical-support user.
 */
namespace TalriBex.ServiceG5.Constants
{
    public static class Constantes
    {
        public const string ChaveGeral = "CHAVE_GERAL_PLACEHOLDER";
        public const string ChavePrivadaInformacao = "CHAVE_PRIVADA_INFORMACAO_PLACEHOLDER";
        /// <summary>
        /// PEM text with CRLF line breaks written into the literal; a parser for this format needs
        /// the header, footer and breaks kept exactly as they are.
        /// </summary>
        public const string ChavePublicaHabilitacao = "-----BEGIN PUBLIC KEY-----\r\nMIGdMA0GCSqGSIb3DQEBAQUAA4GLADCBhwKBgQCrNawRNV3kiJ5ivnEEFOyMIiUO\r\nv+he2GtjRY8p3m7UepNwNeslK8RCfkcozGmyWV/RouD10vOjq0kDOmOQs01yLLHE\r\n9rcGmAPB0YgzKjgLSYtk/S0Hb76mgyBNodbm6Jqs2YVC2pqSudyngP2hVjyU127X\r\n8x3SKwpbMxbDPS9wmwIBAw==\r\n-----END PUBLIC KEY-----\r\n";
        public const string ChavePrivadaHabilitacao = "CHAVE_PRIVADA_HABILITACAO_PLACEHOLDER";
        public const string ChaveUsuarioEmitenteFarmaciaPopular = "CHAVE_USUARIO_EMITENTE_PLACEHOLDER";
        public const string ChaveUsuarioVendedorFarmaciaPopular = "CHAVE_USUARIO_VENDEDOR_PLACEHOLDER";
        public const string NomeClienteConsumidor = "Cliente Consumidor";
        public const string NomeUsuarioSuporteTecnico = "Suporte técnico";
    }
}
