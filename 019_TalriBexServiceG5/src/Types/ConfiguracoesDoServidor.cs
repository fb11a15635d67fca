namespace TalriBex.ServiceG5.Types
{
    public enum ConfiguracoesDoServidor
    {
        IpServidor = 0,

        CaminhoDaBaseDeDados = 1,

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

        RazaoSocialRevenda = 28,

        ContatoRevenda = 29
    }
}
