/*
 * Keys for server-side settings, explicit values 0 to 63 with no gaps and no Description
 * attributes. Members 30 onward follow ordinal alphabetical order of name, and several repeat the
 * subject of an earlier key under a distinct value, so the two are never interchangeable in a
 * lookup.
 */
namespace TalriBex.ServiceG5.Types
{
    public enum ConfiguracoesDoServidor
    {
        IpServidor = 0,

        CaminhoDaBaseDeDados = 1,

        /// <summary>
        /// Separate keys from CertificadoDigital (31) and
        /// NFeDeCertificadoA1C1NFCeCertificadoDigitalNFeThumbPrint (41).
        /// </summary>
        CertificadoDigitalNFe = 2,

        CertificadoDigitalNFeThumbPrint = 3,

        CertificadoDigitalValidade = 4,

        TipoAmbienteNFe = 5,

        ModalidadeContingenciaNfe = 6,

        TipoEmissaoNfe = 7,

        ModalidadeContingenciaNfce = 8,

        TipoEmissaoNfce = 9,

        IdCscNfce = 10,

        CscNfce = 11,

        DiretorioSngpc = 12,

        MensagemTerminalDeConsulta = 13,

        /// <summary>
        /// Usuario, Senha, Host, Porta and UsaSsL (14 to 18) are separate keys from
        /// EmailUsuarioEmail (37), EmailSenha (35), EmailServidorSMTP (36), EmailPortaSMTP (33) and
        /// EmailSSL (34).
        /// </summary>
        Usuario = 14,

        Senha = 15,

        Host = 16,

        Porta = 17,

        UsaSsL = 18,

        UsaCc = 19,

        AlterarPrecoCustoAbcFarma = 20,

        AlterarPrecoVendaAbcFarma = 21,

        AlterarTributacaoAbcFarma = 22,

        TributacaoEstadualAbcFarma = 23,

        TributacaoFederalAbcFarma = 24,

        DiretorioAbcFarma = 25,

        ImportandoAbcFarma = 26,

        NumeroMaximoDeRegistroNaPesquisa = 27,

        /// <summary>
        /// This and ContatoRevenda are separate keys from RevendaEmpresaNome (55) and
        /// RevendaEmpresaContato (54).
        /// </summary>
        RazaoSocialRevenda = 28,

        ContatoRevenda = 29,
        /// <summary>
        /// From here to 63 members are listed alphabetically; a new one needs a fresh value, since
        /// renumbering neighbours shifts their meaning.
        /// </summary>
        ApelidoDoServidorEco = 30,
        CertificadoDigital = 31,
        EmailEnviarCopia = 32,
        EmailPortaSMTP = 33,
        EmailSSL = 34,
        EmailSenha = 35,
        EmailServidorSMTP = 36,
        EmailUsuarioEmail = 37,
        EntradasEcoServidores = 38,
        FuncionamentoWebService = 39,
        ModelosOperadoraEco = 40,
        NFeDeCertificadoA1C1NFCeCertificadoDigitalNFeThumbPrint = 41,
        NFeDeCertificadoA1C1NFCeCodigoSegurancaContribuinteCSC = 42,
        NFeDeCertificadoA1C1NFCeIdentificadorCSC = 43,
        NFeDeCertificadoA1C1NFCeModalidadeContigenciaPadrao = 44,
        NFeDeCertificadoA1C1NFCeTipoAmbiente = 45,
        NFeDeCertificadoA1C1NFCeTiposDeEmissao = 46,
        NFeDeCertificadoA1C1NFCeValidadeDoCertificadoDigitalUtilizado = 47,
        NFeDeCertificadoA1C1NFeModalidadeContigenciaPadrao = 48,
        NFeDeCertificadoA1C1NFeTipoEmissao = 49,
        OperacaoTabelasApontadasEco = 50,
        OperadoresEntradaEco = 51,
        Pix = 52,
        RestricoesFidelizacao = 53,
        RevendaEmpresaContato = 54,
        RevendaEmpresaNome = 55,
        ServicoEnviarGareti = 56,
        ServicoEnviarPedidoCompra = 57,
        ServicoEstoque = 58,
        ServicoExportarVendas = 59,
        ServicoImportarXmlZenrizo = 60,
        ServicoIntegradorText = 61,
        ServicoInventario = 62,
        TabelasApontadasEco = 63
    }
}
