/*
 * Builds one ConfiguracaoConversao from a sequence of raw name/value configuration records. Each
 * record's Nome is parsed against two enums, one for system settings and one for server settings.
 * A parsed name is looked up in a ValidarConfiguracao relation table to find its group, and that
 * group picks a setter. The setter converts Valor to int, decimal or bool, or keeps it as text,
 * and writes it into the Geral, Financeiro, Entrada, Saida, Auxiliar or Servidor section. All
 * helpers write into the static _configuracaoConversao field, which ProjectModelAsConversao
 * recreates before its loop, so the helpers only make sense when called from inside that method.
 * After every record is applied, fixed defaults and the financial checks run once.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TalriBex.Framework.Errors;
using TalriBex.Framework.Helpers;
using TalriBex.Framework.Models.Configuracoes;
using TalriBex.Framework.Models.Enums.Configuracoes;
using TalriBex.FrameworkG5.Projections.Configuracoes.Validations;
using TalriBex.ServiceG5.Objects.ConfiguracoesG5;
using TalriBex.ServiceG5.Types;
using Types = TalriBex.ServiceG5.Types.Configuracoes;

namespace TalriBex.FrameworkG5.Projections.Configuracoes
{
    public static class ConfiguracaoProjection
    {
        /// <summary>
        /// Shared target for every Setar helper. It is given a fresh instance at the start of each
        /// ProjectModelAsConversao call, so it holds only what the most recent call has built.
        /// </summary>
        private static ConfiguracaoConversao _configuracaoConversao;

        /// <summary>
        /// The returned object is the same instance held in the static field. A later call assigns
        /// a new instance to the field and does not write into an object returned earlier.
        /// </summary>
        public static ConfiguracaoConversao ProjectModelAsConversao(this IEnumerable<TalriBex.ServiceG5.Objects.ConfiguracoesG5.Configuracoes> configuracoes)
        {
            // Reset first so that settings from a previous call do not carry over into this
            // result.
            _configuracaoConversao = new ConfiguracaoConversao();

            // Records are applied in input order, so a setter reached by two records is called
            // last with the later record's value.
            foreach (var configuracao in configuracoes)
            {
                try
                {
                    // Each record is offered to both the system mapper and the server mapper. A
                    // name that does not parse in a mapper's enum makes that mapper return without
                    // doing anything, so unknown names pass through silently.
                    SetarConfiguracoesSistema(configuracao);
                    SetarConfiguracoesServidor(configuracao);
                }
                catch (Exception e)
                {
                    // Any failure from either mapper, such as a conversion or lookup error, logs
                    // the offending record before the exception leaves the method.
                    ErrorInfo.GerarLog(configuracao);

                    // The new exception adds the record's Id to the message so the row can be
                    // found, and it takes its inner exception from e.InnerException. Processing
                    // stops at this record, and later records are not applied.
                    throw new Exception($"{e.Message} - Id Configuração - {configuracao.Id}", e.InnerException);
                }
            }

            // Runs once after the loop, even for an empty input, so a returned object has the DAV
            // sequence set and the financial checks applied.
            SetarConfiguracaoPadraoSistema();

            return _configuracaoConversao;
        }

        /// <summary>
        /// Post-processing step that relies on the field already holding the fully populated
        /// result.
        /// </summary>
        private static void SetarConfiguracaoPadraoSistema()
        {
            // The DAV output sequence is set unconditionally; no input record controls it.
            _configuracaoConversao.Saida.SetarSequenciaMovimentacaoDav();

            // Must come after the loop, because it inspects ids that the Financeiro records have
            // just written.
            ValidarConfiguracaoFinanceiro(_configuracaoConversao);
        }

        #region [ Configurações Gerais do Sistema ]

        private static void SetarConfiguracoesSistema(TalriBex.ServiceG5.Objects.ConfiguracoesG5.Configuracoes configuracao)
        {
            // Enum.TryParse is case-sensitive in this overload and also accepts numeric strings,
            // so a Nome made of digits parses as the member with that value.
            if (!Enum.TryParse<TalriBex.ServiceG5.Types.Configuracoes>(configuracao.Nome, out var enumeracao)) return;

            // Only the first relation for this enum value is used. An empty relation list yields
            // null through FirstOrDefault and ?., and the HasValue check below then sets nothing.
            var grupoConfiguracao = ValidarConfiguracao.RelacoesGruposConfiguracoes[enumeracao].FirstOrDefault()?.GrupoConfiguracao;
            var valor = configuracao.Valor;

            if (grupoConfiguracao.HasValue)
            {
                // The group checks are separate ifs, but one group value can match only one of
                // them.
                if (grupoConfiguracao == GrupoConfiguracao.Geral)
                    SetarConfiguracaoGeral(_configuracaoConversao, enumeracao, valor);

                if (grupoConfiguracao == GrupoConfiguracao.Financeiro)
                    SetarConfiguracaoFinanceiro(_configuracaoConversao, enumeracao, valor);

                // Entrada settings ignore Valor; the record's presence alone triggers the setter.
                if (grupoConfiguracao == GrupoConfiguracao.Entrada)
                    SetarConfiguracaoEntrada(_configuracaoConversao, enumeracao);

                if (grupoConfiguracao == GrupoConfiguracao.Saida)
                    SetarConfiguracaoSaida(_configuracaoConversao, enumeracao, valor);
            }
        }

        /// <summary>
        /// Same pattern as SetarConfiguracoesSistema, but for the server enum
        /// ConfiguracoesDoServidor and its own relation table.
        /// </summary>
        private static void SetarConfiguracoesServidor(TalriBex.ServiceG5.Objects.ConfiguracoesG5.Configuracoes configuracao)
        {
            if (!Enum.TryParse<TalriBex.ServiceG5.Types.ConfiguracoesDoServidor>(configuracao.Nome, out var enumeracao)) return;

            var grupoConfiguracao = ValidarConfiguracao.RelacoesGruposConfiguracoesServidor[enumeracao].FirstOrDefault()?.GrupoConfiguracao;
            var valor = configuracao.Valor;

            // No HasValue check is needed here, because comparing a null group with an enum value
            // yields false, so a missing relation sets nothing.
            if (grupoConfiguracao == GrupoConfiguracao.Auxiliar)
                SetarConfiguracaoAuxiliar(_configuracaoConversao, enumeracao, valor);

            if (grupoConfiguracao == GrupoConfiguracao.Servidor)
                SetarConfiguracaoServidor(_configuracaoConversao, enumeracao, valor);
        }

        /// <summary>
        /// Example: a record with Nome "CasasDecimaisQuantidade" and Valor "3", whose first
        /// relation is Geral, reaches the second case and calls SetarCasasDecimaisQuantidade with
        /// "3".ToInt(). Enum values not listed here fall through with no effect.
        /// </summary>
        private static void SetarConfiguracaoGeral(ConfiguracaoConversao configuracaoConversao, Types tipoConfiguracao, string valor)
        {
            switch (tipoConfiguracao)
            {
                case Types.CasasDecimaisValorUnitario:
                    configuracaoConversao.Geral.SetarCasasDecimaisValorUnitario(valor.ToInt());
                    break;

                case Types.CasasDecimaisQuantidade:
                    configuracaoConversao.Geral.SetarCasasDecimaisQuantidade(valor.ToInt());
                    break;
            }
        }

        /// <summary>
        /// Percentages go through ToDecimal, ids and counts through ToInt, and the 40-column flag
        /// through ToBool. TipoCalculoJuros is the only value here passed on as raw text.
        /// </summary>
        private static void SetarConfiguracaoFinanceiro(ConfiguracaoConversao configuracaoConversao, Types tipoConfiguracao, string valor)
        {
            switch (tipoConfiguracao)
            {
                case Types.PercentualJurosMes:
                    configuracaoConversao.Financeiro.SetarPercentualJuro(valor.ToDecimal());
                    break;

                case Types.PercentualMulta:
                    configuracaoConversao.Financeiro.SetarPercentualMulta(valor.ToDecimal());
                    break;

                case Types.TipoCalculoJuros:
                    configuracaoConversao.Financeiro.SetarTipoCalculoJuro(valor);
                    break;

                case Types.DiasDeCarenciaParaCalculoDeJurosMulta:
                    configuracaoConversao.Financeiro.SetarDiasCarenciaJuroMulta(valor.ToInt());
                    break;

                // This flag is converted with ToInt, not ToBool, so the setter receives a number.
                case Types.EnviarEmailBoletoAutomaticamente:
                    configuracaoConversao.Financeiro.SetarEmailBoleto(valor.ToInt());
                    break;

                case Types.PlanoContaEntrada:
                    configuracaoConversao.Financeiro.SetarPlanoContaEntrada(valor.ToInt());
                    break;

                case Types.PlanoContaSaida:
                    configuracaoConversao.Financeiro.SetarPlanoContaSaida(valor.ToInt());
                    break;

                case Types.CentroCustoEntrada:
                    configuracaoConversao.Financeiro.SetarCentroCustoEntrada(valor.ToInt());
                    break;

                case Types.CentroCustoSaida:
                    configuracaoConversao.Financeiro.SetarCentroCustoSaida(valor.ToInt());
                    break;

                case Types.ModeloEmailCobrancaInadimplente:
                    configuracaoConversao.Financeiro.SetarModeloEmailCobrancaInadimplente(valor.ToInt());
                    break;

                case Types.ModeloEmailCobrancaAdimplente:
                    configuracaoConversao.Financeiro.SetarModeloEmailCobrancaAdimplente(valor.ToInt());
                    break;

                case Types.ImprimirRecibo40Colunas:
                    configuracaoConversao.Financeiro.SetarImprimirRecibo40Colunas(valor.ToBool());
                    break;
            }
        }

        /// <summary>
        /// Sets to 0 any account-plan or cost-center id whose validity flag on the Financeiro
        /// section is false, and leaves valid ids as read. Example: a PlanoContaEntrada of 12 that
        /// the section reports as invalid becomes 0.
        /// </summary>
        private static void ValidarConfiguracaoFinanceiro(ConfiguracaoConversao configuracaoConversao)
        {
            if (!configuracaoConversao.Financeiro.PlanoContaEntradaValido)
                configuracaoConversao.Financeiro.SetarPlanoContaEntrada(0);

            if (!configuracaoConversao.Financeiro.PlanoContaSaidaValido)
                configuracaoConversao.Financeiro.SetarPlanoContaSaida(0);

            if (!configuracaoConversao.Financeiro.CentroCustoEntradaValido)
                configuracaoConversao.Financeiro.SetarCentroCustoEntrada(0);

            if (!configuracaoConversao.Financeiro.CentroCustoSaidaValido)
                configuracaoConversao.Financeiro.SetarCentroCustoSaida(0);
        }

        /// <summary>
        /// Only SequenciaMovimentacaoNfeEntrada has an effect, and it is switched on by the
        /// record's presence, without a value.
        /// </summary>
        private static void SetarConfiguracaoEntrada(ConfiguracaoConversao configuracaoConversao, Types tipoConfiguracao)
        {
            if (tipoConfiguracao == Types.SequenciaMovimentacaoNfeEntrada)
                configuracaoConversao.Entrada.SetarSequenciaMovimentacaoNfe();
        }

        /// <summary>
        /// Routes output-side settings. The two sequence cases ignore Valor, while the barcode
        /// information, the DANFE orientation and both free-text lines are stored as unconverted
        /// text.
        /// </summary>
        private static void SetarConfiguracaoSaida(ConfiguracaoConversao configuracaoConversao, Types tipoConfiguracao, string valor)
        {
            switch (tipoConfiguracao)
            {
                case Types.SequenciaMovimentacaoNfe:
                    configuracaoConversao.Saida.SetarSequenciaMovimentacaoNfe();
                    break;

                case Types.SequenciaMovimentacaoNfce:
                    configuracaoConversao.Saida.SetarSequenciaMovimentacaoNfce();
                    break;

                case Types.ImprimirDetalheDaVendaNoCupomNfce:
                    configuracaoConversao.Saida.SetarImprimirDetalheDaVendaNfce(valor.ToBool());
                    break;

                case Types.ImprimirComprovanteVendaDelivery40Colunas:
                    configuracaoConversao.Saida.SetarUsarImpresso40ColunasDelivery(valor.ToBool());
                    break;

                case Types.ModeloEmailNotaFiscalEletronica:
                    configuracaoConversao.Saida.SetarModeloEmailNotaFiscalEletronica(valor.ToInt());
                    break;

                case Types.ModeloEmailCupomFiscalEletronico:
                    configuracaoConversao.Saida.SetarModeloEmailCupomFiscalEletronico(valor.ToInt());
                    break;

                case Types.ModeloEmailCartaCorrecao:
                    configuracaoConversao.Saida.SetarModeloEmailCartaCorrecao(valor.ToInt());
                    break;

                case Types.PermitirEstoqueNegativo:
                    configuracaoConversao.Saida.SetarPermitirEstoqueNegativo(valor.ToBool());
                    break;

                case Types.TempoCancelarReservaAutomatico:
                    configuracaoConversao.Saida.SetarTempoCancelamentoReserva(valor.ToInt());
                    break;

                case Types.TempoIntervaloEntreReservas:
                    configuracaoConversao.Saida.SetarTempoIntervaloReserva(valor.ToInt());
                    break;

                case Types.TempoNaoConsumoReservaAutomatico:
                    configuracaoConversao.Saida.SetarTempoNaoConsumo(valor.ToInt());
                    break;

                case Types.InformacaoCodigoBarrasDANFE:
                    configuracaoConversao.Saida.SetarInformacaoCodigoBarras(valor);
                    break;

                case Types.SolicitarInformarClienteAoAbrirDocumentoFiscal:
                    configuracaoConversao.Saida.SetarSolicitarClienteAberturaDocumentoFiscal(valor.ToBool());
                    break;

                // Although it is grouped as output, the DANFE orientation is written to both
                // Entrada and Saida, so the two sections receive the same value.
                case Types.OrientacaoDaDanfeParaAberturaEmitenteMdF:
                    configuracaoConversao.Entrada.SetarOrientacaoDanfe(valor);
                    configuracaoConversao.Saida.SetarOrientacaoDanfe(valor);
                    break;

                case Types.SolicitarInformarVendedorAoAbrirDocumentoFiscal:
                    configuracaoConversao.Saida.SetarSolicitarVendedorAberturaDocumentoFiscal(valor.ToBool());
                    break;

                case Types.ImprimirDuplicataUnicaParaNfceNfeDanfe:
                    configuracaoConversao.Saida.SetarImprimirDuplicataUnica(valor.ToBool());
                    break;

                case Types.TabelaPrecoPadrao:
                    configuracaoConversao.Saida.SetarTabelaPrecoPadrao(valor.ToInt());
                    break;

                case Types.MensagemTextoLivreDoCupomLinha1:
                    configuracaoConversao.Saida.SetarMensagemPromocionalTextoLivreLinha1(valor);
                    break;

                case Types.MensagemTextoLivreDoCupomLinha2:
                    configuracaoConversao.Saida.SetarMensagemPromocionalTextoLivreLinha2(valor);
                    break;
            }
        }

        #endregion [ Configurações Gerais do Sistema ]

        #region [ Configurações Auxiliaries do Servidor ]

        /// <summary>
        /// Email sending settings: user, password and SMTP server are stored as text, the port goes
        /// through ToInt, and the SSL and send-copy flags go through ToBool.
        /// </summary>
        private static void SetarConfiguracaoAuxiliar(ConfiguracaoConversao configuracaoConversao, ConfiguracoesDoServidor tipoConfiguracao, string valor)
        {
            switch (tipoConfiguracao)
            {
                case ConfiguracoesDoServidor.EmailUsuarioEmail:
                    configuracaoConversao.Auxiliar.SetarUsuarioEmail(valor);
                    break;

                case ConfiguracoesDoServidor.EmailSenha:
                    configuracaoConversao.Auxiliar.SetarSenhaEmail(valor);
                    break;

                case ConfiguracoesDoServidor.EmailPortaSMTP:
                    configuracaoConversao.Auxiliar.SetarPortaEmail(valor.ToInt());
                    break;

                case ConfiguracoesDoServidor.EmailServidorSMTP:
                    configuracaoConversao.Auxiliar.SetarServidorSmtp(valor);
                    break;

                case ConfiguracoesDoServidor.EmailSSL:
                    configuracaoConversao.Auxiliar.SetarUsaSsl(valor.ToBool());
                    break;

                case ConfiguracoesDoServidor.EmailEnviarCopia:
                    configuracaoConversao.Auxiliar.SetarEnviaCopiaRemetente(valor.ToBool());
                    break;
            }
        }

        /// <summary>
        /// Writes NFe/NFCe certificate, environment, emission and CSC settings plus reseller data.
        /// Every case except the NFCe contingency one passes Valor on as a raw string.
        /// </summary>
        private static void SetarConfiguracaoServidor(ConfiguracaoConversao configuracaoConversao, ConfiguracoesDoServidor tipoConfiguracao, string valor)
        {
            switch (tipoConfiguracao)
            {
                case ConfiguracoesDoServidor.NFeDeCertificadoA1C1NFCeValidadeDoCertificadoDigitalUtilizado:
                    configuracaoConversao.Servidor.Nfe.SetarValidadeCertificado(valor);
                    break;

                case ConfiguracoesDoServidor.NFeDeCertificadoA1C1NFCeCertificadoDigitalNFeThumbPrint:
                    configuracaoConversao.Servidor.Nfe.SetarCertificadoDigitalNFeThumbPrint(valor);
                    break;

                case ConfiguracoesDoServidor.NFeDeCertificadoA1C1NFCeTipoAmbiente:
                    configuracaoConversao.Servidor.Nfe.SetarTipoAmbiente(valor);
                    break;

                case ConfiguracoesDoServidor.NFeDeCertificadoA1C1NFeTipoEmissao:
                    configuracaoConversao.Servidor.Nfe.SetarTipoEmissaoNfe(valor);
                    break;

                case ConfiguracoesDoServidor.NFeDeCertificadoA1C1NFeModalidadeContigenciaPadrao:
                    configuracaoConversao.Servidor.Nfe.SetarModalidadeContingenciaPadraoNfe(valor);
                    break;

                case ConfiguracoesDoServidor.NFeDeCertificadoA1C1NFCeTiposDeEmissao:
                    configuracaoConversao.Servidor.Nfe.SetarTiposEmissaoNfce(valor);
                    break;

                case ConfiguracoesDoServidor.NFeDeCertificadoA1C1NFCeModalidadeContigenciaPadrao:
                    // This case ignores Valor and always stores the name of ContingenciaOffLine,
                    // so the stored NFCe contingency modality does not depend on the record.
                    configuracaoConversao.Servidor.Nfe.SetarModalidadeContingenciaPadraoNfce(TipoModalidadeContingenciaPadraoNfce.ContingenciaOffLine.ToString());
                    break;

                case ConfiguracoesDoServidor.NFeDeCertificadoA1C1NFCeIdentificadorCSC:
                    configuracaoConversao.Servidor.Nfe.SetarIdentificadorCscNfce(valor);
                    break;

                case ConfiguracoesDoServidor.NFeDeCertificadoA1C1NFCeCodigoSegurancaContribuinteCSC:
                    configuracaoConversao.Servidor.Nfe.SetarCscCodigoSegurancaContribuinteNfce(valor);
                    break;

                case ConfiguracoesDoServidor.RevendaEmpresaNome:
                    configuracaoConversao.Servidor.Revenda.SetarRazaoSocial(valor);
                    break;

                case ConfiguracoesDoServidor.RevendaEmpresaContato:
                    configuracaoConversao.Servidor.Revenda.SetarContato(valor);
                    break;
            }
        }

        #endregion [ Configurações Auxiliaries do Servidor ]
    }
}
