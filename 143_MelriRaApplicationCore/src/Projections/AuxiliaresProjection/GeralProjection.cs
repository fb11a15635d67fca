/*
 * Converts the general configuration aggregate Geral to and from its transport form GeralDto
 * through two extension methods. Outbound, ProjectedAsDto reads each setting off the aggregate,
 * converts it with that setting's own ProjectedAsDto overload, and stores it in the DTO property
 * of the same name. Inbound, Morfar turns each DTO setting back into a domain value with its own
 * Morfar overload and passes it to a setter on a fluent factory chain, which ends by creating the
 * Geral. The two methods must be kept in step by hand. A setting added to one side but not the
 * other is silently dropped when data round-trips through the DTO.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Gerais;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Tipos;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    /// <summary>
    /// Holds no fields, so neither conversion keeps state between calls or depends on the other
    /// having run first. All per-setting behaviour lives in the ProjectedAsDto and Morfar overloads
    /// for each setting's type and in the factory used by Morfar. To add a setting, add a line to
    /// both methods, plus the matching DTO property and factory setter.
    /// </summary>
    public static class GeralProjection
    {
        /// <summary>
        /// Builds the DTO property by property, and names match exactly on both sides: geral.Url1
        /// becomes dto.Url1 and geral.Dominio becomes dto.Dominio. A null geral throws
        /// NullReferenceException on the first property access. An extension method can be invoked
        /// on a null receiver, but reading geral.CasasDecimaisValorUnitario cannot. A null
        /// individual setting is handed straight to its own ProjectedAsDto overload, so the outcome
        /// depends on that overload rather than on this method. Secret-named settings are projected
        /// the same way as every other setting.
        /// </summary>
        public static GeralDto ProjectedAsDto(this Geral geral)
        {
            // The object initializer assigns properties in the order written, and each setting's
            // projection runs just before its assignment. Any GeralDto property not listed here
            // keeps its default value, which is null for reference types. A setting omitted here
            // would therefore reach clients as null instead of failing. If one projection throws,
            // the exception escapes and no partly filled DTO is returned.
            return new GeralDto()
            {
                CasasDecimaisValorUnitario = geral.CasasDecimaisValorUnitario.ProjectedAsDto(),
                CasasDecimaisQuantidade = geral.CasasDecimaisQuantidade.ProjectedAsDto(),
                TipoLivroMovimentacaoCombustivel = geral.TipoLivroMovimentacaoCombustivel.ProjectedAsDto(),
                CasasDecimaisEnviarConcentrador = geral.CasasDecimaisEnviarConcentrador.ProjectedAsDto(),
                TipoAgendamento = geral.TipoAgendamento.ProjectedAsDto(),
                PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto = geral.PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto.ProjectedAsDto(),
                AtualizarPrecoVendaFiliais = geral.AtualizarPrecoVendaFiliais.ProjectedAsDto(),
                ImprimirFichaCadastral40Colunas = geral.ImprimirFichaCadastral40Colunas.ProjectedAsDto(),
                RegistrosPorPaginaProdutoServico = geral.RegistrosPorPaginaProdutoServico.ProjectedAsDto(),
                RegistrosPorPaginaPessoa = geral.RegistrosPorPaginaPessoa.ProjectedAsDto(),
                LicencaParametrizaSoft = geral.LicencaParametrizaSoft.ProjectedAsDto(),
                TokenParametrizaSoft = geral.TokenParametrizaSoft.ProjectedAsDto(),
                NumeroRegistrosSaneamentoIMendes = geral.NumeroRegistrosSaneamentoIMendes.ProjectedAsDto(),
                AccessKeyShipay = geral.AccessKeyShipay.ProjectedAsDto(),
                SecretKeyShipay = geral.SecretKeyShipay.ProjectedAsDto(),
                UtilizarAmbienteHomologacaoFNRH = geral.UtilizarAmbienteHomologacaoFNRH.ProjectedAsDto(),
                AccessKeyFNRH = geral.AccessKeyFNRH.ProjectedAsDto(),
                SecretKeyFNRH = geral.SecretKeyFNRH.ProjectedAsDto(),
                ResponsavelKeyFNRH = geral.ResponsavelKeyFNRH.ProjectedAsDto(),
                EmailDePagar = geral.EmailDePagar.ProjectedAsDto(),
                SenhaDePagar = geral.SenhaDePagar.ProjectedAsDto(),
                TokenDePagar = geral.TokenDePagar.ProjectedAsDto(),
                QuantidadeMinimaCreditoDePagar = geral.QuantidadeMinimaCreditoDePagar.ProjectedAsDto(),
                QuantidadeItensNotaAjusteMercadoria = geral.QuantidadeItensNotaAjusteMercadoria.ProjectedAsDto(),
                PermitirEnvioDeArquivosFiscaisZenrizoContabil = geral.PermitirEnvioDeArquivosFiscaisZenrizoContabil.ProjectedAsDto(),
                TokenZenrizoContabil = geral.TokenZenrizoContabil.ProjectedAsDto(),
                EmpresaRelacionadaZenrizoContabil = geral.EmpresaRelacionadaZenrizoContabil.ProjectedAsDto(),
                VisualizarQuantidadeSaldoNaListaDeProdutosServicos = geral.VisualizarQuantidadeSaldoNaListaDeProdutosServicos.ProjectedAsDto(),
                EmailEmpresaZenrizoContabil = geral.EmailEmpresaZenrizoContabil.ProjectedAsDto(),
                EmailContadorZenrizoContabil = geral.EmailContadorZenrizoContabil.ProjectedAsDto(),
                PermitirSincronizacaoDeDadosScanntech = geral.PermitirSincronizacaoDeDadosScanntech.ProjectedAsDto(),
                UsuarioScanntech = geral.UsuarioScanntech.ProjectedAsDto(),
                SenhaScanntech = geral.SenhaScanntech.ProjectedAsDto(),
                CodigoEmpresaScanntech = geral.CodigoEmpresaScanntech.ProjectedAsDto(),
                NumeroLojaScanntech = geral.NumeroLojaScanntech.ProjectedAsDto(),
                Url1 = geral.Url1.ProjectedAsDto(),
                Url2 = geral.Url2.ProjectedAsDto(),
                Url3 = geral.Url3.ProjectedAsDto(),
                QuantidadeQuartosExibirMapaQuartos = geral.QuantidadeQuartosExibirMapaQuartos.ProjectedAsDto(),
                QuantidadeDiasExibirMapaQuartos = geral.QuantidadeDiasExibirMapaQuartos.ProjectedAsDto(),
                HorarioPadraoCheckOut = geral.HorarioPadraoCheckOut.ProjectedAsDto(),
                ServicoPadraoHospedagem= geral.ServicoPadraoHospedagem.ProjectedAsDto(),
                SequenciaHospedagem = geral.SequenciaHospedagem.ProjectedAsDto(),
                LoginHunit = geral.LoginHunit.ProjectedAsDto(),
                SenhaHunit = geral.SenhaHunit.ProjectedAsDto(),
                CodigoHotelHunit = geral.CodigoHotelHunit.ProjectedAsDto(),
                SenhaControleFechaduras = geral.SenhaControleFechaduras.ProjectedAsDto(),
                SituacaoPadraoMapaQuartos = geral.SituacaoPadraoMapaQuartos.ProjectedAsDto(),
                SomAlertaNotificacao = geral.SomAlertaNotificacao.ProjectedAsDto(),
                MostrarDiasAtrasadosGerenciamentoDiario = geral.MostrarDiasAtrasadosGerenciamentoDiario.ProjectedAsDto(),
                DiasAtrasoGerenciamentoDiario = geral.DiasAtrasoGerenciamentoDiario.ProjectedAsDto(),
                MostrarDiasFuturosGerenciamentoDiario = geral.MostrarDiasFuturosGerenciamentoDiario.ProjectedAsDto(),
                DiasFuturoGerenciamentoDiario = geral.DiasFuturoGerenciamentoDiario.ProjectedAsDto(),
                GoogleMapsApiKey = geral.GoogleMapsApiKey.ProjectedAsDto(),
                UsarImpresso40ColunasHospedagens = geral.UsarImpresso40ColunasHospedagens.ProjectedAsDto(),
                CalcularPrecoPorHoraHospedagem = geral.CalcularPrecoPorHoraHospedagem.ProjectedAsDto(),
                UtilizarPrePagoComoDescontoHospedagem = geral.UtilizarPrePagoComoDescontoHospedagem.ProjectedAsDto(),
                GerarDavOsAutomaticamenteAoEfetuarCheckOut = geral.GerarDavOsAutomaticamenteAoEfetuarCheckOut.ProjectedAsDto(),
                VerificarAnimalEdicao = geral.VerificarAnimalEdicao.ProjectedAsDto(),
                EmailAssinanteGuiaDaFarmacia = geral.EmailAssinanteGuiaDaFarmacia.ProjectedAsDto(),
                SenhaAssinanteGuiaDaFarmacia = geral.SenhaAssinanteGuiaDaFarmacia.ProjectedAsDto(),
                SenhaAssinanteAbcFarma = geral.SenhaAssinanteAbcFarma.ProjectedAsDto(),
                AdministradoraCartaoShipay = geral.AdministradoraCartaoShipay.ProjectedAsDto(),
                ObservacaoComprovanteReserva = geral.ObservacaoComprovanteReserva.ProjectedAsDto(),
                QuantidadeObjetosExibirMapaLocacoes = geral.QuantidadeObjetosExibirMapaLocacoes.ProjectedAsDto(),
                QuantidadeDiasExibirMapaLocacoes = geral.QuantidadeDiasExibirMapaLocacoes.ProjectedAsDto(),
                HorarioPadraoCheckInHunit = geral.HorarioPadraoCheckInHunit.ProjectedAsDto(),
                ServicoPadraoLocacao = geral.ServicoPadraoLocacao.ProjectedAsDto(),
                SequenciaLocacao = geral.SequenciaLocacao.ProjectedAsDto(),
                ProtegerPdfExportadoComSenha = geral.ProtegerPdfExportadoComSenha.ProjectedAsDto(),
                ObservacaoPadraoImpressoGenericoAnimal = geral.ObservacaoPadraoImpressoGenericoAnimal.ProjectedAsDto(),
                Dominio = geral.Dominio.ProjectedAsDto(),
                SanearIMendesAutomaticamente = geral.SanearIMendesAutomaticamente.ProjectedAsDto(),
                TokenPlacaFipe = geral.TokenPlacaFipe.ProjectedAsDto(),
                ExigirAutorizacaoTerceiro = geral.ExigirAutorizacaoTerceiro.ProjectedAsDto(),
                DiasValidadeCashback = geral.DiasValidadeCashback.ProjectedAsDto(),
                PermitirSincronizacaoGalsazaPro = geral.PermitirSincronizacaoGalsazaPro.ProjectedAsDto(),
                ApiKeyGalsazaPro = geral.ApiKeyGalsazaPro.ProjectedAsDto(),
                SecretGalsazaPro = geral.SecretGalsazaPro.ProjectedAsDto(),
                UtilizarShipayDePagar = geral.UtilizarShipayDePagar.ProjectedAsDto()
            };
        }

        /// <summary>
        /// Rebuilds the aggregate from the DTO, the reverse of ProjectedAsDto. Some setter names
        /// differ from the DTO property names, so search by both when tracing a value.
        /// AtualizarPrecoVendaFiliais feeds SetarAtualizarPrecoVendaTodasEmpresas,
        /// ImprimirFichaCadastral40Colunas feeds SetarImpressaoFichaCadastral, and Dominio feeds
        /// SetarConfiguracaoDominio. A null geralDto throws NullReferenceException on the first
        /// property read inside the chain.
        /// </summary>
        public static Geral Morfar(this GeralDto geralDto)
        {
            // Init starts the fluent chain on GrupoConfiguracaoFactory, each Setar call
            // contributes one converted value, and Criar<Geral>() produces the result. Each DTO
            // entry's Morfar result is cast to Tipo before it reaches its setter. The one
            // exception is Dominio, which is cast to GrupoConfiguracao because
            // SetarConfiguracaoDominio takes that type. The setter order does not follow
            // ProjectedAsDto. For example, SetarVisualizarQuantidadeSaldoNaListaDeProdutosServicos
            // comes before SetarQuantidadeItensNotaAjusteMercadoria here, and
            // SetarSituacaoPadraoMapaQuartos comes after the daily-management settings. Values are
            // matched to settings by the setter called, not by position. An exception from any
            // per-setting Morfar or cast stops the chain before Criar<Geral>() runs, so the method
            // either returns a created Geral or throws.
            return FluentFactory<GrupoConfiguracaoFactory>.Init().
                SetarCasasDecimaisValorUnitario(((Tipo)geralDto.CasasDecimaisValorUnitario.Morfar())).
                SetarCasasDecimaisQuantidade(((Tipo)geralDto.CasasDecimaisQuantidade.Morfar())).
                SetarTipoLivroMovimentacaoCombustivel(((Tipo)geralDto.TipoLivroMovimentacaoCombustivel.Morfar())).
                SetarCasasDecimaisEnviarConcentrador(((Tipo)geralDto.CasasDecimaisEnviarConcentrador.Morfar())).
                SetarTipoAgendamento(((Tipo)geralDto.TipoAgendamento.Morfar())).
                SetarPermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto(((Tipo)geralDto.PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto.Morfar())).
                SetarAtualizarPrecoVendaTodasEmpresas(((Tipo)geralDto.AtualizarPrecoVendaFiliais.Morfar())).
                SetarImpressaoFichaCadastral(((Tipo)geralDto.ImprimirFichaCadastral40Colunas.Morfar())).
                SetarRegistrosPorPaginaProdutoServico(((Tipo)geralDto.RegistrosPorPaginaProdutoServico.Morfar())).
                SetarRegistrosPorPaginaPessoa(((Tipo)geralDto.RegistrosPorPaginaPessoa.Morfar())).
                SetarLicencaParametrizaSoft(((Tipo)geralDto.LicencaParametrizaSoft.Morfar())).
                SetarTokenParametrizaSoft(((Tipo)geralDto.TokenParametrizaSoft.Morfar())).
                SetarNumeroRegistrosSaneamentoIMendes(((Tipo)geralDto.NumeroRegistrosSaneamentoIMendes.Morfar())).
                SetarAccessKeyShipay(((Tipo)geralDto.AccessKeyShipay.Morfar())).
                SetarSecretKeyShipay(((Tipo)geralDto.SecretKeyShipay.Morfar())).
                SetarUtilizaAmbienteHomologacaoFNRH(((Tipo)geralDto.UtilizarAmbienteHomologacaoFNRH.Morfar())).
                SetarAccessKeyFNRH(((Tipo)geralDto.AccessKeyFNRH.Morfar())).
                SetarSecretKeyFNRH(((Tipo)geralDto.SecretKeyFNRH.Morfar())).
                SetarResponsavelKeyFNRH(((Tipo)geralDto.ResponsavelKeyFNRH.Morfar())).
                SetarEmailDePagar(((Tipo)geralDto.EmailDePagar.Morfar())).
                SetarSenhaDePagar(((Tipo)geralDto.SenhaDePagar.Morfar())).
                SetarTokenDePagar(((Tipo)geralDto.TokenDePagar.Morfar())).
                SetarQuantidadeMinimaCreditoDePagar(((Tipo)geralDto.QuantidadeMinimaCreditoDePagar.Morfar())).
                SetarVisualizarQuantidadeSaldoNaListaDeProdutosServicos(((Tipo)geralDto.VisualizarQuantidadeSaldoNaListaDeProdutosServicos.Morfar())).
                SetarQuantidadeItensNotaAjusteMercadoria(((Tipo)geralDto.QuantidadeItensNotaAjusteMercadoria.Morfar())).
                SetarPermitirEnvioDeArquivosFiscaisZenrizoContabil(((Tipo)geralDto.PermitirEnvioDeArquivosFiscaisZenrizoContabil.Morfar())).
                SetarTokenZenrizoContabil(((Tipo)geralDto.TokenZenrizoContabil.Morfar())).
                SetarEmpresaRelacionadaZenrizoContabil(((Tipo)geralDto.EmpresaRelacionadaZenrizoContabil.Morfar())).
                SetarEmailEmpresaZenrizoContabil(((Tipo)geralDto.EmailEmpresaZenrizoContabil.Morfar())).
                SetarEmailContadorZenrizoContabil(((Tipo)geralDto.EmailContadorZenrizoContabil.Morfar())).
                SetarPermitirSincronizacaoDeDadosScanntech(((Tipo)geralDto.PermitirSincronizacaoDeDadosScanntech.Morfar())).
                SetarUsuarioScanntech(((Tipo)geralDto.UsuarioScanntech.Morfar())).
                SetarSenhaScanntech(((Tipo)geralDto.SenhaScanntech.Morfar())).
                SetarCodigoEmpresaScanntech(((Tipo)geralDto.CodigoEmpresaScanntech.Morfar())).
                SetarNumeroLojaScanntech(((Tipo)geralDto.NumeroLojaScanntech.Morfar())).
                SetarUrl1(((Tipo)geralDto.Url1.Morfar())).
                SetarUrl2(((Tipo)geralDto.Url2.Morfar())).
                SetarUrl3(((Tipo)geralDto.Url3.Morfar())).
                SetarQuantidadeQuartosExibirMapaQuartos(((Tipo)geralDto.QuantidadeQuartosExibirMapaQuartos.Morfar())).
                SetarHorarioPadraoCheckOut(((Tipo)geralDto.HorarioPadraoCheckOut.Morfar())).
                SetarQuantidadeDiasExibirMapaQuartos(((Tipo)geralDto.QuantidadeDiasExibirMapaQuartos.Morfar())).
                SetarServicoPadraoHospedagem(((Tipo)geralDto.ServicoPadraoHospedagem.Morfar())).
                SetarSequenciaHospedagem(((Tipo)geralDto.SequenciaHospedagem.Morfar())).
                SetarLoginHunit(((Tipo)geralDto.LoginHunit.Morfar())).
                SetarSenhaHunit(((Tipo)geralDto.SenhaHunit.Morfar())).
                SetarCodigoHotelHunit(((Tipo)geralDto.CodigoHotelHunit.Morfar())).
                SetarSenhaControleFechaduras(((Tipo)geralDto.SenhaControleFechaduras.Morfar())).
                SetarSomAlertaNotificacao(((Tipo)geralDto.SomAlertaNotificacao.Morfar())).
                SetarMostrarDiasAtrasadosGerenciamentoDiario(((Tipo)geralDto.MostrarDiasAtrasadosGerenciamentoDiario.Morfar())).
                SetarDiasAtrasoGerenciamentoDiario(((Tipo)geralDto.DiasAtrasoGerenciamentoDiario.Morfar())).
                SetarMostrarDiasFuturosGerenciamentoDiario(((Tipo)geralDto.MostrarDiasFuturosGerenciamentoDiario.Morfar())).
                SetarDiasFuturoGerenciamentoDiario(((Tipo)geralDto.DiasFuturoGerenciamentoDiario.Morfar())).
                SetarSituacaoPadraoMapaQuartos(((Tipo)geralDto.SituacaoPadraoMapaQuartos.Morfar())).
                SetarGoogleMapsApiKey(((Tipo)geralDto.GoogleMapsApiKey.Morfar())).
                SetarUsarImpresso40ColunasHospedagens(((Tipo)geralDto.UsarImpresso40ColunasHospedagens.Morfar())).
                SetarCalcularPrecoPorHoraHospedagem(((Tipo)geralDto.CalcularPrecoPorHoraHospedagem.Morfar())).
                SetarUtilizarPrePagoComoDescontoHospedagem(((Tipo)geralDto.UtilizarPrePagoComoDescontoHospedagem.Morfar())).
                SetarGerarDavOsAutomaticamenteAoEfetuarCheckOut(((Tipo)geralDto.GerarDavOsAutomaticamenteAoEfetuarCheckOut.Morfar())).
                SetarVerificarAnimalEdicao(((Tipo)geralDto.VerificarAnimalEdicao.Morfar())).
                SetarEmailAssinanteGuiaDaFarmacia(((Tipo)geralDto.EmailAssinanteGuiaDaFarmacia.Morfar())).
                SetarSenhaAssinanteGuiaDaFarmacia(((Tipo)geralDto.SenhaAssinanteGuiaDaFarmacia.Morfar())).
                SetarSenhaAssinanteAbcFarma(((Tipo)geralDto.SenhaAssinanteAbcFarma.Morfar())).
                SetarAdministradoraCartaoShipay(((Tipo)geralDto.AdministradoraCartaoShipay.Morfar())).
                SetarObservacaoComprovanteReserva(((Tipo)geralDto.ObservacaoComprovanteReserva.Morfar())).
                SetarQuantidadeObjetosExibirMapaLocacoes(((Tipo)geralDto.QuantidadeObjetosExibirMapaLocacoes.Morfar())).
                SetarQuantidadeDiasExibirMapaLocacoes(((Tipo)geralDto.QuantidadeDiasExibirMapaLocacoes.Morfar())).
                SetarHorarioPadraoCheckInHunit(((Tipo)geralDto.HorarioPadraoCheckInHunit.Morfar())).
                SetarServicoPadraoLocacao(((Tipo)geralDto.ServicoPadraoLocacao.Morfar())).
                SetarSequenciaLocacao(((Tipo)geralDto.SequenciaLocacao.Morfar())).
                SetarProtegerPdfExportadoComSenha(((Tipo)geralDto.ProtegerPdfExportadoComSenha.Morfar())).
                SetarObservacaoPadraoImpressoGenericoAnimal(((Tipo)geralDto.ObservacaoPadraoImpressoGenericoAnimal.Morfar())).
                SetarConfiguracaoDominio(((GrupoConfiguracao)geralDto.Dominio.Morfar())).
                SetarSanearIMendesAutomaticamente(((Tipo)geralDto.SanearIMendesAutomaticamente.Morfar())).
                SetarTokenPlacaFipe(((Tipo)geralDto.TokenPlacaFipe.Morfar())).
                SetarExigirAutorizacaoTerceiro(((Tipo)geralDto.ExigirAutorizacaoTerceiro.Morfar())).
                SetarDiasValidadeCashback(((Tipo)geralDto.DiasValidadeCashback.Morfar())).
                SetarPermitirSincronizacaoGalsazaPro(((Tipo)geralDto.PermitirSincronizacaoGalsazaPro.Morfar())).
                SetarApiKeyGalsazaPro(((Tipo)geralDto.ApiKeyGalsazaPro.Morfar())).
                SetarSecretGalsazaPro(((Tipo)geralDto.SecretGalsazaPro.Morfar())).
                SetarUtilizarShipayDePagar(((Tipo)geralDto.UtilizarShipayDePagar.Morfar())).
                Criar<Geral>();
        }
    }
}
