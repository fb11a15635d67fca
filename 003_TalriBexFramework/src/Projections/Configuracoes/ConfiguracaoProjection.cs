/*
 * Maps imported configuration conversion models onto domain configuration objects, filling each
 * group through the fluent factories and falling back to supplied default configurations where the
 * model lacks data. RetornaObjetoConfiguracao builds the client configuration from the model's
 * groups, the default's industry group and newly built blank self-service and e-commerce groups.
 * RetornaObjetoConfiguracaoServidor builds the server configuration, rebuilding the NFe and
 * reseller groups from the model only when their key field is filled. Both read the reference
 * company from InformacaoPadrao.EmpresaSelecionada, so a company must be selected before either is
 * called.
 */
using System.Linq;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Services.Dados;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Restaurantes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos;
using MelriRa.Infrastructure.Crosscutting;

namespace TalriBex.Framework.Projections.Configuracoes
{
    public static class ConfiguracaoProjection
    {
        /// <summary>
        /// Geral, Financeiro, Entrada and Saida are each passed through Morfar with the matching
        /// default group and cast to GrupoConfiguracao. Auxiliar is morphed with no default, and
        /// Industria is taken from the default unchanged.
        /// </summary>
        public static Configuracao RetornaObjetoConfiguracao
            (
                this Models.Configuracoes.ConfiguracaoConversao configuracaoConversao
                , Configuracao configuracaoPadrao
            )
        {
            return FluentFactory<ConfiguracaoFactory>
                .Init()
                .SetarEmpresaReferencia(InformacaoPadrao.EmpresaSelecionada.Id.ToString())
                .SetarGeral((GrupoConfiguracao)configuracaoConversao.Geral.Morfar(configuracaoPadrao.Geral))
                .SetarFinanceiro((GrupoConfiguracao)configuracaoConversao.Financeiro.Morfar(configuracaoPadrao.Financeiro))
                .SetarEntrada((GrupoConfiguracao)configuracaoConversao.Entrada.Morfar(configuracaoPadrao.Entrada))
                .SetarSaida((GrupoConfiguracao)configuracaoConversao.Saida.Morfar(configuracaoPadrao.Saida))
                .SetarAuxiliar((GrupoConfiguracao)configuracaoConversao.Auxiliar.Morfar())
                .SetarIndustria(configuracaoPadrao.Industria)
                .SetarAutoatendimentoRestaurante(ConfiguracaoAutoatendimentoRestaurante())
                .SetarEcommerce(ConfiguracaoEcommerce())
                .Criar();
        }
        
        /// <summary>
        /// Both the URL and the token are created as empty Texto values.
        /// </summary>
        private static GrupoConfiguracao ConfiguracaoEcommerce()
        {
            return FluentFactory<GrupoConfiguracaoFactory>.Init()
                .SetarUrlEcommerce(FluentFactory<TipoFactory>.Init().SetarValor("").Criar<Texto>())
                .SetarTokenEcommerce(FluentFactory<TipoFactory>.Init().SetarValor("").Criar<Texto>())
                .Criar<Ecommerce>();
        }
        
        /// <summary>
        /// Start-screen name, image bytes and text are empty, both product lists are empty, and the
        /// finalization type is fixed at ComboBox value 1.
        /// </summary>
        private static GrupoConfiguracao ConfiguracaoAutoatendimentoRestaurante()
        {
            return FluentFactory<GrupoConfiguracaoFactory>.Init()
                .SetarNomeImagemTelaInicial(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Texto>())
                .SetarImagemTelaInicial(FluentFactory<TipoFactory>.Init().SetarValor(new byte[] { }).Criar<Byte>())
                .SetarTextoTelaInicial(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Texto>())
                .SetarTipoFinalizacaoAutoatendimentoBalanca(FluentFactory<TipoFactory>.Init().SetarValor(1).Criar<ComboBox>())
                .SetarListaProdutosImpressaoComanda(FluentFactory<TipoFactory>.Init().SetarValor(Enumerable.Empty<object>()).Criar<Lista>())
                .SetarListaProdutos(FluentFactory<TipoFactory>.Init().SetarValor(Enumerable.Empty<object>()).Criar<Lista>())
                .Criar<AutoatendimentoRestaurante>();
        }
        
        /// <summary>
        /// Geral and Backup always come from the default. NFe is rebuilt from the model only when
        /// the certificate thumbprint is not null or empty, and Revenda only when RazaoSocial is
        /// not null or empty; otherwise the default group is reused. Example: a thumbprint with a
        /// blank RazaoSocial yields a new NFe group and the default Revenda.
        /// </summary>
        public static ConfiguracaoServidor RetornaObjetoConfiguracaoServidor
            (
                this Models.Configuracoes.ConfiguracaoConversao configuracaoConversao
                , ConfiguracaoServidor configuracaoServidorPadrao
            )
        {
            return FluentFactory<ConfiguracaoServidorFactory>
                .Init()
                .SetarEmpresaReferencia(InformacaoPadrao.EmpresaSelecionada.Id.ToString())
                .SetarGeral(configuracaoServidorPadrao.Geral)
                .SetarNFe(configuracaoConversao.Servidor.Nfe.CertificadoDigitalNFeThumbPrint.IsNotNullOrEmpty() ? ConfiguracaoNFe(configuracaoConversao.Servidor.Nfe, configuracaoServidorPadrao) : configuracaoServidorPadrao.NFe)
                .SetarRevenda(configuracaoConversao.Servidor.Revenda.RazaoSocial.IsNotNullOrEmpty() ? ConfiguracaoRevenda(configuracaoConversao.Servidor.Revenda) : configuracaoServidorPadrao.Revenda)
                .SetarBackup(configuracaoServidorPadrao.Backup)
                .Criar();
        }
        
        /// <summary>
        /// The NFe group mixes two sources. The CSC data, thumbprint, NFe/NFCe contingency modes,
        /// environment, NFe/NFCe emission types and certificate validity come from the model, with
        /// enums cast to int for ComboBox values. CTe and MDFe settings, user and contributor
        /// codes, AEDFe number, NFS-e credentials, batch send types and pin are copied from the
        /// default's NFe group, so they carry over unchanged.
        /// </summary>
        private static GrupoConfiguracaoServidor ConfiguracaoNFe(Models.Configuracoes.Objects.Nfe configuracaoNfe, ConfiguracaoServidor configuracaoServidor)
        {
            return FluentFactory<GrupoConfiguracaoServidorFactory>.Init()
                .SetarCSCCodigoSegurancaContribuinteNFCe(FluentFactory<TipoFactory>.Init().SetarValor(configuracaoNfe.CscCodigoSegurancaContribuinteNfce ?? string.Empty).Criar<Texto>())
                .SetarCertificadoDigitalNFeThumbPrint(FluentFactory<TipoFactory>.Init().SetarValor(configuracaoNfe.CertificadoDigitalNFeThumbPrint).Criar<Texto>())
                .SetarIdentificadorCSCNFCe(FluentFactory<TipoFactory>.Init().SetarValor(configuracaoNfe.IdentificadorCscNfce ?? string.Empty).Criar<Texto>())
                .SetarModalidadeContingenciaPadraoCTe(configuracaoServidor.NFe.ModalidadeContingenciaPadraoCTe)
                .SetarModalidadeContingenciaPadraoNFCe(FluentFactory<TipoFactory>.Init().SetarValor((int)configuracaoNfe.ModalidadeContingenciaPadraoNfce).Criar<ComboBox>())
                .SetarModalidadeContingenciaPadraoNfe(FluentFactory<TipoFactory>.Init().SetarValor((int)configuracaoNfe.ModalidadeContingenciaPadraoNfe).Criar<ComboBox>())
                .SetarTipoAmbiente(FluentFactory<TipoFactory>.Init().SetarValor((int)configuracaoNfe.TipoAmbiente).Criar<ComboBox>())
                .SetarTipoEmissaoNFe(FluentFactory<TipoFactory>.Init().SetarValor((int)configuracaoNfe.TipoEmissaoNfe).Criar<ComboBox>())
                .SetarTipoEmissaoNFCe(FluentFactory<TipoFactory>.Init().SetarValor((int)configuracaoNfe.TiposEmissaoNfce).Criar<ComboBox>())
                .SetarTipoEmissaoCTe(configuracaoServidor.NFe.TipoEmissaoCTe)
                .SetarTipoEmissaoMDFe(configuracaoServidor.NFe.TipoEmissaoMDFe)
                .SetarValidadeCertificado(FluentFactory<TipoFactory>.Init().SetarValor(configuracaoNfe.ValidadeCertificado).Criar<Texto>())
                .SetarCodigoUsuario(configuracaoServidor.NFe.CodigoUsuario)
                .SetarCodigoContribuinte(configuracaoServidor.NFe.CodigoContribuinte)
                .SetarNumeroAEDFe(configuracaoServidor.NFe.NumeroAEDFe)
                .SetarLoginNfse(configuracaoServidor.NFe.LoginNfse)
                .SetarSenhaNfse(configuracaoServidor.NFe.SenhaNfse)
                .SetarTipoEnvioLoteNFCe(configuracaoServidor.NFe.TipoEnvioLoteNFCe)
                .SetarTipoEnvioLoteNFe(configuracaoServidor.NFe.TipoEnvioLoteNFe)
                .SetarPin(configuracaoServidor.NFe.Pin)
                .Criar<NFe>();
        }
        
        /// <summary>
        /// RazaoSocial is used as given because the caller has already checked it. Contact and
        /// email fall back to empty strings when null.
        /// </summary>
        private static GrupoConfiguracaoServidor ConfiguracaoRevenda(Models.Configuracoes.Objects.Revenda revenda)
        {
            return FluentFactory<GrupoConfiguracaoServidorFactory>.Init()
                .SetarRazaoSocial(revenda.RazaoSocial)
                .SetarContato(revenda.Contato ?? string.Empty)
                .SetarEmail(revenda.Email ?? string.Empty)
                .SetarReceberEmailDeSuporte(revenda.ReceberEmailDeSuporte)
                .Criar<Revenda>();
        }
    }
}
