/*
 * Holds the general configuration group as one typed value object per setting. The setters are
 * protected, so outside code changes settings through methods such as AtualizarGoogleMapsApiKey,
 * AtualizarNumeroRegistrosSaneamentoIMendes and AtualizarConfiguracaoContabil. The ...Valido
 * properties combine the Valido flags of related settings and treat a missing setting the same as
 * an invalid one. AtualizarNumerosSequenciasMovimentacao gives the two sequence settings the
 * repository's GetById lookup. The constructor always runs the initial fill method, so each new
 * instance starts from what that method assigns.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Dominio;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.SequenciaisMovimentacoes;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais
{
    public partial class Geral : GrupoConfiguracao
    {
        /// <summary>
        /// Each setting is its own type rather than a primitive, and every setter is protected.
        /// Code outside this class and its subclasses can read these settings but cannot assign
        /// them directly.
        /// </summary>
        public virtual CasasDecimaisValorUnitario CasasDecimaisValorUnitario { get; protected set; }
        public virtual CasasDecimaisQuantidade CasasDecimaisQuantidade { get; protected set; }
        public virtual TipoLivroMovimentacaoCombustivel TipoLivroMovimentacaoCombustivel { get; protected set; }
        public virtual TipoAgendamento TipoAgendamento { get; protected set; }
        public virtual PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto { get; protected set; }
        /// <summary>
        /// The property name AtualizarPrecoVendaFiliais differs from its type name
        /// AtualizarPrecoVendaTodasEmpresas. A search by one name will not find the other.
        /// </summary>
        public virtual AtualizarPrecoVendaTodasEmpresas AtualizarPrecoVendaFiliais { get; protected set; }
        public virtual ImprimirFichaCadastral40Colunas ImprimirFichaCadastral40Colunas { get; protected set; }
        public virtual RegistrosPorPaginaProdutoServico RegistrosPorPaginaProdutoServico { get; protected set; }
        public virtual RegistrosPorPaginaPessoa RegistrosPorPaginaPessoa { get; protected set; }
        public virtual LicencaParametrizaSoft LicencaParametrizaSoft { get; protected set; }
        public virtual TokenParametrizaSoft TokenParametrizaSoft { get; protected set; }
        public virtual NumeroRegistrosSaneamentoIMendes NumeroRegistrosSaneamentoIMendes { get; protected set; }
        public virtual AccessKeyShipay AccessKeyShipay { get; protected set; }
        public virtual SecretKeyShipay SecretKeyShipay { get; protected set; }
        public virtual EmailDePagar EmailDePagar { get; protected set; }
        public virtual SenhaDePagar SenhaDePagar { get; protected set; }
        public virtual TokenDePagar TokenDePagar { get; protected set; }
        public virtual QuantidadeMinimaCreditoDePagar QuantidadeMinimaCreditoDePagar { get; protected set; }
        /// <summary>
        /// The property is named UtilizarAmbienteHomologacaoFNRH, but its type is
        /// PermitirAmbienteHomologacaoFNRH. The names differ here too.
        /// </summary>
        public virtual PermitirAmbienteHomologacaoFNRH UtilizarAmbienteHomologacaoFNRH { get; protected set; }
        public virtual AccessKeyFNRH AccessKeyFNRH { get; protected set; }
        public virtual SecretKeyFNRH SecretKeyFNRH { get; protected set; }
        public virtual ResponsavelKeyFNRH ResponsavelKeyFNRH { get; protected set; }
        public virtual VisualizarQuantidadeSaldoNaListaDeProdutosServicos VisualizarQuantidadeSaldoNaListaDeProdutosServicos { get; protected set; }
        public virtual PermitirEnvioDeArquivosFiscaisZenrizoContabil PermitirEnvioDeArquivosFiscaisZenrizoContabil { get; protected set; }
        public virtual QuantidadeItensNotaAjusteMercadoria QuantidadeItensNotaAjusteMercadoria { get; protected set; }
        public virtual TokenZenrizoContabil TokenZenrizoContabil { get; protected set; }
        public virtual EmpresaRelacionadaZenrizoContabil EmpresaRelacionadaZenrizoContabil { get; protected set; }
        public virtual EmailEmpresaZenrizoContabil EmailEmpresaZenrizoContabil { get; protected set; }
        public virtual EmailContadorZenrizoContabil EmailContadorZenrizoContabil { get; protected set; }
        /// <summary>
        /// ScanntechValido reads this setting and the next seven, through Url3. Each of the eight
        /// must be present and valid for that check to pass.
        /// </summary>
        public virtual PermitirSincronizacaoDeDadosScanntech PermitirSincronizacaoDeDadosScanntech { get; protected set; }
        public virtual UsuarioScanntech UsuarioScanntech { get; protected set; }
        public virtual SenhaScanntech SenhaScanntech { get; protected set; }
        public virtual CodigoEmpresaScanntech CodigoEmpresaScanntech { get; protected set; }
        public virtual NumeroLojaScanntech NumeroLojaScanntech { get; protected set; }
        public virtual Url1 Url1 { get; protected set; }
        public virtual Url2 Url2 { get; protected set; }
        public virtual Url3 Url3 { get; protected set; }
        public virtual CasasDecimaisEnviarConcentrador CasasDecimaisEnviarConcentrador { get; protected set; }
        public virtual SomAlertaNotificacao SomAlertaNotificacao { get; protected set; }
        public virtual QuantidadeQuartosExibirMapaQuartos QuantidadeQuartosExibirMapaQuartos { get; protected set; }
        public virtual QuantidadeDiasExibirMapaQuartos QuantidadeDiasExibirMapaQuartos { get; protected set; }
        public virtual HorarioPadraoCheckOut HorarioPadraoCheckOut { get; protected set; }
        public virtual ServicoPadraoHospedagem ServicoPadraoHospedagem { get; protected set; }
        public virtual ServicoPadraoLocacao ServicoPadraoLocacao { get; protected set; }
        /// <summary>
        /// AtualizarNumerosSequenciasMovimentacao dereferences SequenciaHospedagem and
        /// SequenciaLocacao without a null check. Both must be set before that method is called.
        /// </summary>
        public virtual SequenciaHospedagem SequenciaHospedagem { get; protected set; }
        public virtual SequenciaLocacao SequenciaLocacao { get; protected set; }
        public virtual LoginHunit LoginHunit { get; protected set; }
        public virtual SenhaHunit SenhaHunit { get; protected set; }
        public virtual CodigoHotelHunit CodigoHotelHunit { get; protected set; }
        public virtual SenhaControleFechaduras SenhaControleFechaduras { get; protected set; }
        public virtual SituacaoPadraoMapaQuartos SituacaoPadraoMapaQuartos { get; protected set; }
        public virtual Saidas.MostrarDiasAtrasadosGerenciamentoDiario MostrarDiasAtrasadosGerenciamentoDiario { get; protected set; }
        public virtual DiasAtrasoGerenciamentoDiario DiasAtrasoGerenciamentoDiario { get; protected set; }
        public virtual Saidas.MostrarDiasFuturosGerenciamentoDiario MostrarDiasFuturosGerenciamentoDiario { get; protected set; }
        public virtual DiasFuturoGerenciamentoDiario DiasFuturoGerenciamentoDiario { get; protected set; }
        public virtual Saidas.GoogleMapsApiKey GoogleMapsApiKey { get; protected set; }
        public virtual UsarImpresso40ColunasHospedagens UsarImpresso40ColunasHospedagens { get; protected set; }
        public virtual CalcularPrecoPorHoraHospedagem CalcularPrecoPorHoraHospedagem { get; protected set; }
        public virtual UtilizarPrePagoComoDescontoHospedagem UtilizarPrePagoComoDescontoHospedagem { get; protected set; }
        public virtual GerarDavOsAutomaticamenteAoEfetuarCheckOut GerarDavOsAutomaticamenteAoEfetuarCheckOut { get; protected set; }
        public virtual VerificarAnimalEdicao VerificarAnimalEdicao { get; protected set; }
        public virtual EmailAssinanteGuiaDaFarmacia EmailAssinanteGuiaDaFarmacia { get; protected set; }
        public virtual SenhaAssinanteGuiaDaFarmacia SenhaAssinanteGuiaDaFarmacia { get; protected set; }
        public virtual SenhaAssinanteAbcFarma SenhaAssinanteAbcFarma { get; protected set; }
        public virtual AdministradoraCartaoShipay AdministradoraCartaoShipay { get; protected set; }
        public virtual ObservacaoComprovanteReserva ObservacaoComprovanteReserva { get; protected set; }
        public virtual QuantidadeObjetosExibirMapaLocacoes QuantidadeObjetosExibirMapaLocacoes { get; protected set; }
        public virtual QuantidadeDiasExibirMapaLocacoes QuantidadeDiasExibirMapaLocacoes { get; protected set; }
        public virtual HorarioPadraoCheckInHunit HorarioPadraoCheckInHunit { get; protected set; }
        public virtual Saidas.ProtegerPdfExportadoComSenha ProtegerPdfExportadoComSenha { get; protected set; }
        public virtual ObservacaoPadraoImpressoGenericoAnimal ObservacaoPadraoImpressoGenericoAnimal { get; protected set; }
        /// <summary>
        /// The property Dominio has the type Dominio.Dominio, written with the namespace qualifier.
        /// ZenrizoDominioValido reads only this setting.
        /// </summary>
        public virtual Dominio.Dominio Dominio { get; protected set; }
        public virtual SanearIMendesAutomaticamente SanearIMendesAutomaticamente { get; protected set; }
        public virtual TokenPlacaFipe TokenPlacaFipe { get; protected set; }
        public virtual ExigirAutorizacaoTerceiro ExigirAutorizacaoTerceiro { get; protected set; }
        public virtual Saidas.DiasValidadeCashback DiasValidadeCashback { get; protected set; }
        public virtual PermitirSincronizacaoGalsazaPro PermitirSincronizacaoGalsazaPro { get; protected set; }
        public virtual ApiKeyGalsazaPro ApiKeyGalsazaPro { get; protected set; }
        public virtual SecretGalsazaPro SecretGalsazaPro { get; protected set; }
        public virtual UtilizarShipayDePagar UtilizarShipayDePagar { get; protected set; }

        /// <summary>
        /// The new value replaces the old one directly, with no check. Passing null clears the
        /// setting.
        /// </summary>
        public virtual void AtualizarGoogleMapsApiKey(Saidas.GoogleMapsApiKey googleMapsApiKey) => GoogleMapsApiKey = googleMapsApiKey;

        /// <summary>
        /// Like AtualizarGoogleMapsApiKey, this stores the argument as given, null included.
        /// </summary>
        public virtual void AtualizarNumeroRegistrosSaneamentoIMendes(NumeroRegistrosSaneamentoIMendes numeroRegistrosSaneamentoIMendes) => NumeroRegistrosSaneamentoIMendes = numeroRegistrosSaneamentoIMendes;

        /// <summary>
        /// True only when the token and the related company are both non-null and valid. The
        /// permission flag PermitirEnvioDeArquivosFiscaisZenrizoContabil is not read here, unlike
        /// the flags in the GalsazaPro and Scanntech checks.
        /// </summary>
        public virtual bool ZenrizoContabilValido
        {
            get
            {
                // A null setting makes ?.Valido yield null, and null == true is false. So with a
                // valid token and a null company, the result is false.
                return TokenZenrizoContabil?.Valido == true
                    && EmpresaRelacionadaZenrizoContabil?.Valido == true;
            }
        }

        /// <summary>
        /// A null Dominio yields null, which == true turns into false. The result is true only for
        /// a present, valid Dominio.
        /// </summary>
        public virtual bool ZenrizoDominioValido
        {
            get { return Dominio?.Valido == true; }
        }

        /// <summary>
        /// All three GalsazaPro values must be present and valid, the permission flag included. A
        /// null at any step returns false. The checks are independent, so their order does not
        /// change the result.
        /// </summary>
        public virtual bool GalsazaProValido
        {
            get
            {
                // For a null setting, ?.Valido gives null, and null != true holds. A missing
                // setting therefore returns false just as an invalid one does.
                if (PermitirSincronizacaoGalsazaPro?.Valido != true)
                    return false;

                if (ApiKeyGalsazaPro?.Valido != true)
                    return false;

                if (SecretGalsazaPro?.Valido != true)
                    return false;

                // Reached only after all three checks above have passed.
                return true;
            }
        }

        /// <summary>
        /// Requires eight settings, starting with the permission flag. The first one that is null
        /// or invalid returns false. For example, if all are valid except a null Url3, the last
        /// check returns false.
        /// </summary>
        public virtual bool ScanntechValido
        {
            get
            {
                if (PermitirSincronizacaoDeDadosScanntech?.Valido != true)
                    return false;

                if (UsuarioScanntech?.Valido != true)
                    return false;

                if (SenhaScanntech?.Valido != true)
                    return false;

                if (CodigoEmpresaScanntech?.Valido != true)
                    return false;

                if (NumeroLojaScanntech?.Valido != true)
                    return false;

                if (Url1?.Valido != true)
                    return false;

                if (Url2?.Valido != true)
                    return false;

                if (Url3?.Valido != true)
                    return false;

                // Reached only when all eight checks have passed.
                return true;
            }
        }

        /// <summary>
        /// All four values are passed as plain strings, so the order of arguments at a call site is
        /// not checked by type. Swapping emailContabil and emailContador would store each address
        /// in the other field without any error.
        /// </summary>
        public virtual void AtualizarConfiguracaoContabil(string emailContabil, string emailContador, string empresaRelacionadaContabil, string tokenContabil)
        {
            // The second parameter, emailContador, goes to the accountant field. The first
            // parameter, emailContabil, goes to the company email field on the next line.
            EmailContadorZenrizoContabil = new EmailContadorZenrizoContabil(emailContador);
            EmailEmpresaZenrizoContabil = new EmailEmpresaZenrizoContabil(emailContabil);

            // The permission is set to true on every call, whatever the values passed. This method
            // can enable sending but never disables it.
            PermitirEnvioDeArquivosFiscaisZenrizoContabil = new PermitirEnvioDeArquivosFiscaisZenrizoContabil(true);
            // The token and related company are the two fields ZenrizoContabilValido checks. The
            // two email fields set above have no effect on that check.
            TokenZenrizoContabil = new TokenZenrizoContabil(tokenContabil);
            // After this assignment, ZenrizoContabilValido depends only on whether these two new
            // objects report Valido.
            EmpresaRelacionadaZenrizoContabil = new EmpresaRelacionadaZenrizoContabil(empresaRelacionadaContabil);
        }

        /// <summary>
        /// The repository itself is not stored. Only its GetById method is handed to each sequence
        /// as a delegate, for AtualizarDescricaoReferencia to use.
        /// </summary>
        public virtual void AtualizarNumerosSequenciasMovimentacao(ISequenciaMovimentacaoRepositoryRead sequenciaMovimentacaoRepositoryRead)
        {
            // SequenciaHospedagem is updated first and SequenciaLocacao second. If
            // SequenciaHospedagem is null, the exception occurs before SequenciaLocacao is
            // touched.
            SequenciaHospedagem.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
            SequenciaLocacao.AtualizarDescricaoReferencia(sequenciaMovimentacaoRepositoryRead.GetById);
        }

        /// <summary>
        /// Every instance built through this constructor runs the fill method, with no condition at
        /// this call. Settings therefore start with whatever that method assigns.
        /// </summary>
        public Geral()
        {
            // Runs each time this constructor runs, although the method's name speaks only of
            // creating the database.
            PreencherConfiguracoesIniciaisSomenteAoCriarBanco();
        }
    }
}
