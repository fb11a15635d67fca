/*
 * Holds part of the server settings for electronic fiscal documents (NFC-e, NF-e, CT-e, MDF-e and
 * NFS-e): certificate data, credentials, NFS-e parameters, feature flags and emission-type
 * settings, each wrapped in its own typed object. Outside code can only read most members, because
 * their setters are protected. Three Obter methods combine a stored emission-type value with a
 * default contingency modality to pick the emission type: a value of 1 means NORMAL, and any other
 * value means the modality's type. A few Setar methods and one merge method are the public ways to
 * change state.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Validation;
using TipoEmissao = MelriRa.Infrastructure.Crosscutting.DFe.Util.Configuracoes.TipoEmissao;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos
{
    public partial class NFe : GrupoConfiguracaoServidor
    {
        #region NFC-E

        #region CSCCodigoSegurancaContribuinteNFCe
        /// <summary>
        /// Its Valor alone decides NfceConfigurada below.
        /// </summary>
        public virtual CSCCodigoSegurancaContribuinteNFCe CSCCodigoSegurancaContribuinteNFCe { get; protected set; }
        #endregion

        #region IdentificadorCSCNFCe
        public virtual IdentificadorCSCNFCe IdentificadorCSCNFCe { get; protected set; }
        #endregion

        #region ModalidadeContingenciaPadraoNFCe
        /// <summary>
        /// Read by ObterTipoEmissaoNFCe only when TipoEmissaoNFCe.Valor differs from 1.
        /// </summary>
        public virtual ModalidadeContingenciaPadraoNFCe ModalidadeContingenciaPadraoNFCe { get; protected set; }
        #endregion

        #region TipoEmissaoNFCe
        public virtual TipoEmissaoNFCe TipoEmissaoNFCe { get; protected set; }

        /// <summary>
        /// Chooses the NFC-e emission type. For example, Valor 1 gives TipoEmissao.NORMAL, while
        /// Valor 2 gives ModalidadeContingenciaPadraoNFCe.TipoEmissao. Neither property is
        /// null-checked, so TipoEmissaoNFCe must be set, and so must the modality whenever Valor is
        /// not 1.
        /// </summary>
        public virtual TipoEmissao ObterTipoEmissaoNFCe()
            => TipoEmissaoNFCe.Valor != 1 ? ModalidadeContingenciaPadraoNFCe.TipoEmissao : TipoEmissao.NORMAL;

        /// <summary>
        /// Replaces only the stored value object and leaves the contingency modality as it is. The
        /// next ObterTipoEmissaoNFCe call reflects the change.
        /// </summary>
        public virtual void SetarTipoEmissaoNFCe(TipoEmissaoNFCe tipoEmissaoNfCe) => TipoEmissaoNFCe = tipoEmissaoNfCe;
        #endregion


        #endregion

        #region TipoEmissaoCTe
        public virtual TipoEmissaoCTe TipoEmissaoCTe { get; protected set; }
        #endregion

        #region TipoAmbiente
        public virtual TipoAmbiente TipoAmbiente { get; protected set; }
        #endregion

        #region CertificadoDigitalNFeThumbPrint
        public virtual CertificadoDigitalNFeThumbPrint CertificadoDigitalNFeThumbPrint { get; protected set; }
        #endregion

        #region Pin
        public virtual Pin Pin { get; protected set; }
        #endregion

        #region ModalidadeContingenciaPadraoNfe
        public virtual ModalidadeContingenciaPadraoNfe ModalidadeContingenciaPadraoNfe { get; protected set; }
        #endregion

        #region TipoEmissaoNFe
        public virtual TipoEmissaoNFe TipoEmissaoNFe { get; protected set; }

        /// <summary>
        /// Uses the same rule as the NFC-e version but reads the NF-e pair. Valor 1 gives NORMAL,
        /// and any other value gives ModalidadeContingenciaPadraoNfe.TipoEmissao, which must then
        /// be non-null.
        /// </summary>
        public virtual TipoEmissao ObterTipoEmissaoNFe()
            => TipoEmissaoNFe.Valor != 1 ? ModalidadeContingenciaPadraoNfe.TipoEmissao : TipoEmissao.NORMAL;
        #endregion

        #region ValidadeCertificado
        public virtual ValidadeCertificado ValidadeCertificado { get; protected set; }
        #endregion

        #region DiasAvisoVencimentoCertificado
        public virtual DiasAvisoVencimentoCertificado DiasAvisoVencimentoCertificado { get; protected set; }
        #endregion

        #region DiasAvisoCriticoVencimentoCertificado
        public virtual DiasAvisoCriticoVencimentoCertificado DiasAvisoCriticoVencimentoCertificado { get; protected set; }
        #endregion

        #region ModalidadeContingenciaPadraoCTe
        public virtual ModalidadeContingenciaPadraoCTe ModalidadeContingenciaPadraoCTe { get; protected set; }
        #endregion

        #region TipoEmissaoMDFe
        public virtual TipoEmissaoMDFe TipoEmissaoMDFe { get; protected set; }
        #endregion

        #region TipoEnvioLoteNFe
        public virtual TipoEnvioLoteNFe TipoEnvioLoteNFe { get; protected set; }
        #endregion

        #region TipoEnvioLoteNFCe
        public virtual TipoEnvioLoteNFCe TipoEnvioLoteNFCe { get; protected set; }
        #endregion

        #region TipoEnvioLoteNFSe
        public virtual TipoEnvioLoteNFSe TipoEnvioLoteNFSe { get; protected set; }
        #endregion

        /// <summary>
        /// Applies the same value-1 rule to the CT-e pair (TipoEmissaoCTe and
        /// ModalidadeContingenciaPadraoCTe) and has the same non-null preconditions.
        /// </summary>
        public virtual TipoEmissao ObterTipoEmissaoCTe()
            => TipoEmissaoCTe.Valor != 1 ? ModalidadeContingenciaPadraoCTe.TipoEmissao : TipoEmissao.NORMAL;

        #region LoginNfse
        public virtual LoginNfse LoginNfse { get; protected set; }
        #endregion

        #region SenhaNfse
        public virtual SenhaNfse SenhaNfse { get; protected set; }
        #endregion

        #region NumeroAEDFe
        public virtual NumeroAEDFe NumeroAEDFe { get; protected set; }
        #endregion

        #region CodigoUsuario
        public virtual CodigoUsuario CodigoUsuario { get; protected set; }
        #endregion

        #region CodigoContribuinte
        public virtual CodigoContribuinte CodigoContribuinte { get; protected set; }
        #endregion

        #region ChavePrivadaNfseIssWeb
        public virtual ChavePrivadaNfseIssWeb ChavePrivadaNfseIssWeb { get; protected set; }
        #endregion

        #region UsuarioNfseIssWeb
        public virtual UsuarioNfseIssWeb UsuarioNfseIssWeb { get; protected set; }
        #endregion

        #region SenhaNfseIssWeb
        public virtual SenhaNfseIssWeb SenhaNfseIssWeb { get; protected set; }
        #endregion

        #region NfceConfigurada
        /// <summary>
        /// True only when the CSC object exists and its Valor is neither null nor empty. A missing
        /// object, a null Valor or "" all give false, and the null-conditional operator keeps the
        /// missing-object case from throwing.
        /// </summary>
        public virtual bool NfceConfigurada => !string.IsNullOrEmpty(CSCCodigoSegurancaContribuinteNFCe?.Valor);
        #endregion

        public virtual ParametrosNfse ParametrosNfse { get; protected set; }

        public virtual ParametrosNfseNacional ParametrosNfseNacional { get; protected set; }

        #region GerarNovosCodigosPagamentoNt2020006
        /// <summary>
        /// These boolean flags have only protected setters, so they stay false unless this class or
        /// a subclass assigns them.
        /// </summary>
        public virtual bool GerarNovosCodigosPagamentoNt2020006 { get; protected set; }
        #endregion

        #region GerarQRVersao3Nt2025001
        public virtual bool GerarQRVersao3Nt2025001 { get; protected set; }
        #endregion

        #region GerarCamposReferenteReformaTributariaConsumo
        public virtual bool GerarCamposReferenteReformaTributariaConsumo { get; protected set; }
        #endregion

        #region EnviarEventosConciliacaoFinanceira
        public virtual bool EnviarEventosConciliacaoFinanceira { get; protected set; }
        #endregion
        #region TransmitirNfceEmContingenciaAutomaticamente
        /// <summary>
        /// Changed from outside only through SetarTransmitirNfceEmContingenciaAutomaticamente.
        /// </summary>
        public virtual bool TransmitirNfceEmContingenciaAutomaticamente { get; protected set; }
        #endregion
        #region TransmitirNotasFiscaisConsumidorEletronicaEmSegundoPlano
        public virtual TransmitirNotasFiscaisConsumidorEletronicaEmSegundoPlano TransmitirNotasFiscaisConsumidorEletronicaEmSegundoPlano { get; protected set; }
        #endregion

        #region InscricaoSequencialNfseSiappa
        public virtual InscricaoSequencialNfseSiappa InscricaoSequencialNfseSiappa { get; protected set; }
        #endregion

        #region SenhaNfseSiappa
        public virtual SenhaNfseSiappa SenhaNfseSiappa { get; protected set; }
        #endregion

        #region ArquivoAutorizacaoRps
        public virtual ArquivoAutorizacaoRps ArquivoAutorizacaoRps { get; protected set; }
        #endregion

        #region ChaveAcesso
        public virtual ChaveAcesso ChaveAcesso { get; protected set; }
        #endregion

        #region TipoAmbienteNfse
        public virtual TipoAmbienteNfse TipoAmbienteNfse { get; protected set; }
        #endregion

        #region PossuiCnc
        public virtual bool PossuiCnc { get; protected set; }
        /// <summary>
        /// Overwrites the flag directly and does no other work.
        /// </summary>
        public virtual void SetarPossuiCnc(bool possuiCnc) => PossuiCnc = possuiCnc;
        #endregion

        #region RejeicoesParaTransmitirNfceEmContingenciaAutomaticamente
        /// <summary>
        /// Grows only through AdicionarRejeicoesParaTransmitirNfceEmContingenciaAutomaticamente,
        /// which merges entries. No method in this class removes entries.
        /// </summary>
        public virtual ListaRejeicoes RejeicoesParaTransmitirNfceEmContingenciaAutomaticamente { get; protected set; }

        #region SetarTransmitirNfceEmContingenciaAutomaticamente
        /// <summary>
        /// Changes only the flag. The stored rejection list stays untouched whichever value is
        /// passed.
        /// </summary>
        public virtual void SetarTransmitirNfceEmContingenciaAutomaticamente(bool transmitirNfceEmContingenciaAutomaticamente) => TransmitirNfceEmContingenciaAutomaticamente = transmitirNfceEmContingenciaAutomaticamente;
        #endregion
        #endregion

        #region TipoDescontoNfse
        public virtual TipoDescontoNfse TipoDescontoNfse { get; protected set; }

        #region SetarParametrosNfse
        /// <summary>
        /// Replaces the whole parameter object reference, and null is stored as given.
        /// </summary>
        public virtual void SetarParametrosNfse(ParametrosNfse parametrosNfse) => ParametrosNfse = parametrosNfse;
        #endregion

        #region SetarParametrosNfseNacional
        /// <summary>
        /// Replaces the whole national NFS-e parameter object reference, and null is stored as
        /// given.
        /// </summary>
        public virtual void SetarParametrosNfseNacional(ParametrosNfseNacional parametrosNfseNacional) => ParametrosNfseNacional = parametrosNfseNacional;
        #endregion

        #endregion

        #region AdicionarRejeicoesParaTransmitirNfceEmContingenciaAutomaticamente
        /// <summary>
        /// Merges new rejection strings into the stored list without duplicates. A null stored
        /// list, a null Valor or a null argument is treated as empty. For example, a stored list of
        /// ["a","b"] plus ["b","c"] gives ["a","b","c"].
        /// </summary>
        public virtual void AdicionarRejeicoesParaTransmitirNfceEmContingenciaAutomaticamente(IEnumerable<string> rejeicoes)
        {
            // Existing entries come first, so Distinct keeps their original order and appends only
            // new strings. Distinct compares with default string equality, which is
            // case-sensitive. Cast<string> throws InvalidCastException if a stored element is not
            // a string.
            var rejeicoesConvertidas = (RejeicoesParaTransmitirNfceEmContingenciaAutomaticamente?.Valor?.Cast<string>() ?? Enumerable.Empty<string>())
                .Concat(rejeicoes ?? Enumerable.Empty<string>())
                .Distinct()
                .ToList();
            // Always assigns a new ListaRejeicoes, even when nothing new was added, instead of
            // changing the old instance.
            RejeicoesParaTransmitirNfceEmContingenciaAutomaticamente = new ListaRejeicoes(rejeicoesConvertidas);
        }


        #endregion

        #region Construtores

        public NFe()
        {
            // This is the constructor's only step. Any setting that InicializarConfiguracoes
            // leaves unassigned stays null, which the Obter methods above do not tolerate.
            InicializarConfiguracoes();
        }

        #endregion
    }
}
