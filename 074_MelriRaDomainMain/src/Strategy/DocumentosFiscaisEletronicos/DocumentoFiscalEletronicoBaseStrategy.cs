/*
 * Maps a domain fiscal document, exposed as Class, onto fluent facade builders, one per section of
 * an electronic invoice, and then assembles those sections into a single
 * IDocumentoFiscalBaseFacade. Instanciar must run first. It reads Class and Configuracao and fills
 * identification, issuer, items, totals, transport, payments, additional info, technical contact,
 * authorized readers, export, recipient, delivery, pickup, intermediary and agricultural data,
 * mostly through virtual or private Setar helpers. Obter then calls Criar on the builders and
 * passes the results, plus the access key captured in Instanciar, to DocumentoFacadeFactory. The
 * builders are the state shared between the two steps, so a subclass that overrides a virtual
 * Setar method changes what Obter later emits. Some steps throw when required data is missing,
 * which stops the whole mapping.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Enderecos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas.Importacoes;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Services.Classes;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresFormaPagamento;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresLocalDestinoOperacao;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos
{
    public abstract partial class DocumentoFiscalEletronicoBaseStrategy<TDocument> : Strategy<TDocument, IDocumentoFiscalBaseFacade>
        where TDocument : class, IDocumentoFiscalEletronico
    {
        /// <summary>
        /// Instanciar and its helpers fill these builders, and Obter turns most of them into the
        /// final sections. DefensivoFacadeFactory and GuiaTransitoFacadeFactory are consumed inside
        /// SetarAgropecuario, and ExportaFacadeFactory is only used by SetarExportacao. A builder
        /// whose helper returns early is still passed through Criar in Obter.
        /// </summary>
        protected readonly DocumentoFiscalFacadeFactory DocumentoFacadeFactory;
        protected readonly IdeFacadeFactory IdeFacadeFactory;
        protected readonly EmitFacadeFactory EmitFacadeFactory;
        protected readonly DestFacadeFactory DestFacadeFactory;
        protected readonly DetFacadeFactory DetFacadeFactory;
        protected readonly EntregaFacadeFactory EntregaFacadeFactory;
        protected readonly AutXmlFacadeFactory AutXmlFacadeFactory;
        protected readonly TotalFacadeFactory TotalFacadeFactory;
        protected readonly TranspFacadeFactory TranspFacadeFactory;
        protected readonly CobrFacadeFactory CobrFacadeFactory;
        protected readonly InfAdicFacadeFactory InfAdicFacadeFactory;
        protected readonly ExportaFacadeFactory ExportaFacadeFactory;
        protected readonly PagFacadeFactory PagFacadeFactory;
        protected readonly InfRespTecFacadeFactory InfRespTecFacadeFactory;
        protected readonly RetiradaFacadeFactory RetiradaFacadeFactory;
        protected readonly InfIntermedFacadeFactory InfIntermedFacadeFactory;
        protected readonly AgropecuarioFacadeFactory AgropecuarioFacadeFactory;
        protected readonly DefensivoFacadeFactory DefensivoFacadeFactory;
        protected readonly GuiaTransitoFacadeFactory GuiaTransitoFacadeFactory;
        /// <summary>
        /// Copied from Class at the start of Instanciar and handed to DocumentoFacadeFactory in
        /// Obter. It stays null if Obter runs before Instanciar.
        /// </summary>
        protected string ChaveAcesso = null;
        /// <summary>
        /// Supplies the emission type, the environment, the reform-tax flag and the flag that picks
        /// between the newer payment codes and 99; these are read throughout the mapping.
        /// </summary>
        private readonly IConfiguracaoFacade Configuracao;

        /// <summary>
        /// Fills every section builder from Class in a fixed order and returns this. The base call
        /// comes first, and every later step reads Class and Configuracao.
        /// </summary>
        public override IStrategy<IDocumentoFiscalBaseFacade> Instanciar()
        {
            base.Instanciar();
            ChaveAcesso = Class.ChaveAcesso;

            // Serie is held as text on the document, but the identification builder needs an int.
            int serie;
            // Any conversion failure, for example for a value such as "A1", is rethrown as a plain
            // Exception whose message quotes the raw series. The original exception type and
            // message are lost.
            try { serie = Convert.ToInt32(Class.Serie); }
            catch (Exception) { throw new Exception($"'Série: {Class.Serie}' definida na sequência de numeração é inválida."); }

            // Identification values come directly from Class and Configuracao, and the process
            // code is fixed at 0. The municipality and state codes are read from the company's
            // main address cast to EnderecoHistorico, and the same IBGE municipality code feeds
            // both SetarCodigoMunicipio and SetarCodigoMunicipioIbs. The destination indicator
            // becomes 3 only when the person is an EstrangeiroHistorico and
            // FinalidadeEmissaoNfe.Codigo is 4. In any other case, for example a foreign buyer on
            // a finalidade 1 note, IndicadorLocalDestinoOperacao.Codigo is used.
            IdeFacadeFactory
                .SetarCodigoNotaFiscal(Class.CodigoNotaFiscal)
                .SetarDigitoVerificador(Class.DigitoVerificador)
                .SetarTipoEmissao(Configuracao.TipoEmissao)
                .SetarTipoAmbiente(Configuracao.TipoAmbiente)
                .SetarIndicadorOperacaoConsumidor(Class.IndicadorOperacaoConsumidorFinal.Codigo)
                .SetarIndicadorDestino(Class.Pessoa.Is<EstrangeiroHistorico>() && Class.FinalidadeEmissaoNfe.Codigo == 4 ? 3 : Class.IndicadorLocalDestinoOperacao.Codigo)
                .SetarNaturezaOperacao(Class.NaturezaOperacao.Descricao)
                .SetarCodigoMunicipio(Class.Empresa.EnderecoPrincipal.To<EnderecoHistorico>().Municipio.CodigoIbge)
                .SetarCodigoMunicipioIbs(Class.Empresa.EnderecoPrincipal.To<EnderecoHistorico>().Municipio.CodigoIbge)
                .SetarCodigoUF(Class.Empresa.EnderecoPrincipal.To<EnderecoHistorico>().Municipio.Uf.CodigoIbge)
                .SetarNumero(Class.Numero)
                .SetarModelo(Class.Modelo.Modelo)
                .SetarSerie(serie)
                .SetarDataHoraEmissao(Class.DataHoraEmissao)
                .SetarFinalidadeNfe(Class.FinalidadeEmissaoNfe.Codigo)
                .SetarTipoNotaCredito(Class.TipoNotaCredito)
                .SetarTipoNotaDebito(Class.TipoNotaDebito)
                .SetarIndicadorPresencaComprador(Class.IndicadorPresencaComprador.Codigo)
                .SetarProcessoEmissaoNfe(0)
                .SetarTipoImpresso(Class.OrientacaoDanfe.Codigo)
                .SetarIndicadorIntermediador(Class.IndicadorIntermediadorTransacao);

            // Emission types 6 and 7 take the contingency path. A fixed justification and the
            // current local time from DateTime.Now are added to identification, and other types
            // leave both unset.
            if (Configuracao.TipoEmissao == 6 || Configuracao.TipoEmissao == 7)
                IdeFacadeFactory
                    .SetarJustificativa("Documento emitido em contingência")
                    .SetarDataHoraContingencia(DateTime.Now);

            // Issuer data is read from the company cast to EmpresaHistorico, with the CRT obtained
            // through RetornarCrt. The address group is built inline from EnderecoPrincipal. The
            // country BACEN code and name are reached through municipality, state and country, so
            // this path expects each of those links to be set.
            EmitFacadeFactory
                .SetarCnpj(Class.Empresa.To<EmpresaHistorico>().Cnpj)
                .SetarNome(Class.Empresa.Nome)
                .SetarFantasia(Class.Empresa.To<EmpresaHistorico>().NomeFantasia)
                .SetarCnae(Class.Empresa.To<EmpresaHistorico>().Cnae)
                .SetarIe(Class.Empresa.To<EmpresaHistorico>().Ie)
                .SetarCrt(Class.Empresa.To<EmpresaHistorico>().RetornarCrt())
                .SetarIm(Class.Empresa.To<EmpresaHistorico>().RegistroMunicipal)
                .SetarSuframa(Class.Empresa.To<EmpresaHistorico>().Suframa)
                .SetarEnderEmit(FluentFactory<EnderEmitFacadeFactory>.Init()
                    .SetarLogradouro(Class.Empresa.EnderecoPrincipal.Logradouro)
                    .SetarNumero(Class.Empresa.EnderecoPrincipal.Numero)
                    .SetarComplemento(Class.Empresa.EnderecoPrincipal.Complemento)
                    .SetarBairro(Class.Empresa.EnderecoPrincipal.Bairro)
                    .SetarCodigoIbgeMunicipio(Class.Empresa.EnderecoPrincipal.Municipio.CodigoIbge)
                    .SetarMunicipio(Class.Empresa.EnderecoPrincipal.Municipio.Nome)
                    .SetarUf(Class.Empresa.EnderecoPrincipal.Municipio.Uf.Sigla)
                    .SetarCep(Class.Empresa.EnderecoPrincipal.Cep)
                    .SetarCodigoBacen(Class.Empresa.EnderecoPrincipal.Municipio.Uf.Pais.CodigoBacen)
                    .SetarPais(Class.Empresa.EnderecoPrincipal.Municipio.Uf.Pais.Nome)
                    .SetarTelefone(Class.Empresa.TelefonePrincipal)
                    .Criar());

            // Items are produced by ItemProcessor from the whole document and the configuration,
            // so the per-item tax rules are applied there and not in this class.
            DetFacadeFactory
                .SetarItens(new ItemProcessor(Class, Configuracao).Obter());

            // The ICMS totals are copied one to one from totals the document already holds, and
            // nothing is recalculated here. This includes the poverty-fund and single-phase values
            // and their taxed quantities.
            var totaIcmslFacadeFactory = FluentFactory<TotalIcmsFacadeFactory>.Init()
                .SetarValorBaseCalculo(Class.TotalBaseCalculoIcms)
                .SetarValorBaseCalculoSt(Class.TotalBaseCalculoSubstituicaoTributaria)
                .SetarValorCofins(Class.TotalCofinsProdutos)
                .SetarValorDesconto(Class.TotalDescontos)
                .SetarValorFrete(Class.TotalFrete)
                .SetarValorFundoCombatePobrezaUfDestinatario(Class.TotalFundoCombatePobrezaUfDestinatario)
                .SetarValorIcms(Class.TotalIcms)
                .SetarValorIcmsDesonerado(Class.TotalIcmsDesonerado)
                .SetarValorIcmsUfDestinatario(Class.TotalIcmsUfDestinatario)
                .SetarValorImpostoImportacao(Class.TotalImpostoImportacao)
                .SetarValorIcmsUfRemetente(Class.TotalIcmsUfRemetente)
                .SetarValorNotaFiscal(Class.Total)
                .SetarValorOutrasDespesas(Class.TotalOutrasDespesas)
                .SetarValorPis(Class.TotalPisProdutos)
                .SetarValorProdutos(Class.TotalProdutos)
                .SetarValorSt(Class.TotalSubstituicaoTributaria)
                .SetarValorSeguro(Class.TotalSeguro)
                .SetarValorTotalTributos(Class.TotalAproximadoImpostos)
                .SetarValorFundoCombatePobreza(Class.ValorTotalFundoCombatePobrezaInterno)
                .SetarValorFundoCombatePobrezaST(Class.ValorTotalFundoCombatePobrezaStInterno)
                .SetarValorFundoCombatePobrezaSTRetido(Class.ValorTotalFundoCombatePobrezaRetidoInterno)
                .SetarValorMonofasico(Class.ValorTotalMonofasicoProprioInterno)
                .SetarValorMonofasicoRetido(Class.ValorTotalMonofasicoRetidoInterno)
                .SetarValorMonofasicoRetidoAnteriormente(Class.ValorTotalMonofasicoRetidoAnteriormenteInterno)
                .SetarQuantidadeTributada(Class.ValorTotalQuantidadeTributadaMonofasico)
                .SetarQuantidadeTributadaRetidaAnteriormente(Class.ValorTotalQuantidadeTributadaMonofasicoRetidoAnteriormente)
                .SetarQuantidadeTributadaRetida(Class.ValorTotalQuantidadeTributadaMonofasicoRetido);

            // When finalidade code is 4, the returned-IPI total is sent instead of the regular IPI
            // total. Only one of the two is ever set on this builder.
            if (Class.FinalidadeEmissaoNfe.Codigo == 4)
                totaIcmslFacadeFactory.SetarValorIpiDevolvido(Class.TotalIpiDevolvido);
            else
                totaIcmslFacadeFactory.SetarValorIpi(Class.TotalIpi);


            // The document total serves both as the note value inside the ICMS totals and as the
            // total with IBS/CBS. The ISSQN group is always built, using the service totals and
            // the emission date as its competence date.
            TotalFacadeFactory.SetarTotalIcms(totaIcmslFacadeFactory.Criar())
                .SetarValorTotalComIbsCbs(Class.Total)
                .SetarIssqn(FluentFactory<TotalIssqnFacadeFactory>.Init()
                    .SetarValorServicos(Class.TotalServicos)
                    .SetarValorBaseCalculo(Class.TotalBaseCalculoIss)
                    .SetarValorIss(Class.TotalIss)
                    .SetarValorPis(Class.TotalPisServicos)
                    .SetarValorCofins(Class.TotalCofinsServicos)
                    .SetarDataCompetencia(Class.DataHoraEmissao)
                    .Criar());

            // IBS/CBS totals are emitted only when at least one item implements
            // IItemDocumentoAuxiliar with a non-null PercentualReformaTributaria and
            // GerarCamposReferenteReformaTributariaConsumo is on. If either check fails, the whole
            // group is skipped, including the Is group nested below. The returned-tax and
            // suspensive-condition credit values are always sent as 0.
            if (Class.Itens.Any(x => x is IItemDocumentoAuxiliar y && y.PercentualReformaTributaria is not null) && Configuracao.GerarCamposReferenteReformaTributariaConsumo)
            {
                // The IBS total is sent net of the presumed credit to deduct, while
                // TotalCreditoPresumidoIbs goes separately as the presumed credit. For example,
                // TotalIbs 50.00 and TotalCreditoPresumidoIbsDescontarTotal 5.00 give 45.00. The
                // state and municipal parts carry their own deferral and IBS totals.
                TotalFacadeFactory.SetarTotalIbsCbs(FluentFactory<TotalIbsCbsFacadeFactory>.Init()
                    .SetarValorBaseCalculoIbsCbs(Class.TotalBaseCalculoIbsCbs)
                    .SetarTotalgIbsFacade(FluentFactory<TotalgIbsFacadeFactory>.Init()
                        .SetarTotalgIbsUfFacade(FluentFactory<TotalgIbsUfFacadeFactory>.Init()
                            .SetarValorTotalDiferimento(Class.TotalDiferimentoIbs)
                            .SetarValorTotalDevolucaoTributos(0m)
                            .SetarValorTotalIbsUf(Class.TotalIbsUf)
                            .Criar())
                        .SetarTotalgIbsMunFacade(FluentFactory<TotalgIbsMunFacadeFactory>.Init()
                            .SetarValorTotalDiferimento(Class.TotalDiferimentoIbsMunicipio)
                            .SetarValorTotalDevolucaoTributos(0m)
                            .SetarValorTotalIbsMunicipio(Class.TotalIbsMunicipio)
                            .Criar())
                        .SetarTotalIbs(Class.TotalIbs - Class.TotalCreditoPresumidoIbsDescontarTotal)
                        .SetarTotalCreditoPresumido(Class.TotalCreditoPresumidoIbs)
                        .SetarTotalCreditoPresumidoCondicaoSuspensiva(0m)
                        .Criar())
                    .SetarTotalgCbsFacade(FluentFactory<TotalgCbsFacadeFactory>.Init()
                        .SetarValorTotalDiferimento(Class.TotalDiferimentoCbs)
                        .SetarValorTotalDevolucaoTributos(0m)
                        .SetarValorTotalCbs(Class.TotalCbs)
                        .SetarValorTotalCreditoPresumido(Class.TotalCreditoPresumidoCbs)
                        .SetarValorTotalCreditoPresumidoCondicaoSuspensiva(0m)
                        .Criar())
                    .SetarTotalgMonoFacade(FluentFactory<TotalgMonoFacadeFactory>.Init()
                        .SetarValorTotalIbsMonofasico(Class.TotalIbsMonofasico)
                        .SetarValorTotalCbsMonofasico(Class.TotalCbsMonofasico)
                        .SetarValorTotalIbsMonofasicoSujeitoRetencao(Class.TotalIbsMonofasicoSujeitoRetencao)
                        .SetarValorTotalCbsMonofasicoSujeitoRetencao(Class.TotalCbsMonofasicoSujeitoRetencao)
                        .SetarValorTotalIbsMonofasicoRetido(Class.TotalIbsMonofasicoRetido)
                        .SetarValorTotalCbsMonofasicoRetido(Class.TotalCbsMonofasicoRetido)
                        .Criar())
                    .SetarTotalgEstornoCredFacade(FluentFactory<TotalgEstornoCredFacadeFactory>.Init()
                        .SetarValorTotalIbsEstornado(Class.TotalIbsEstornado)
                        .SetarValorTotalCbsEstornado(Class.TotalCbsEstornado)
                        .Criar()
                    ).Criar());

                // The Is group is added with a fixed value of 0 only when the ISS total is
                // positive. It is also reached only inside the IBS/CBS branch.
                if (Class.TotalIss > 0)
                {
                    TotalFacadeFactory.SetarTotalIs(FluentFactory<TotalIsFacadeFactory>.Init()
                        .SetarValorIs(0m)
                        .Criar());
                }
            }

            // Withholding uses the client's income-tax percentage, and a missing client or
            // percentage counts as 0. With Total 1000.00 and 1.5 percent, 1000.00 * (1.5 / 100)
            // gives 15.00 after two-decimal rounding, and the base is the full 1000.00. A zero or
            // negative Total makes the product non-positive, so the group is skipped.
            if ((Class.Pessoa.Cliente?.PercentualRetencaoIr ?? 0) > 0)
            {
                if ((Class.Total * ((Class.Pessoa.Cliente?.PercentualRetencaoIr ?? 0) / 100)) > 0)
                {
                    TotalFacadeFactory.SetarRetTrib(FluentFactory<TotalRetTribFacadeFactory>.Init()
                        .SetarValorBaseCalculoIrrf(Class.Total)
                        .SetarValorIrrf(HelperDecimal.ArredondarParaDuasCasasDecimais(Class.Total * ((Class.Pessoa.Cliente?.PercentualRetencaoIr ?? 0) / 100)))
                        .Criar());
                }
            }

            // Only an object whose exact runtime type is NotaFiscalConsumidorEletronica and whose
            // home-delivery data is non-null takes this branch. The courier's CPF and name become
            // the transporter, and no freight modality or vehicle is set in this branch.
            if (Class.IsExactlyObject<NotaFiscalConsumidorEletronica>() &&
                (Class.To<NotaFiscalConsumidorEletronica>()?.OperacaoComEntregaDomicilio?.IsNotNull() ?? false))
            {
                // When the delivery address is null, the address text, municipality and state all
                // fall back to the company's main address. A non-null address that is not an
                // EnderecoNacional, or has no municipality, gives an empty municipality and state.
                // The address text is street, number, complement and district joined by spaces,
                // with a comma after the street.
                var endereco = Class.To<NotaFiscalConsumidorEletronica>().OperacaoComEntregaDomicilio.Endereco;

                TranspFacadeFactory.SetarTransportaFacade(FluentFactory<TransportaFacadeFactory>.Init()
                    .SetarCpf(Class.To<NotaFiscalConsumidorEletronica>().OperacaoComEntregaDomicilio.Cpf)
                    .SetarNome(Class.To<NotaFiscalConsumidorEletronica>().OperacaoComEntregaDomicilio.NomeEntregador)
                    .SetarEndereco(endereco.IsNotNull() ? $"{endereco.Logradouro}, {endereco.Numero} {endereco.Complemento} {endereco.Bairro}" : $"{Class.Empresa.EnderecoPrincipal.Logradouro}, {Class.Empresa.EnderecoPrincipal.Numero} {Class.Empresa.EnderecoPrincipal.Complemento} {Class.Empresa.EnderecoPrincipal.Bairro}")
                    .SetarMunicipio($"{(endereco.IsNotNull() ? endereco?.To<EnderecoNacional>()?.Municipio?.Nome : Class.Empresa.EnderecoPrincipal.Municipio.Nome)}" ?? string.Empty)
                    .SetarUf(endereco.IsNotNull() ? (endereco?.To<EnderecoNacional>()?.Municipio != null ? endereco?.To<EnderecoNacional>()?.Municipio?.Uf?.Sigla : string.Empty) : Class.Empresa.EnderecoPrincipal.ObterSiglaUf())
                    .Criar());
            }
            else
            {
                // Outside that case, the freight modality always comes from Class. The transporter
                // is omitted when Transportadora is null; otherwise its CNPJ or CPF is taken from
                // whichever of JuridicaHistorico or FisicaHistorico it casts to, and its state
                // becomes "EX" when its main address has no municipality. The vehicle is omitted
                // when there is none or when the operation's code equals a new
                // OperacaoInterestadual's code. Volumes come from VolumeProcessor unless Volumes
                // is null.
                TranspFacadeFactory
                    .SetarModalidadeFrete(Class.ModalidadeFrete.Codigo)
                    .SetarTransportaFacade((Class.Transportadora.IsNull()) ? null : FluentFactory<TransportaFacadeFactory>.Init()
                        .SetarCnpj(Class.Transportadora.To<JuridicaHistorico>()?.Cnpj)
                        .SetarCpf(Class.Transportadora.To<FisicaHistorico>()?.Cpf)
                        .SetarNome(Class.Transportadora.Nome)
                        .SetarIe(Class.Transportadora.Ie)
                        .SetarEndereco(Class.Transportadora.EnderecoPrincipal.IsNotNull() ? $"{Class.Transportadora.EnderecoPrincipal.Logradouro}, {Class.Transportadora.EnderecoPrincipal.Numero} {Class.Transportadora.EnderecoPrincipal.Complemento} {Class.Transportadora.EnderecoPrincipal.Bairro}" : string.Empty)
                        .SetarMunicipio(Class.Transportadora.EnderecoPrincipal?.Municipio?.Nome ?? string.Empty)
                        .SetarUf((Class.Transportadora.EnderecoPrincipal.Municipio != null) ? Class.Transportadora.EnderecoPrincipal.ObterSiglaUf() : "EX")
                        .Criar())
                    .SetarVeicTransp((Class.Veiculo.IsNull() || Class.IndicadorLocalDestinoOperacao.Codigo == new OperacaoInterestadual().Codigo) ? null : FluentFactory<VeicTranspFacadeFactory>.Init()
                        .SetarPlaca(Class.Veiculo.Placa)
                        .SetarUF(Class.Veiculo.Uf.Sigla)
                        .SetarRntc(Class.Veiculo.Antt)
                        .Criar())
                    .SetarVol((Class.Volumes.IsNull()) ? null : new VolumeProcessor(Class).Obter());
            }

            // Payment entries are filled here, after totals and transport and before the
            // additional-information builder receives its texts.
            SetarPagamentos();

            // The text of interest to the tax authority joins DadosAdicionais and both fiscal
            // observations with single spaces, so empty parts still leave their spaces.
            // Complementary information is passed one piece per call, in this order, starting with
            // the user observation and the Md5 value.
            InfAdicFacadeFactory
                .SetarInformacoesInteresseFisco(Class.DadosAdicionais + " " + Class.ObservacaoInteresseFisco + " " + Class.ObservacaoInteresseFiscoPisCofins)
                .SetarInformacoesComplementares(Class.Observacao)
                .SetarInformacoesComplementares(Class.Md5)
                .SetarInformacoesComplementares(Class.ObservacaoCalculo)
                .SetarInformacoesComplementares(Class.ObservacaoValorImpostoAproximado)
                .SetarInformacoesComplementares(Class.ObservacaoTotalCfop)
                .SetarInformacoesComplementares(Class.ObservacaoDocumentoImportado)
                .SetarInformacoesComplementares(Class.ObservacaoIcmsStRetido)
                .SetarInformacoesComplementares(Class.ObservacaoIpiDevolvido);

            // Technical-contact data is set only when the note-version and state checks inside the
            // helper allow it.
            SetarInformacoesResponsavelTecnico();

            // Each of these helpers returns early when its data is absent and does not depend on
            // the others. Subclasses can replace the virtual ones.
            SetarAutXml();
            SetarExportacao();
            SetarDestinatario();
            SetarLocalEntrega();
            SetarRetirada();

            // The intermediary group is filled only when an intermediary is present. The
            // intermediary indicator was already set on identification above in every case.
            if (Class.IntermediadorTransacao.IsNotNull())
            {
                InfIntermedFacadeFactory
                    .SetarCnpj(Class.IntermediadorTransacao.Cnpj)
                    .SetarIdentificador(Class.IntermediadorTransacao.Identificador)
                    .SetarIndicadorIntermediadorTransacao(Class.IndicadorIntermediadorTransacao);
            }

            // Agricultural data can throw when a transit guide lacks its issuing state, so a
            // failure here happens after all other sections are filled.
            SetarAgropecuario();

            // Returning this lets the caller continue with Obter on the same instance, whose
            // builders now hold the data.
            return this;
        }

        /// <summary>
        /// Builds one authorized-reader entry for each number in
        /// ListaCpfCnpjAutorizacaoObterXmlDaNfe and hands all of them over in one call. A null list
        /// adds nothing, while an empty list still calls AdicionarListaAutXml with no entries.
        /// </summary>
        protected virtual void SetarAutXml()
        {
            if(Class.ListaCpfCnpjAutorizacaoObterXmlDaNfe.IsNull())
                return;
            
            var listaAutXml = new List<IAutXmlItemFacade>();
            foreach (var cpfCnpj in Class.ListaCpfCnpjAutorizacaoObterXmlDaNfe)
            {
                var autXmlItemFacadeFactory = FluentFactory<AutXmlItemFacadeFactory>.Init();
                // After RemoverPontoBarraHifen, a 14-character value is sent as a CNPJ. Any other
                // length, including 11 characters or a malformed value, is sent as a CPF.
                var cpfCnpjRetificado = cpfCnpj.RemoverPontoBarraHifen();
                if(cpfCnpjRetificado.Length == 14)
                    autXmlItemFacadeFactory.SetarCnpj(cpfCnpjRetificado);
                else
                    autXmlItemFacadeFactory.SetarCpf(cpfCnpjRetificado);

                listaAutXml.Add(autXmlItemFacadeFactory.Criar());
            }
            
            AutXmlFacadeFactory.AdicionarListaAutXml(listaAutXml);
        }

        /// <summary>
        /// Export data is set only when the exact runtime type is
        /// NotaFiscalEletronicaSaidaExportacao, so derived types are skipped. It copies the
        /// abbreviation of the exit state, the shipping place and the dispatch place.
        /// </summary>
        protected virtual void SetarExportacao()
        {
            var classToObject = Class.IsExactlyObject<NotaFiscalEletronicaSaidaExportacao>();
            if (classToObject == false) return;

            ExportaFacadeFactory.SetarUfSaidaPais(Class.To<NotaFiscalEletronicaSaidaExportacao>().UfSaidaPais.Sigla)
                .SetarLocalExportacao(Class.To<NotaFiscalEletronicaSaidaExportacao>().LocalEmbarque)
                .SetarLocalDespacho(Class.To<NotaFiscalEletronicaSaidaExportacao>().LocalDespacho).Criar();
        }

        protected virtual void SetarDestinatario()
        {
            // In environment 2 the name is replaced by a fixed text instead of the person's name.
            // The IE indicator, e-mail and address are always taken from the person.
            DestFacadeFactory.SetarNome(Configuracao.TipoAmbiente == 2 ? " NF-E EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL" : Class.Pessoa.Nome)
                .SetarIndicadorIeDestinatario(Class.Pessoa.IndicadorIeDestinatario.Codigo)
                .SetarEmail(Class.Pessoa.EmailPrincipal)
                .SetarEnderDestBaseFacade(SetarEnderecoDestinatario());

            // The four identifier helpers run in this order, and each checks the person's type
            // itself. For a consumer, the CPF or CNPJ from Documento is set last, after the
            // helpers that test other types.
            SetarCnpj();
            SetarCpf();
            IfFoiVendaParaConsumidorFinalSetarCpfCnpj();
            SetarIdEstrangeiro();
        }

        /// <summary>
        /// Builds the recipient address with null-conditional access on the address chain. A
        /// missing address or municipality gives null text and 0 for the IBGE and BACEN codes.
        /// Foreign people get CodigoPostal in the CEP field and everyone else gets Cep. The address
        /// is flagged as exterior for exact export or import note types and for foreign people, and
        /// the telephone is read only when the person casts to PessoaHistoricoBase.
        /// </summary>
        protected virtual IEnderDestFacade SetarEnderecoDestinatario()
        {
            return FluentFactory<EnderDestFacadeFactory>.Init()
                .SetarLogradouro(Class.Pessoa?.EnderecoPrincipal?.Logradouro)
                .SetarNumero(Class.Pessoa?.EnderecoPrincipal?.Numero)
                .SetarComplemento(Class.Pessoa?.EnderecoPrincipal?.Complemento)
                .SetarBairro(Class.Pessoa?.EnderecoPrincipal?.Bairro)
                .SetarCodigoIbgeMunicipio(Class.Pessoa?.EnderecoPrincipal?.Municipio?.CodigoIbge ?? 0)
                .SetarMunicipio(Class.Pessoa?.EnderecoPrincipal?.Municipio?.Nome)
                .SetarUf(Class.Pessoa?.EnderecoPrincipal?.Municipio?.Uf?.Sigla)
                .SetarCep((Class.Pessoa?.Is<EstrangeiroHistorico>() ?? false) ? Class.Pessoa?.EnderecoPrincipal?.CodigoPostal : Class.Pessoa?.EnderecoPrincipal?.Cep)
                .SetarCodigoBacen(Class.Pessoa?.EnderecoPrincipal?.ObterPais()?.CodigoBacen ?? 0)
                .SetarPais(Class.Pessoa?.EnderecoPrincipal?.ObterPais()?.Nome)
                .SetarTelefone(Class.Pessoa.To<PessoaHistoricoBase>()?.TelefonePrincipal)
                .SetarExterior(
                    Class.IsExactlyObject<NotaFiscalEletronicaSaidaExportacao>() ||
                    Class.IsExactlyObject<NotaFiscalEletronicaEntradaImportacao>() ||
                    Class.Pessoa.Is<EstrangeiroHistorico>())
                .Criar();
        }

        private void SetarCnpj()
        {
            // For a JuridicaHistorico person, CpfCnpj is sent as the CNPJ unless
            // RemoveCaracteresAlfanumerico leaves 11 characters, in which case an empty CNPJ is
            // sent. IE, SUFRAMA (through SetarIsUf) and municipal registration come from the
            // legal-entity record.
            if (!Class.Pessoa.Is<JuridicaHistorico>()) return;
            DestFacadeFactory
                .SetarCnpj(Class.Pessoa.CpfCnpj.RemoveCaracteresAlfanumerico().Length == 11 ? string.Empty : Class.Pessoa.CpfCnpj)
                .SetarIe(Class.Pessoa.To<JuridicaHistorico>().Ie)
                .SetarIsUf(Class.Pessoa.To<JuridicaHistorico>().Suframa)
                .SetarIm(Class.Pessoa.To<JuridicaHistorico>().RegistroMunicipal);
        }

        private void SetarCpf()
        {
            // For a FisicaHistorico person, the CPF comes from the natural-person record and the
            // IE from the person.
            if (!Class.Pessoa.Is<FisicaHistorico>()) return;
            DestFacadeFactory.SetarCpf(Class.Pessoa.To<FisicaHistorico>().Cpf)
                .SetarIe(Class.Pessoa.Ie);
        }

        private void IfFoiVendaParaConsumidorFinalSetarCpfCnpj()
        {
            // Applies only to a ConsumidorHistorico with a non-blank Documento. IsCpf decides
            // whether Documento goes into the CPF or the CNPJ, and a blank or whitespace document
            // sets neither here.
            if (!Class.Pessoa.Is<ConsumidorHistorico>())
                return;
            if (string.IsNullOrWhiteSpace(Class.Pessoa.Documento)) return;

            if (Class.Pessoa.IsCpf)
                DestFacadeFactory.SetarCpf(Class.Pessoa.Documento);
            else
                DestFacadeFactory.SetarCnpj(Class.Pessoa.Documento);
        }

        private void SetarIdEstrangeiro()
        {
            // Foreign people get their foreign id on the recipient; other types are left
            // untouched.
            if (!Class.Pessoa.Is<EstrangeiroHistorico>())
                return;
            DestFacadeFactory.SetarIdEstrangeiro(Class.Pessoa.To<EstrangeiroHistorico>().IdEstrangeiro);
        }

        /// <summary>
        /// The delivery address comes from DadosEntrega when Class is a NotaFiscalEletronicaSaida
        /// that has one, and otherwise from the person's EnderecoEntrega. The step stops if the
        /// person is not a PessoaHistoricoBase or no address is found.
        /// </summary>
        protected virtual void SetarLocalEntrega()
        {
            var pessoa = Class.Pessoa as PessoaHistoricoBase;
            if (HelperObject.IsNull(pessoa))
                return;

            NotaFiscalEletronicaSaida classToNotaFiscalEletronicaSaida = Class as NotaFiscalEletronicaSaida;
            DadosEntrega dadosEntrega = classToNotaFiscalEletronicaSaida?.DadosEntrega;

            EnderecoHistorico enderecoEntrega = dadosEntrega?.Endereco ?? pessoa.EnderecoEntrega;
            if (enderecoEntrega.IsNull())
                return;

            // An address with the same street and number as the person's main address counts as
            // the main address, and no delivery group is written. The comparison is exact text
            // equality, so a difference in casing or spacing counts as a separate place.
            if (enderecoEntrega.Logradouro == Class.Pessoa.EnderecoPrincipal.Logradouro &&
                enderecoEntrega.Numero == Class.Pessoa.EnderecoPrincipal.Numero)
                return;

            // Missing municipality data falls back to code 9999999, name "EXTERIOR" and state
            // "EX". The country code and name always come from ObterPais on the delivery address.
            EntregaFacadeFactory.SetarNome(pessoa.Nome)
                .SetarLogradouro(enderecoEntrega.Logradouro)
                .SetarNumero(enderecoEntrega.Numero)
                .SetarComplemento(enderecoEntrega.Complemento)
                .SetarBairro(enderecoEntrega.Bairro)
                .SetarCodigoIBGEMunicipio(enderecoEntrega.Municipio?.CodigoIbge ?? 9999999)
                .SetarMunicipio(enderecoEntrega.Municipio?.Nome ?? "EXTERIOR")
                .SetarUf(enderecoEntrega.Municipio?.Uf?.Sigla ?? "EX")
                .SetarCep(enderecoEntrega.Cep)
                .SetarCodigoBacen(enderecoEntrega.ObterPais().CodigoBacen)
                .SetarPais(enderecoEntrega.ObterPais().Nome);

            // The person's own identifier is set first, chosen by the person's type.
            SetarCnpjParaEntregaSeForPessoaJuridica();
            SetarCpfParaEntregaSeForPessoaFisica();
            SetarIdEstrangeiroParaEntregaSeForPessoaEstrangeira();

            // When DadosEntrega exists, its name, contact data, IE and identifiers are applied
            // after the person's values, so they are the later calls on the builder. Each
            // identifier call receives null unless DadosEntrega is the matching subtype.
            if (dadosEntrega.IsNull())
                return;

            EntregaFacadeFactory.SetarNome(dadosEntrega.Nome)
                .SetarTelefone(dadosEntrega.Telefone)
                .SetarEmail(dadosEntrega.Email)
                .SetarIe(dadosEntrega.Ie)
                .SetarCnpj(dadosEntrega.To<DadosEntregaPessoaJuridica>()?.Cnpj)
                .SetarCpf(dadosEntrega.To<DadosEntregaPessoaFisica>()?.Cpf)
                .SetarIdEntrageiro(dadosEntrega.To<DadosEntregaPessoaEstrangeira>()?.IdEstrangeiro);
        }

        private void SetarCnpjParaEntregaSeForPessoaJuridica()
        {
            // Legal entities get their CNPJ on the delivery group.
            if (!Class.Pessoa.Is<JuridicaHistorico>())
                return;

            EntregaFacadeFactory.SetarCnpj(Class.Pessoa.To<JuridicaHistorico>().Cnpj);
        }

        private void SetarCpfParaEntregaSeForPessoaFisica()
        {
            // Natural persons get their CPF on the delivery group.
            if (!Class.Pessoa.Is<FisicaHistorico>())
                return;

            EntregaFacadeFactory.SetarCpf(Class.Pessoa.To<FisicaHistorico>().Cpf);
        }

        private void SetarIdEstrangeiroParaEntregaSeForPessoaEstrangeira()
        {
            // Foreign people get their foreign id on the delivery group.
            if (!Class.Pessoa.Is<EstrangeiroHistorico>())
                return;

            EntregaFacadeFactory.SetarIdEntrageiro(Class.Pessoa.To<EstrangeiroHistorico>().IdEstrangeiro);
        }

        private void SetarRetirada()
        {
            // Pickup data exists only on NotaFiscalEletronicaSaida. Any other type, or a null
            // DadosRetirada, leaves the pickup builder unset.
            DadosRetirada retirada = null;

            if (Class is NotaFiscalEletronicaSaida saida)
            {
                retirada = saida.DadosRetirada;
            }

            if (retirada.IsNull())
                return;


            // The number is classified by length. If ApenasNumeros leaves 11 digits, it is a CPF
            // and is sent as digits only. If RemoveCaracteresAlfanumerico leaves 14 characters, it
            // is a CNPJ and is sent as originally typed. Any other length sends neither.
            var cnjpCpf = HelperString.ApenasNumeros(retirada.CnpjCpf).Length == 11 ? retirada.CnpjCpf : null;
            string cnpCpfParaXML = HelperString.RemoveCaracteresAlfanumerico(retirada.CnpjCpf).Length == 14 ? retirada.CnpjCpf : null;

            // IsEmptyUseNull turns empty text into null before each call. A national address
            // supplies the IBGE code, municipality and state; other addresses get 9999999,
            // "EXTERIOR" and "EX". The BACEN code comes from an EnderecoExterior's country and is
            // 1058 for any other address.
            RetiradaFacadeFactory.SetarCnpj(HelperString.IsEmptyUseNull(cnpCpfParaXML))
                .SetarCpf(HelperString.IsEmptyUseNull(HelperString.ApenasNumeros(cnjpCpf)))
                .SetarLogradouro(HelperString.IsEmptyUseNull(retirada.Endereco.Logradouro))
                .SetarNumero(HelperString.IsEmptyUseNull(retirada.Endereco.Numero))
                .SetarComplemento(HelperString.IsEmptyUseNull(retirada.Endereco.Complemento))
                .SetarBairro(HelperString.IsEmptyUseNull(retirada.Endereco.Bairro))
                .SetarCodigoIBGEMunicipio(retirada.Endereco.To<EnderecoNacional>()?.Municipio.CodigoIbge ?? 9999999)
                .SetarMunicipio(retirada.Endereco.To<EnderecoNacional>()?.Municipio.Nome ?? "EXTERIOR")
                .SetarUf(retirada.Endereco.To<EnderecoNacional>()?.Municipio.Uf.Sigla ?? "EX")
                .SetarNome(HelperString.IsEmptyUseNull(retirada.Nome))
                .SetarCodigoBacen(retirada.Endereco.To<EnderecoExterior>()?.Pais.CodigoBacen ?? 1058)
                .SetarIe(HelperString.IsEmptyUseNull(retirada.Ie))
                .SetarTelefone(HelperString.IsEmptyUseNull(retirada.Telefone));

        }

        private void SetarAgropecuario()
        {
            // Agricultural data exists only when Class is a NotaFiscalEletronica that carries
            // DadosAgropecuarios; otherwise nothing is set.
            DadosAgropecuarios dadosAgropecuarios = null;

            if (Class is NotaFiscalEletronica notaFiscalEletronica)
            {
                dadosAgropecuarios = notaFiscalEletronica.DadosAgropecuarios;
            }

            if (dadosAgropecuarios.IsNull())
                return;

            // The pesticide part is optional and is built only when Defensivo exists, from the
            // prescription number and the responsible person's CPF.
            IDefensivoFacade defensivoFacade = null;
            if (dadosAgropecuarios.Defensivo.IsNotNull())
                defensivoFacade = DefensivoFacadeFactory
                    .SetarReceituario(dadosAgropecuarios.Defensivo.NumeroReceituario)
                    .SetarCpfResponsavelTecnico(dadosAgropecuarios.Defensivo.CpfResponsavel)
                    .Criar();

            // The transit guide is optional as well, and its type enum is sent as its int value.
            IGuiaTransitoFacade guiaTransitoFacade = null;
            if (dadosAgropecuarios.GuiaTransito.IsNotNull())
            {
                // A guide without an issuing state stops emission with an exception that names the
                // agricultural-data tab.
                if (dadosAgropecuarios.GuiaTransito.UfEmissao.IsNull())
                    throw new Exception("'UF de emissão' não informada na aba Dados agropecuários");

                guiaTransitoFacade = GuiaTransitoFacadeFactory
                    .SetarNumeroGuia(dadosAgropecuarios.GuiaTransito.NumeroGuia)
                    .SetarSerieGuia(dadosAgropecuarios.GuiaTransito.SeriGuia)
                    .SetarTipoGuia((int)dadosAgropecuarios.GuiaTransito.TipoGuiaTransito)
                    .SetarUfEmissao(dadosAgropecuarios.GuiaTransito.UfEmissao.Sigla)
                    .Criar();
            }

            // Either part may be null here, and the builder receives both together.
            AgropecuarioFacadeFactory
                .SetarDefensivo(defensivoFacade)
                .SetarGuiaTransito(guiaTransitoFacade)
                .Criar();
        }

        /// <summary>
        /// Delegates the mapping from payment species to code to RetornarFormaPagamento, passing
        /// the newer-codes flag so that one place decides between both code sets.
        /// </summary>
        private int ObterMetodoPagamento(EspeciePagamento especiePagamento)
        {
            return RetornarFormaPagamento.Obter(especiePagamento, Configuracao.GerarNovosCodigosPagamentoNt2020006);
        }

        protected virtual void SetarPagamentosPorItensPagamentos(IEnumerable<ItemPagamento> itensPagamentos, decimal total, decimal troco)
        {
            var pagamentos = itensPagamentos.ToListEmptyWhenNull();
            // Both sides are rounded to two decimals before subtracting. With payments of 60.00
            // and 40.00 against a total of 87.50, valorTroco is 12.50, and if the given troco is 0
            // the computed 12.50 is sent. A non-positive difference, or one equal to troco, sends
            // troco unchanged.
            var valorTotalPagamento = HelperDecimal.ArredondarParaDuasCasasDecimais(pagamentos.Sum(x => x.ValorDigitado));
            var valorTotalDocumento = HelperDecimal.ArredondarParaDuasCasasDecimais(total);
            decimal valorTroco = valorTotalPagamento - valorTotalDocumento;

            if (valorTroco > 0 && troco != valorTroco)
                PagFacadeFactory.SetarValorTroco(valorTroco);
            else
                PagFacadeFactory.SetarValorTroco(troco);

            foreach (var pagamento in pagamentos)
            {
                // New AVista and APrazo instances supply the à vista and à prazo indicator codes
                // for this item.
                var indicadorFormaPagamentoAVista = new AVista();
                var indicadorFormaPagamentoAPrazo = new APrazo();

                // Cash uses fixed code 1 with the à vista indicator and the typed value.
                pagamento.ToDo<ItemPagamentoDinheiro>(dinheiro =>
                {
                    PagFacadeFactory.AdicionarPagamentos([FluentFactory<PagItemFacadeFactory>.Init()
                        .SetarIndicadorFormaPagamento(indicadorFormaPagamentoAVista.Codigo)
                        .SetarTipoFormaPagamento(1)
                        .SetarValor(dinheiro.ValorDigitado)
                        .Criar()]);
                });

                // A bank deposit uses fixed code 16 with the à vista indicator and the typed
                // value.
                pagamento.ToDo<ItemPagamentoDepositoBancario>(depositoBancario =>
                {
                    PagFacadeFactory.AdicionarPagamentos([FluentFactory<PagItemFacadeFactory>.Init()
                        .SetarIndicadorFormaPagamento(indicadorFormaPagamentoAVista.Codigo)
                        .SetarTipoFormaPagamento(16)
                        .SetarValor(depositoBancario.ValorDigitado)
                        .Criar()]);
                });

                // Each wallet transaction becomes its own à vista entry.
                pagamento.ToDo<ItemPagamentoCarteiraDigital>(carteiraDigital =>
                {
                    foreach (var informacaoCarteiraDigital in carteiraDigital.InformacoesTransacao)
                    {
                        // A type containing "pix", in any case, uses the instant code, or the
                        // static-instant code when EndToEndId is empty. Other types use the
                        // bank-transfer code.
                        var isPix = informacaoCarteiraDigital.Tipo?.ToLower().Contains("pix") ?? false;
                        var possuiEndToEndId = !HelperString.IsNullOrEmpty(informacaoCarteiraDigital.EndToEndId);

                        var metodoPagamento = isPix
                            ? possuiEndToEndId ? ObterCodigoPagamentoInstantaneo() : ObterCodigoPagamentoInstantaneoEstatico()
                            : ObterCodigoTransferenciaBancaria();

                        // The entry type repeats that choice and also treats a non-null but empty
                        // Tipo like pix.
                        var tipoFormaPagamento = (informacaoCarteiraDigital.Tipo != null && HelperString.IsNullOrEmpty(informacaoCarteiraDigital.Tipo)) || isPix
                            ? possuiEndToEndId ? ObterCodigoPagamentoInstantaneo() : ObterCodigoPagamentoInstantaneoEstatico()
                            : ObterCodigoTransferenciaBancaria();

                        // A card group is attached only when metodoPagamento equals 17. With the
                        // newer codes on, a pix transaction with EndToEndId gives 17 and a card
                        // group with integration 1, while one without EndToEndId gives 20 and no
                        // card group. With the flag off, every case returns 99 and no card group
                        // is added.
                        PagFacadeFactory.AdicionarPagamentos([FluentFactory<PagItemFacadeFactory>.Init()
                            .SetarIndicadorFormaPagamento(indicadorFormaPagamentoAVista.Codigo)
                            .SetarTipoFormaPagamento(tipoFormaPagamento)
                            .SetarValor(informacaoCarteiraDigital.Valor)
                            .SetarCardFacade(metodoPagamento.Equals(17) ? FluentFactory<CardFacadeFactory>.Init()
                                .SetarCnpj(informacaoCarteiraDigital.Pessoa?.CpfCnpj)
                                .SetarCodigoAutorizacao(informacaoCarteiraDigital.EndToEndId)
                                .SetarTipoIntegracao(possuiEndToEndId ? 1 : 2)
                                .SetarTipoBandeira(informacaoCarteiraDigital.ObterCodigoTipoBandeiraNfce())
                                .Criar() : null)
                            .Criar()]);
                    }
                });

                // Terminal transactions use 4 for debit and 3 otherwise, and a wallet flag
                // switches the code to the instant code. Credit with more than one installment is
                // à prazo. Every entry carries a card group with integration 1 and the
                // authorization code converted to text.
                pagamento.ToDo<ItemPagamentoTerminalPos>(mobile =>
                {
                    foreach (var pagamentoTransacao in mobile.PagamentosTransacoes)
                    {
                        var metodoPagamento = pagamentoTransacao.Debito == true ? 4 : 3;

                        if (pagamentoTransacao.IsCarteiraDigital == true)
                            metodoPagamento = ObterCodigoPagamentoInstantaneo();
    
                        var indicadorFormaPagamento = pagamentoTransacao.Debito != true && pagamentoTransacao.NumeroParcelas > 1
                            ? indicadorFormaPagamentoAPrazo.Codigo
                            : indicadorFormaPagamentoAVista.Codigo;

                        PagFacadeFactory.AdicionarPagamentos([FluentFactory<PagItemFacadeFactory>.Init()
                            .SetarIndicadorFormaPagamento(indicadorFormaPagamento)
                            .SetarTipoFormaPagamento(metodoPagamento)
                            .SetarValor(pagamentoTransacao.Valor)
                            .SetarCardFacade(FluentFactory<CardFacadeFactory>.Init()
                                .SetarCnpj(pagamentoTransacao.Pessoa?.CpfCnpj)
                                .SetarCodigoAutorizacao(pagamentoTransacao.CodigoAutorizacaoTransacao.ToString())
                                .SetarTipoBandeira(pagamentoTransacao.ObterCodigoTipoBandeiraNfce())
                                .SetarTipoIntegracao(1)
                                .Criar())
                            .Criar()]);
                    }
                });

                pagamento.ToDo<ItemPagamentoTed>(ted =>
                {
                    // TED and DOC both use the bank-transfer code, so they produce identical
                    // entries.
                    PagFacadeFactory.AdicionarPagamentos([FluentFactory<PagItemFacadeFactory>.Init()
                        .SetarIndicadorFormaPagamento(indicadorFormaPagamentoAVista.Codigo)
                        .SetarTipoFormaPagamento(ObterCodigoTransferenciaBancaria())
                        .SetarValor(ted.ValorDigitado)
                        .Criar()]);
                });

                pagamento.ToDo<ItemPagamentoDoc>(doc =>
                {
                    PagFacadeFactory.AdicionarPagamentos([FluentFactory<PagItemFacadeFactory>.Init()
                        .SetarIndicadorFormaPagamento(indicadorFormaPagamentoAVista.Codigo)
                        .SetarTipoFormaPagamento(ObterCodigoTransferenciaBancaria())
                        .SetarValor(doc.ValorDigitado)
                        .Criar()]);
                });

                // A store-credit voucher uses code 21 and its Valor rather than ValorDigitado.
                pagamento.ToDo<ItemPagamentoValeTroca>(creditoLoja =>
                {
                    PagFacadeFactory.AdicionarPagamentos([FluentFactory<PagItemFacadeFactory>.Init()
                        .SetarIndicadorFormaPagamento(indicadorFormaPagamentoAVista.Codigo)
                        .SetarTipoFormaPagamento(21)
                        .SetarValor(creditoLoja.Valor)
                        .Criar()]);
                });

                // A gift voucher uses code 12 and its Valor.
                pagamento.ToDo<ItemPagamentoValePresente>(vale =>
                {
                    PagFacadeFactory.AdicionarPagamentos([FluentFactory<PagItemFacadeFactory>.Init()
                        .SetarIndicadorFormaPagamento(indicadorFormaPagamentoAVista.Codigo)
                        .SetarTipoFormaPagamento(12)
                        .SetarValor(vale.Valor)
                        .Criar()]);
				});

				// A voucher item adds one entry for each InformacoesVales line, using that line's
				// own code. The free description is sent only when the code is 99.
				pagamento.ToDo<ItemPagamentoVale>(vale =>
				{
					foreach (var informacao in vale.InformacoesVales)
					{
						PagFacadeFactory.AdicionarPagamentos([FluentFactory<PagItemFacadeFactory>.Init()
							.SetarIndicadorFormaPagamento(indicadorFormaPagamentoAVista.Codigo)
							.SetarTipoFormaPagamento(informacao.Codigo)
							.SetarDescricaoFormaPagamento(informacao.Codigo == 99 ? informacao.Descricao : null)
							.SetarValor(informacao.Valor)
							.Criar()]);
					}
				});

				// A cheque uses code 2 with the à vista indicator and the typed value.
				pagamento.ToDo<ItemPagamentoCheque>(cheque =>
                {
                    PagFacadeFactory.AdicionarPagamentos([FluentFactory<PagItemFacadeFactory>.Init()
                        .SetarIndicadorFormaPagamento(indicadorFormaPagamentoAVista.Codigo)
                        .SetarTipoFormaPagamento(2)
                        .SetarValor(cheque.ValorDigitado)
                        .Criar()]);
                });

                // Convenio sets code 5 and the value but, unlike the other blocks, no form
                // indicator.
                pagamento.ToDo<ItemPagamentoConvenio>(convenio =>
                {
                    PagFacadeFactory.AdicionarPagamentos([FluentFactory<PagItemFacadeFactory>.Init()
                        .SetarTipoFormaPagamento(5)
                        .SetarValor(convenio.Valor)
                        .Criar()]);
                });

                // POS card transactions use 4 for debit and 3 otherwise. They are à vista when the
                // transaction is debit or its fee is CreditoAVista, and à prazo in every other
                // case whatever the installment count. Integration is 2.
                pagamento.ToDo<ItemPagamentoCartaoPos>(cartaoPos =>
                {
                    foreach (var informacaoCartao in cartaoPos.InformacoesTransacao)
                    {
                        var metodoPagamento = informacaoCartao.Debito == true ? 4 : 3;

                        var indicadorFormaPagamento = informacaoCartao.Debito == true || informacaoCartao.Taxa is CreditoAVista
                            ? indicadorFormaPagamentoAVista.Codigo
                            : indicadorFormaPagamentoAPrazo.Codigo;

                        PagFacadeFactory.AdicionarPagamentos([FluentFactory<PagItemFacadeFactory>.Init()
                            .SetarIndicadorFormaPagamento(indicadorFormaPagamento)
                            .SetarTipoFormaPagamento(metodoPagamento)
                            .SetarValor(informacaoCartao.Valor)
                            .SetarCardFacade(FluentFactory<CardFacadeFactory>.Init()
                                .SetarCnpj(informacaoCartao.Pessoa?.CpfCnpj)
                                .SetarTipoBandeira(informacaoCartao.ObterCodigoTipoBandeiraNfce())
                                .SetarCodigoAutorizacao(informacaoCartao.CodigoAutorizacao)
                                .SetarTipoIntegracao(2)
                                .Criar())
                            .Criar()]);

                        // When an authorization code exists, a line with the acquirer CNPJ, brand
                        // and authorization number is also added to the complementary information.
                        if (!string.IsNullOrEmpty(informacaoCartao.CodigoAutorizacao))
                            InfAdicFacadeFactory
                                .SetarInformacoesComplementares($"Cnpj Credenciadora: {informacaoCartao.Pessoa?.CpfCnpj}; " +
                                                                $"Bandeira: {informacaoCartao.Descricao}; " +
                                                                $"Número Autorização: {informacaoCartao.CodigoAutorizacao}; ");
                    }
                });

                // Card transactions start at 4 for debit and 3 otherwise. Meal-voucher and
                // food-voucher flags then override this, and IsValeRefeicao is checked last, so
                // its 11 wins when both flags are true. Credit with more than one installment is à
                // prazo, the value is ValorTotal, and integration is 2 for POS cards and 1
                // otherwise.
                pagamento.ToDo<ItemPagamentoCartao>(cartao =>
                {
                    foreach (var informacaoCartao in cartao.InformacoesTransacao)
                    {
                        var metodoPagamento = informacaoCartao.Debito == true ? 4 : 3;
                        if (informacaoCartao.IsValeAlimentacao)
                            metodoPagamento = 10;
                        if (informacaoCartao.IsValeRefeicao)
                            metodoPagamento = 11;

                        var indicadorFormaPagamento = informacaoCartao.Debito != true && informacaoCartao.NumeroParcelas > 1
                            ? indicadorFormaPagamentoAPrazo.Codigo
                            : indicadorFormaPagamentoAVista.Codigo;
					
                        PagFacadeFactory.AdicionarPagamentos([FluentFactory<PagItemFacadeFactory>.Init()
                            .SetarIndicadorFormaPagamento(indicadorFormaPagamento)
                            .SetarTipoFormaPagamento(metodoPagamento)
                            .SetarValor(informacaoCartao.ValorTotal)
                            .SetarCardFacade(FluentFactory<CardFacadeFactory>.Init()
                                .SetarCnpj(informacaoCartao.Pessoa?.CpfCnpj)
                                .SetarCodigoAutorizacao(informacaoCartao.CodigoAutorizacaoTransacao.ToString())
                                .SetarTipoBandeira(informacaoCartao.ObterCodigoTipoBandeiraNfce())
                                .SetarTipoIntegracao(informacaoCartao.IsCartaoPos ? 2 : 1)
                                .Criar())
                            .Criar()]);
                    }
                });

                // An installment sale uses code 5 with the à prazo indicator.
                pagamento.ToDo<ItemPagamentoPrazo>(prazo =>
                {
                    PagFacadeFactory.AdicionarPagamentos([FluentFactory<PagItemFacadeFactory>.Init()
                        .SetarIndicadorFormaPagamento(indicadorFormaPagamentoAPrazo.Codigo)
                        .SetarTipoFormaPagamento(5)
                        .SetarValor(prazo.ValorDigitado)
                        .Criar()]);
                });

                // A later-payment item uses code 91 with the à prazo indicator.
                pagamento.ToDo<ItemPagamentoPagamentoPosterior>(prazo =>
                {
                    PagFacadeFactory.AdicionarPagamentos([FluentFactory<PagItemFacadeFactory>.Init()
                        .SetarIndicadorFormaPagamento(indicadorFormaPagamentoAPrazo.Codigo)
                        .SetarTipoFormaPagamento(91)
                        .SetarValor(prazo.ValorDigitado)
                        .Criar()]);
                });
            }
        }

        /// <summary>
        /// Returns 17 when GerarNovosCodigosPagamentoNt2020006 is on and 99 when it is off.
        /// </summary>
        private int ObterCodigoPagamentoInstantaneo()
        {
            if (Configuracao.GerarNovosCodigosPagamentoNt2020006)
            {
                return 17;
            }

            return 99;
        }

        /// <summary>
        /// Returns 20 with the newer codes and 99 without them, so with the flag off a static pix
        /// cannot be told apart from a dynamic one.
        /// </summary>
        private int ObterCodigoPagamentoInstantaneoEstatico()
        {
            if (Configuracao.GerarNovosCodigosPagamentoNt2020006)
            {
                return 20;
            }

            return 99;
        }

        /// <summary>
        /// Returns 18 with the newer codes and 99 without them.
        /// </summary>
        private int ObterCodigoTransferenciaBancaria()
        {
            if (Configuracao.GerarNovosCodigosPagamentoNt2020006)
            {
                return 18;
            }

            return 99;
        }

        /// <summary>
        /// Builds the billing group. It is skipped when the finalidade is SemPagamento or there is
        /// no PagamentoRecebimento, and it is written only if at least one installment has a due
        /// date different from emission. Gross and net both equal TotalAPrazo + TotalAVista with a
        /// discount of 0; for example, 300.00 à prazo plus 100.00 à vista gives 400.00 for both.
        /// Duplicates come from DupProcessor.
        /// </summary>
        private void SetarCobranca()
        {
            if (Class.FinalidadeEmissaoNfe.SemPagamento)
            {
                return;
            }

            if (Class.PagamentoRecebimento.IsNotNull() &&
                Class.PagamentoRecebimento.Parcelas.Any(x => !x.EmissaoIgualVencimento))
            {
                var fatura = FluentFactory<FatFacadeFactory>.Init()
                    .SetarNumero(Class.Numero.ToString())
                    .SetarValorBruto(Class.PagamentoRecebimento.TotalAPrazo + Class.PagamentoRecebimento.TotalAVista)
                    .SetarDesconto(0)
                    .SetarValorLiquido(Class.PagamentoRecebimento.TotalAPrazo + Class.PagamentoRecebimento.TotalAVista)
                    .Criar();

                CobrFacadeFactory
                    .SetarFat(fatura)
                    .SetarDup(new DupProcessor(Class.PagamentoRecebimento).Obter());
            }
        }

        /// <summary>
        /// Adds one payment entry for each installment of PagamentoRecebimento, which must be
        /// non-null. More than one installment sets indicator 1. A single installment sets 0 when
        /// its emission equals its due date, or the flag is null, and 1 otherwise. The entry type
        /// comes from ObterMetodoPagamento.
        /// </summary>
        private void SetarPagamentosParcelas()
        {
            foreach (var parcela in Class.PagamentoRecebimento.Parcelas)
            {
                var especiePagamento = parcela.EspeciePagamento;


                var pagfacadeFactory = FluentFactory<PagItemFacadeFactory>.Init()
                    .SetarIndicadorFormaPagamento(Class.PagamentoRecebimento.Parcelas.Count() > 1 ? 1 : Class.PagamentoRecebimento.Parcelas.Count() == 1 ? Class.PagamentoRecebimento.Parcelas.FirstOrDefault()?.EmissaoIgualVencimento != false ? 0 : 1 : 0)
                    .SetarTipoFormaPagamento(ObterMetodoPagamento(parcela.EspeciePagamento))
                    .SetarValor(parcela.Valor);

                // Species codes 2 and 7 require an EspeciePagamentoCartao, and otherwise an
                // exception asks the user to complete the card data. Integration is 1 for code 2
                // and 2 for code 7.
                if (especiePagamento.Codigo is 2 or 7)
                {
                    if (especiePagamento is not EspeciePagamentoCartao cartaoPagamento)
                    {
                        throw new Exception("Complete os dados de pagamento com cartão na aba 'Pagamento'");
                    }

                    pagfacadeFactory.SetarCardFacade(new CardFacadeFactory()
                        .SetarCnpj(cartaoPagamento.Pessoa.CpfCnpj)
                        .SetarCodigoAutorizacao(cartaoPagamento.CodigoAutorizacaoTransacao)
                        .SetarTipoBandeira(cartaoPagamento.ObterCodigoTipoBandeiraNfe())
                        .SetarTipoIntegracao(cartaoPagamento.Codigo == 2 ? 1 : 2)
                        .Criar());
                }

                // For codes 24, 25 and 26 on a wallet species, a card group is added only for pix
                // with an EndToEndId, so integration is always 1 there and the brand is fixed at
                // 99.
                if ((especiePagamento.Codigo is 24 or 26 or 25) && especiePagamento is EspeciePagamentoCarteiraDigital carteiraDigital)
                {
                    if (carteiraDigital.Tipo?.ToLower().Contains("pix") == true && !HelperString.IsNullOrEmpty(carteiraDigital.EndToEndId))
                    {
                        pagfacadeFactory.SetarCardFacade(new CardFacadeFactory()
                            .SetarCnpj(carteiraDigital.Pessoa.CpfCnpj)
                            .SetarCodigoAutorizacao(carteiraDigital.CodigoAutorizacaoTransacao)
                            .SetarTipoIntegracao(!HelperString.IsNullOrEmpty(carteiraDigital.EndToEndId) ? 1 : 2)
                            .SetarTipoBandeira(99)
                            .Criar());
                    }
                }

                // Each installment is added separately, as a one-element array.
                var pagFacadeItens = new[]
                {
                    pagfacadeFactory.Criar()
                };

                PagFacadeFactory.AdicionarPagamentos(pagFacadeItens);
            }
        }

        /// <summary>
        /// Technical-contact data is written only when VersaoNotasTecnicas allows it and the
        /// company's state requires it. Fixed contact values are set, and the CSRT fields follow.
        /// </summary>
        private void SetarInformacoesResponsavelTecnico()
        {
            if (!VersaoNotasTecnicas.PodeGerarInformacoesResponsavelTecnico() || 
                !UFInformacaoResponsavelTecnico.Obter().DeveGerarInformacoesResponsavelTecnicoDFe(Class.Empresa.EnderecoPrincipal.ObterSiglaUf()))
                return;

            InfRespTecFacadeFactory
                .SetarCNPJ("00000000000000")
                .SetarContato("Responsavel Tecnico")
                .SetarEmail("contato@empresa.example")
                .SetarTelefone("0000000000");

            SetarCsrtHash();
        }

        private void SetarCsrtHash()
        {
            // The security code is looked up by the company's state. A CodigoSegurancaVazio result
            // leaves the CSRT id and hash unset.
            var codigoSeguranca = IdentificacaoResponsavelTecnico.ObterCodigoSeguranca(Class.Empresa.EnderecoPrincipal.ObterSiglaUf());
            if (codigoSeguranca is CodigoSegurancaVazio)
                return;

            // The hash is HashDFe.Encrypt over the security code concatenated with
            // Class.ChaveAcesso, so the access key must already be final when Instanciar runs.
            InfRespTecFacadeFactory
                .SetarIdCsrt(codigoSeguranca.Id)
                .SetarHashCsrt(HashDFe.Encrypt(codigoSeguranca.Codigo + Class.ChaveAcesso));
        }

        /// <summary>
        /// Calls Criar on each section builder in this fixed order and returns the assembled
        /// document. It depends on Instanciar having filled the builders and ChaveAcesso, and the
        /// export builder is not part of this chain.
        /// </summary>
        public override IDocumentoFiscalBaseFacade Obter()
        {
            return DocumentoFacadeFactory.SetarIdeFacade(IdeFacadeFactory.Criar())
                .SetarEmitFacade(EmitFacadeFactory.Criar())
                .SetarDestFacade(DestFacadeFactory.Criar())
                .SetarEntregaFacade(EntregaFacadeFactory.Criar())
                .SetarAutXmlFacade(AutXmlFacadeFactory.Criar())
                .SetarDetFacade(DetFacadeFactory.Criar())
                .SetarTotalFacade(TotalFacadeFactory.Criar())
                .SetarTranspFacade(TranspFacadeFactory.Criar())
                .SetarPagFacade(PagFacadeFactory.Criar())
                .SetarCobrFacade(CobrFacadeFactory.Criar())
                .SetarInfAdicFacade(InfAdicFacadeFactory.Criar())
                .SetarChaveAcesso(this.ChaveAcesso)
                .SetarInfRespTecFacade(InfRespTecFacadeFactory.Criar())
                .SetarRetiradaFacade(RetiradaFacadeFactory.Criar())
                .SetarInfIntermedFacade(InfIntermedFacadeFactory.Criar())
                .SetarAgropecuarioFacade(AgropecuarioFacadeFactory.Criar())
                .Criar();
        }
    }
}
