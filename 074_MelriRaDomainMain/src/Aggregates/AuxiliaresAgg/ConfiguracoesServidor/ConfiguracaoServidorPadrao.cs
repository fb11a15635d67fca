/*
 * Builds the default server configuration for one company reference by assembling six setting
 * groups: general, NF-e, reseller, backup, Catraca and automated routine. Each group comes from
 * its own helper that chains setters on a GrupoConfiguracaoServidorFactory, wrapping most values
 * in Tipo objects made by TipoFactory. The PadraoNfse argument reaches only the NF-e group, where
 * it picks the NFS-e discount type. Building the backup group creates a folder on disk, so
 * producing a default configuration is not free of side effects.
 */
using System.Collections.Generic;
using System.IO;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Function.Backup;
using System.Runtime.CompilerServices;
using static MelriRa.Infrastructure.Crosscutting.Model.Rejeicoes.Rejeicoes;
using System;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor
{
    public static class ConfiguracaoServidorPadrao
    {
        /// <summary>
        /// Every method in this class carries NoInlining, which stops the JIT from inlining it into
        /// callers. Each group helper runs in chain order, just before its setter. So
        /// ConfiguracaoBackup, and with it the creation of the Backup folder, has already happened
        /// when any later step such as ConfiguracaoCatraca runs or fails.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ConfiguracaoServidor ObterConfiguracaoServidorPadrao(string empresaReferencia, PadraoNfse padraoNfse)
        {
            return FluentFactory<ConfiguracaoServidorFactory>
                .Init()
                .SetarEmpresaReferencia(empresaReferencia)
                .SetarGeral(ConfiguracaoGeral())
                .SetarNFe(ConfiguracaoNfe(padraoNfse))
                .SetarRevenda(ConfiguracaoRevenda())
                .SetarBackup(ConfiguracaoBackup())
                .SetarCatraca(ConfiguracaoCatraca())
                .SetarRotinaAutomatizada(ConfiguracaoRotinaAutomatizada())
                .Criar();
        }

        /// <summary>
        /// General group: all proxy settings start empty. The image transition time starts at 10.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static GrupoConfiguracaoServidor ConfiguracaoGeral()
        {
            // The proxy port Inteiro is created without SetarValor, so it holds whatever
            // TipoFactory uses when no value is set. This differs from the other fields here,
            // which receive explicit values.
            return FluentFactory<GrupoConfiguracaoServidorFactory>
                .Init()
                .SetarUsuarioProxy(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Texto>())
                .SetarSenhaProxy(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Senha>())
                .SetarEnderecoProxy(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Texto>())
                .SetarPortaProxy(FluentFactory<TipoFactory>.Init().Criar<Inteiro>())
                .SetarTempoParaTransicaoDaImagem(FluentFactory<TipoFactory>.Init().SetarValor(10).Criar<Inteiro>())
                .Criar<Geral>();
        }

        /// <summary>
        /// NF-e group and the only group that depends on padraoNfse. Text and password fields such
        /// as CSC, certificate thumbprint, PIN and NFS-e logins start empty, and combo boxes start
        /// at fixed numeric codes.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static GrupoConfiguracaoServidor ConfiguracaoNfe(PadraoNfse padraoNfse)
        {
            // Some switches are passed as bare booleans, such as the NT 2020.006 payment codes
            // (true) and the QR version 3 (false). Others are wrapped in a Boleano Tipo. Which
            // form is used follows each setter's signature. The certificate warnings start at 30
            // days and the critical warning at 5, so the critical window falls inside the normal
            // one. The list of rejections that trigger automatic NFC-e contingency is filled from
            // RejeicoesConhecidas, imported statically from Rejeicoes.
            return FluentFactory<GrupoConfiguracaoServidorFactory>
                .Init()
                .SetarCSCCodigoSegurancaContribuinteNFCe(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Texto>())
                .SetarCertificadoDigitalNFeThumbPrint(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Texto>())
                .SetarPin(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Senha>())
                .SetarIdentificadorCSCNFCe(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Texto>())
                .SetarModalidadeContingenciaPadraoNFCe(FluentFactory<TipoFactory>.Init().SetarValor(9).Criar<ComboBox>())
                .SetarModalidadeContingenciaPadraoNfe(FluentFactory<TipoFactory>.Init().SetarValor(7).Criar<ComboBox>())

                .SetarTipoAmbiente(FluentFactory<TipoFactory>.Init().SetarValor(2).Criar<ComboBox>())
                .SetarTipoEmissaoNFe(FluentFactory<TipoFactory>.Init().SetarValor(1).Criar<ComboBox>())
                .SetarTipoEnvioLoteNFe(FluentFactory<TipoFactory>.Init().SetarValor(1).Criar<ComboBox>())
                .SetarTipoEmissaoCTe(FluentFactory<TipoFactory>.Init().SetarValor(1).Criar<ComboBox>())
                .SetarTipoEmissaoNFCe(FluentFactory<TipoFactory>.Init().SetarValor(1).Criar<ComboBox>())
                .SetarTipoEnvioLoteNFCe(FluentFactory<TipoFactory>.Init().SetarValor(1).Criar<ComboBox>())
                .SetarTipoEnvioLoteNFSe(FluentFactory<TipoFactory>.Init().SetarValor(0).Criar<ComboBox>())
                .SetarTipoEmissaoMDFe(FluentFactory<TipoFactory>.Init().SetarValor(1).Criar<ComboBox>())
                .SetarValidadeCertificado(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Texto>())
                .SetarDiasAvisoVencimentoCertificado(FluentFactory<TipoFactory>.Init().SetarValor(30).Criar<Inteiro>())
                .SetarDiasAvisoCriticoVencimentoCertificado(FluentFactory<TipoFactory>.Init().SetarValor(5).Criar<Inteiro>())
                .SetarModalidadeContingenciaPadraoCTe(FluentFactory<TipoFactory>.Init().SetarValor(7).Criar<ComboBox>())
                .SetarLoginNfse(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Texto>())
                .SetarSenhaNfse(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Senha>())
                .SetarNumeroAEDFe(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Texto>())
                .SetarCodigoUsuario(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Texto>())
                .SetarCodigoContribuinte(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Texto>())

                .SetarChavePrivadaNfseIssWeb(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Texto>())
                .SetarUsuarioNfseIssWeb(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Texto>())
                .SetarSenhaNfseIssWeb(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Senha>())


                .SetarGerarNovosCodigosPagamentoNt2020006(true)
                .SetarGerarQRVersao3Nt2025001(false)
                .SetarGerarCamposReferenteReformaTributariaConsumo(false)
                .SetarEnviarEventosConciliacaoFinanceira(false)
                .SetarTransmitirNfceEmContingenciaAutomaticamente(true)
                .SetarPossuiCnc(true)
                .SetarTransmitirNotasFiscaisConsumidorEletronicaEmSegundoPlano(FluentFactory<TipoFactory>.Init().SetarValor(false).Criar<Boleano>())
                .SetarInscricaoSequencialNfseSiappa(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Texto>())
                .SetarSenhaNfseSiappa(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Senha>())
                .SetarArquivoAutorizacaoRps(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Texto>())
                .SetarChaveAcesso(FluentFactory<TipoFactory>.Init().SetarValor(string.Empty).Criar<Texto>())
                .SetarTipoAmbienteNfse(FluentFactory<TipoFactory>.Init().SetarValor(1).Criar<ComboBox>())
                .SetarRejeicoesParaTransmitirNfceEmContingenciaAutomaticamente(FluentFactory<TipoFactory>.Init().SetarValor(RejeicoesConhecidas).Criar<Lista>())
                .SetarTipoDescontoNfse(ObterTipoDescontoNfse(padraoNfse))

                .Criar<NFe>();
        }

        /// <summary>
        /// Maps the NFS-e pattern to a discount-type combo value. The ten patterns in the first
        /// test give 2, Sistema4R gives 3, and every other value gives 1. That fallback includes
        /// any enum member not named here.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static Tipo ObterTipoDescontoNfse(PadraoNfse padraoNfse)
        {
            // Example: PadraoNfse.Betha matches this test and yields 2. PadraoNfse.Sistema4R fails
            // it and reaches the next check, yielding 3.
            if (padraoNfse == PadraoNfse.Manual ||
                padraoNfse == PadraoNfse.AssessorPublico ||
                padraoNfse == PadraoNfse.GinfesBH ||
                padraoNfse == PadraoNfse.Abrasf2 ||
                padraoNfse == PadraoNfse.Abrasf06 ||
                padraoNfse == PadraoNfse.Abrasf2WebService ||
                padraoNfse == PadraoNfse.Betha ||
                padraoNfse == PadraoNfse.Ginfes ||
                padraoNfse == PadraoNfse.IssNetOnline ||
                padraoNfse == PadraoNfse.Simpliss)
            {
                return FluentFactory<TipoFactory>.Init().SetarValor(2).Criar<ComboBox>();
            }

            if (padraoNfse == PadraoNfse.Sistema4R){
                return FluentFactory<TipoFactory>.Init().SetarValor(3).Criar<ComboBox>();
            }

            // Fallback for all remaining patterns, so a newly added PadraoNfse member silently
            // gets 1 unless it is listed above.
            return FluentFactory<TipoFactory>.Init().SetarValor(1).Criar<ComboBox>();
        }

        /// <summary>
        /// Public, so it can be called alone to rebuild only the reseller group. The Bloco X start
        /// date is DateTime.MinValue, the CNPJ is empty, support e-mail reception is off and
        /// internal code changes are not blocked.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static GrupoConfiguracaoServidor ConfiguracaoRevenda()
        {
            return FluentFactory<GrupoConfiguracaoServidorFactory>
                .Init()
                .SetarRazaoSocial("Revenda Exemplo Ltda")
                .SetarSite("www.revenda.example")
                .SetarEmail("contato@revenda.example")
                .SetarReceberEmailDeSuporte(false)
                .SetarDataInicioEnvioArquivosBlocoX(DateTime.MinValue)
                .SetarCnpj(string.Empty)
                .SetarMensagemRetornoSucessoEnvioSolicitacao("Sua solicitação foi enviada com sucesso")
                .SetarBloquearAlteracaoCodigoInterno(false)
                .Criar<Revenda>();
        }

        /// <summary>
        /// Public backup group builder; calling it creates the backup folder as a side effect.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static GrupoConfiguracaoServidor ConfiguracaoBackup()
        {
            // The directory list starts with exactly one entry, the path from
            // ObterDiretorioBackup, which exists on disk by the time it is added.
            var fabrica = FluentFactory<GrupoConfiguracaoServidorFactory>
                .Init()
                .SetarDiretorios(new List<string>()
                {
                    ObterDiretorioBackup()
                });

            // Continues the same factory chain held in fabrica. It adds one schedule at hour 12
            // that also backs up DF-e files, keeps backups for 15 days, runs a backup when the
            // server starts, and turns on the group-level DF-e backup flag.
            return fabrica
                .SetarHorarios(new List<HorarioBackup>()
                {
                    FluentFactory<HorarioBackupFactory>.Init().SetarHora(12).SetarBackupArquivosDfe(true).Criar()
                })
                .SetarDiasManterBackup(15)
                .SetarGerarBackupIniciarServidor(true)
                .SetarBackupArquivosDfe(FluentFactory<TipoFactory>.Init().SetarValor(true).Criar<Boleano>())
                .Criar<Backup>();
        }

        /// <summary>
        /// Catraca group: empty directory, status-after-collection combo at 0, and both pre-sale
        /// and table/customer-account file generation switched on.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static GrupoConfiguracaoServidor ConfiguracaoCatraca()
        {
            return FluentFactory<GrupoConfiguracaoServidorFactory>
                .Init()
                .SetarDiretorio(string.Empty)
                .SetarStatusComandaAposRecolhimento(FluentFactory<TipoFactory>.Init().SetarValor(0).Criar<ComboBox>())
                .SetarGerarArquivosPreVenda(true)
                .SetarGerarArquivosMesaContaCliente(true)
                .Criar<Catraca>();
        }

        /// <summary>
        /// Automated routine group: the reserved-quantity adjustment is off, and all three of its
        /// times are DateTime.MinValue.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static GrupoConfiguracaoServidor ConfiguracaoRotinaAutomatizada()
        {
            return FluentFactory<GrupoConfiguracaoServidorFactory>
                .Init()
                .SetarExecutarAjustarQuantidadeReservada(false)
                .SetarHorarioAjustarQuantidadeReservada(DateTime.MinValue)
                .SetarSegundoHorarioAjustarQuantidadeReservada(DateTime.MinValue)
                .SetarTerceiroHorarioAjustarQuantidadeReservada(DateTime.MinValue)
                .Criar<RotinaAutomatizada>();
        }

        /// <summary>
        /// Returns the path of a Backup folder beside the application, creating the folder when it
        /// is missing.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static string ObterDiretorioBackup()
        {
            // AppDomain.CurrentDomain.BaseDirectory is the application's base folder, not the
            // current working directory. The result therefore does not change with the process's
            // working directory.
            string diretorio = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Backup");

            // The existence check limits creation to a missing folder. CreateDirectory also
            // creates any missing parent folders. IO or permission errors are not caught here and
            // propagate out through ConfiguracaoBackup and ObterConfiguracaoServidorPadrao.
            if (!Directory.Exists(diretorio))
            {
                Directory.CreateDirectory(diretorio);
            }

            // The same path is returned whether the folder already existed or was just created.
            return diretorio;
        }
    }
}
