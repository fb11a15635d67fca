/*
 * Projects a service invoice (NotaFiscalServico) into the Lote layout used to emit an NFS-e. The
 * lot holds one RPS filled from the first service item and lot Items for the remaining service
 * items. MorfarLoteTX2 is the entry point. It sets the shared _separador, builds the Lote header
 * from the issuing company, and fills the RPS through a long builder chain whose values come from
 * the private Retornar helpers. It then adds payment invoices and, for governmental supply sales,
 * referenced documents. Most helpers switch on PadraoNfse, so the same field can hold real data, a
 * fixed placeholder or zero depending on the municipal standard.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosFiscaisReferenciados;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresFormaPagamento;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    // The lot items of the NFS-e layout, not the domain's movement items.
    using Item = MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica.Item;

    /// <summary>
    /// The class is static, so the only state kept between calls is _separador. Every MorfarLoteTX2
    /// call overwrites it before any text helper reads it.
    /// </summary>
    public static class LoteNFSeProjection
    {
        /// <summary>
        /// Chosen when deveQuebrarLinhaDiscriminacaoServico is true. Every \r\n or \n in
        /// observation and description text is replaced by this character.
        /// </summary>
        public const string SeparadorServicoDiscriminacaoQuebraLinha = "|";
        /// <summary>
        /// Chosen when no line breaks are wanted, so the same newlines become a dash. For example,
        /// "Linha1\nLinha2" turns into "Linha1-Linha2" before accents and extra spaces are cleaned.
        /// </summary>
        public const string SeparadorServicoDiscriminacaoSemQuebraLinha = "-";
        /// <summary>
        /// Set at the start of MorfarLoteTX2 and read by ObterObservacaoDigitadaItem,
        /// RetornarDescricaoRps and the inline observation formatting. Calling those helpers before
        /// any MorfarLoteTX2 call finds it null.
        /// </summary>
        private static string _separador;

        /// <summary>
        /// Extension entry point. The returned Lote carries one RPS whose fields come from the
        /// first item, while RetornarItens turns the later items into Items. homologacao only
        /// changes the customer name. configuracaoNFeServidor supplies the RPS authorization file,
        /// discount type, observation routing and the tax-reform switch. Its ArquivoAutorizacaoRps
        /// and TipoDescontoNfse are read without a null check, so callers pass a configuration.
        /// </summary>
        public static Lote MorfarLoteTX2(this NotaFiscalServico notaFiscalServico, bool homologacao, PadraoNfse padraoNfse, bool deveQuebrarLinhaDiscriminacaoServico, bool imprimirDadosPagamentoNaDiscriminacaoServico, Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos.NFe configuracaoNFeServidor)
        {
            // Must run before anything else, because every text helper below reads _separador.
            _separador = deveQuebrarLinhaDiscriminacaoServico ? SeparadorServicoDiscriminacaoQuebraLinha : SeparadorServicoDiscriminacaoSemQuebraLinha;

            // The header identifies the issuer, and Empresa is cast to JuridicaHistorico for the
            // CNPJ and municipal registration, so any other issuer type fails the cast. Where
            // RemoverDigitoVerificadorDaInscricaoMunicipal holds for the issuer's city, the
            // registration is copied from position 0 for Length - 1 characters, cutting its last
            // digit. For example, "1234567" becomes "123456". The city code prefers a
            // LocalidadeDistrito other than RepublicaFederativaDoBrasil, then a nonzero
            // IdEntidade, and only then the IBGE code of the main address.
            var lote =
                Lote.Criar()
                    .ComSequencia(notaFiscalServico.SequenciaLote)
                    .ComCpfCnpjRemetente(((Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.JuridicaHistorico) notaFiscalServico.Empresa).Cnpj)
                    .ComInscricaoMunicipalRemetente(MunicipioValueObjectRepository.RemoverDigitoVerificadorDaInscricaoMunicipal(notaFiscalServico.Empresa.EnderecoPrincipal.Municipio.CodigoIbge)
                        ? ((Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.JuridicaHistorico) notaFiscalServico.Empresa).RegistroMunicipal.CopiarTexto(0, ((Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.JuridicaHistorico) notaFiscalServico.Empresa).RegistroMunicipal.Length - 1)
                        : ((Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.JuridicaHistorico) notaFiscalServico.Empresa).RegistroMunicipal)
                    .ComCodigoCidadeRemetente(notaFiscalServico.Empresa.LocalidadeDistrito != LocalidadeDistrito.RepublicaFederativaDoBrasil
                        ? (int)notaFiscalServico.Empresa.LocalidadeDistrito
                        : notaFiscalServico.Empresa.IdEntidade != 0
                            ? notaFiscalServico.Empresa.IdEntidade
                            : notaFiscalServico.Empresa.EnderecoPrincipal.Municipio.CodigoIbge)
                    .ComRazaoSocialRemetente(RetornarRazaoSocialRemetente(notaFiscalServico, padraoNfse));
            // First() throws when the invoice has no items, so an invoice needs at least one. This
            // item alone feeds the RPS-level fields. It is cast below to
            // IItemDocumentoAuxiliarServico and IItemDocumentoAuxiliar, so the concrete item has
            // to implement all three item interfaces.
            var primeiroItem =
                (IItemDocumentoFiscalServico)notaFiscalServico.Itens.First().To<IItemDocumentoFiscalServico>();

            // Either empty or already prefixed with _separador, so it can follow the description
            // directly.
            var observacaoDigitadaItem = ObterObservacaoDigitadaItem(primeiroItem);
            // Quantity and unit price depend on the standard. Most standards collapse the line to
            // one unit priced at the line total.
            var quantidadeEPrecoUnitario = ObterQuantidadeEPrecoUnitario(primeiroItem, padraoNfse);
            // Payment details enter the discrimination only when the flag is set. The leading
            // separator keeps them apart from the item text.
            var pagamentoObservacao = imprimirDadosPagamentoNaDiscriminacaoServico ? $"{_separador}{notaFiscalServico.ObterObservacaoPagamento().RemoverAcentos(false).RemoverCaracteresEspeciaisParaNFSe().LimparEspacos()}" : string.Empty;

            // Stays empty when the invoice has no observation. Otherwise newlines become
            // _separador, then accents, NFS-e special characters and extra spaces are removed. The
            // same text is later routed to OutrasInformacoes or InformacoesComplementares,
            // depending on two server parameters that each default to off.
            var observcaoNotaFiscal = string.Empty;
            if (!string.IsNullOrEmpty(notaFiscalServico.Observacao))
                observcaoNotaFiscal = $"{notaFiscalServico.Observacao.Replace("\r\n", _separador).Replace("\n", _separador).RemoverAcentos(false).RemoverCaracteresEspeciaisParaNFSe().LimparEspacos()}";

            // True only when the customer is a ConsumidorHistorico. It is passed to every tomador
            // helper as pessoaReservadaSistema, where it switches to fixed, empty or company
            // values. EstrangeiroHistorico customers are detected separately inside those helpers.
            var tomadorEstrangeiro = notaFiscalServico.Pessoa is Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.ConsumidorHistorico;

            // A non-empty concatenated description wins over the service's own description. Only
            // the concatenated text has its newlines replaced by _separador, and it is cleaned
            // with RemoverCaracteresEspeciaisParaNfe.
            var descritivoServico = ((IItemDocumentoAuxiliarServico)primeiroItem).DescritivoConcatenado.IsNullOrEmpty() 
                ? ((IItemDocumentoAuxiliarServico)primeiroItem).Servico.Descricao.RemoverAcentos(false).RemoverCaracteresEspeciaisParaNFSe().LimparEspacos()  
                : ((IItemDocumentoAuxiliarServico)primeiroItem).DescritivoConcatenado.RemoverAcentos(false).Replace("\r\n", _separador).Replace("\n", _separador).RemoverCaracteresEspeciaisParaNfe().LimparEspacos();

            // Nullable, so a missing server configuration yields null. The "== true" tests below
            // treat null like false and send an empty string for every tax-reform value field.
            bool? gerarCamposReferenteReformaTributariaConsumo = configuracaoNFeServidor?.GerarCamposReferenteReformaTributariaConsumo;
            // The discrimination joins description, typed observation and payment note, with a
            // space before the observation and before the payment note. For example,
            // "Consultoria", "|Obs" and no payment note give "Consultoria |Obs " with a trailing
            // space. The Simples Nacional option is false only when the regime code equals
            // RegimeNormal's. TipoRetIss is computed only for CaxiasSaoPauloNfse and NfseNacional.
            // TipoOperacao and OrgaoGovernamental are 0 unless the sale is governmental.
            // Construction and property fields fall to null, 0 or DateTime.MinValue when DadosObra
            // or DadosImovel is missing.
            var reciboProvisorioServico =
                ReciboProvisorioServico.Criar()
                    .ComLote(lote)
                    .ComTipoRps(RetornarTipoRps(padraoNfse, notaFiscalServico.SequenciaRps, configuracaoNFeServidor.ArquivoAutorizacaoRps.Valor))
                    .ComNumeroNfse(notaFiscalServico.Numero)
                    .ComSequencia(notaFiscalServico.SequenciaRps)
                    .ComNumEmissorRps(RetornarNumeroEmissorRps(padraoNfse, notaFiscalServico))
                    .ComDataEmissao(notaFiscalServico.DataHoraEmissao)
                    .ComOptanteSimplesNacional(notaFiscalServico.Empresa.RegimeTributario.Codigo.Equals(RegimeNormal.CodigoRegimeTributario) ? false : true)
                    .ComRegimeApuracaoTributaria(notaFiscalServico.Empresa.RegimeApuracaoTributacao)
                    .ComIncentivadorCultural(notaFiscalServico.Empresa.IncentivadorCultural)
                    .ComRegimeEspecialTributacao(notaFiscalServico.Empresa.RegimeEspecialTributacao)
                    .ComAliquotaCsll(((IItemDocumentoAuxiliarServico)primeiroItem).ISS.AliquotaCsll)
                    .ComValorCsll(RetornarValorCsll(notaFiscalServico, padraoNfse))
                    .ComValorPisCofinsCsll(RetornarValorPisCofinsCsll(notaFiscalServico, padraoNfse))
                    .ComAliquotaPisProprio(RetornarAliquotaPisProprio(primeiroItem, padraoNfse, configuracaoNFeServidor))
                    .ComAliquotaCofinsProprio(RetornarAliquotaCofinsProprio(primeiroItem, padraoNfse, configuracaoNFeServidor))
                    .ComValorPisProprio(RetornarValorPisProprio(notaFiscalServico, primeiroItem, padraoNfse, configuracaoNFeServidor))
                    .ComValorCofinsProprio(RetornarValorCofinsProprio(notaFiscalServico, primeiroItem, padraoNfse, configuracaoNFeServidor))
                    .ComAliquotaInss(((IItemDocumentoAuxiliarServico)primeiroItem).ISS.AliquotaInss)
                    .ComValorInss(notaFiscalServico.TotalInss)
                    .ComIncentivoFiscal(((IItemDocumentoAuxiliarServico)primeiroItem).ISS.ObterIndicadorIncentivoFiscal())
                    .ComTipoTributacao(((IItemDocumentoAuxiliarServico)primeiroItem).ISS.TipoTributacaoIss)
                    .ComNaturezaTributacao(((IItemDocumentoAuxiliarServico)primeiroItem).ISS.NaturezaTributacaoIss)
                    .ComCancelada(notaFiscalServico.Situacao.Is<Cancelado>())
                    .ComDataCompetencia(RetornarDataCompetencia(notaFiscalServico, padraoNfse))
                    .ComSerieRps(RetornarSerie(notaFiscalServico, padraoNfse))
                    .ComCodigoItemListaServico(primeiroItem.Servico.ObterCodigoItemListaServico(padraoNfse, configuracaoNFeServidor))
                    .ComCodigoServicoNacional(RetornarCodigoServicoNacional(primeiroItem, padraoNfse))
                    .ComCodigoCnae(notaFiscalServico.ObterCodigoCnae(padraoNfse, primeiroItem).IsEmptyUseNull())
                    .ComCodigoNbs(notaFiscalServico.ObterCodigoNbs(padraoNfse, primeiroItem).IsEmptyUseNull())
                    .ComCodigoTributacaoMunicipio(((IItemDocumentoAuxiliarServico)primeiroItem).CodigoTributacaoMunicipio)
                    .ComNaturezaOperacao(RetornarNaturezaOperacao(primeiroItem, padraoNfse))
                    .ComDiscriminacaoServico($"{descritivoServico}" +
                                             $" {observacaoDigitadaItem}" +
                                             $" {pagamentoObservacao}")
                    .ComDescricaoRPS(RetornarDescricaoRps(notaFiscalServico, padraoNfse))
                    .ComCodigoCidadePrestacao(RetornarCodigoCidadePrestacao(primeiroItem, padraoNfse))
                    .ComDescricaoCidadePrestacao(((IItemDocumentoFiscalServico)primeiroItem).CodigoIbgeMunicipioOcorrencia.ObterMunicipioPorCodigoIbge().Nome)
                    .ComExigibilidadeISS((int)((IItemDocumentoAuxiliarServico)primeiroItem).ISS.IndicadorExigibilidade)
                    .ComNumeroProcesso(((IItemDocumentoAuxiliarServico)primeiroItem).ISS.NumeroProcesso)
                    .ComMunicipioIncidencia(((IItemDocumentoFiscalServico)primeiroItem).CodigoIbgeMunicipioIncidencia)
                    .ComValorServicos(RetornarValorServicos(primeiroItem, notaFiscalServico, padraoNfse))
                    .ComPadraoNfse(padraoNfse)
                    .ComValorPis(RetornarValorPis(notaFiscalServico, primeiroItem, padraoNfse, configuracaoNFeServidor))
                    .ComValorCofins(RetornarValorCofins(notaFiscalServico, primeiroItem, padraoNfse, configuracaoNFeServidor))
                    .ComTipoRetIss(padraoNfse == PadraoNfse.CaxiasSaoPauloNfse
                        || padraoNfse == PadraoNfse.NfseNacional
                        ? RetornarTipoRetIss(primeiroItem)
                        : 0)
                    .ComValorIr(notaFiscalServico.TotalIrrf)
                    .ComValorIss(RetornarValorIss(primeiroItem, padraoNfse))
                    .ComValorIssRetido(RetornarValorIssRetido(primeiroItem, padraoNfse))
                    .ComIssRetido(RetornarIssRetido(padraoNfse, primeiroItem))
                    .ComTotalRetencoes(RetornarTotalRetencoes(primeiroItem, padraoNfse))
                    .ComBaseCalculo(RetornarBaseCalculo(primeiroItem, padraoNfse))
                    .ComValorDeducoes(notaFiscalServico.TotalReducaoBaseCalculoIss)
                    .ComDescontoCondicionado(RetornarInformacaoDescontoCondicionado(notaFiscalServico, configuracaoNFeServidor))
                    .ComDescontoIncondicionado(RetornarInformacaoDescontoIncondicionado(primeiroItem, notaFiscalServico, padraoNfse, configuracaoNFeServidor))
                    .ComDescontoIncondicionadoServico(RetornarInformacaoDescontoIncondicionado(primeiroItem, padraoNfse, configuracaoNFeServidor))
                    .ComOutrosDescontos(RetornarInformacaoOutrosDescontos(notaFiscalServico, padraoNfse))
                    .ComQuantidadeServicos(quantidadeEPrecoUnitario.Quantidade)
                    .ComUnidadeServico(primeiroItem.ProdutoServico.UnidadeMedida.Sigla)
                    .ComValorUnitarioServico(quantidadeEPrecoUnitario.PrecoUnitario)
                    .ComValorIssServico(notaFiscalServico.TotalIss)
                    .ComAliquotaIss(RetornarAliquotaIss(primeiroItem, padraoNfse))
                    .ComAliquotaPis(RetornarAliquotaPis(primeiroItem, padraoNfse, configuracaoNFeServidor))
                    .ComAliquotaCofins(RetornarAliquotaCofins(primeiroItem, padraoNfse, configuracaoNFeServidor))
                    .ComAliquotaIr(primeiroItem.ISS.To<IISS>()?.PercentualIrrf ?? 0)
                    .ComTelefonePrestador(((Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.PessoaHistorico) notaFiscalServico.Empresa).TelefonePrincipal.ApenasNumeros())
                    .ComEnderecoPrestador(notaFiscalServico.Empresa.EnderecoPrincipal.Logradouro)
                    .ComNumeroPrestador(notaFiscalServico.Empresa.EnderecoPrincipal.Numero)
                    .ComComplementoPrestador(notaFiscalServico.Empresa.EnderecoPrincipal.Complemento)
                    .ComBairroPrestador(notaFiscalServico.Empresa.EnderecoPrincipal.Bairro)
                    .ComCodigoCidadePrestador(notaFiscalServico.Empresa.EnderecoPrincipal.Municipio.CodigoIbge)
                    .ComDescricaoCidadePrestador(notaFiscalServico.Empresa.EnderecoPrincipal.Municipio.Nome)
                    .ComEmailPrestador(notaFiscalServico.Empresa.EmailPrincipal)
                    .ComInscricaoEstadualPrestador(notaFiscalServico.Empresa.Ie)
                    .ComCepPrestador(((Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.PessoaHistorico) notaFiscalServico.Empresa).EnderecoPrincipal.Cep)
                    .ComClassificacoTomador(((Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.PessoaHistorico) notaFiscalServico.Pessoa).Classificacao.Codigo)
                    .ComCpfCnpjTomador(RetornarCpfCnpjTomador(notaFiscalServico, padraoNfse, tomadorEstrangeiro))
                    .ComRazaoSocialTomador(RetornarRazaoSocialTomador(notaFiscalServico, padraoNfse, tomadorEstrangeiro, homologacao))
                    .ComInscricaoMunicipalTomador(RetornarInscricaoMunicipalTomador(notaFiscalServico, padraoNfse, tomadorEstrangeiro))
                    .ComTipoLogradouroTomador(RetornarTipoLogradouroTomador(padraoNfse, tomadorEstrangeiro))
                    .ComInscricaoEstadualTomador(((Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.PessoaHistorico) notaFiscalServico.Pessoa).Ie)
                    .ComDocTomadorEstrangeiro(RetornarDocTomadorEstrangeiro(notaFiscalServico))
                    .ComEnderecoTomador(RetornarEnderecoTomador(notaFiscalServico, padraoNfse, tomadorEstrangeiro))
                    .ComNumeroTomador(RetornarNumeroTomador(notaFiscalServico, padraoNfse, tomadorEstrangeiro))
                    .ComComplementoTomador(RetornarComplementoTomador(notaFiscalServico, padraoNfse, tomadorEstrangeiro))
                    .ComBairroTomador(RetornarBairroTomador(notaFiscalServico, padraoNfse, tomadorEstrangeiro))
                    .ComCodigoCidadeTomador(RetornarCodigoCidadeTomador(notaFiscalServico, padraoNfse, tomadorEstrangeiro))
                    .ComDescricaoCidadeTomador(RetornarDescricaoCidadeTomador(notaFiscalServico, padraoNfse, tomadorEstrangeiro))
                    .ComUfTomador(RetornarUfTomador(notaFiscalServico, padraoNfse, tomadorEstrangeiro))
                    .ComCepTomador(RetornarCepTomador(notaFiscalServico, padraoNfse, tomadorEstrangeiro))
                    .ComTipoTelefoneTomador(RetornarTipoTelefoneTomador(notaFiscalServico, padraoNfse))
                    .ComDddTomador(RetornarDddTomador(notaFiscalServico, padraoNfse))
                    .ComTelefoneTomador(RetornarTelefoneTomador(notaFiscalServico, padraoNfse))
                    .ComEmailTomador(RetornarEmailTomador(notaFiscalServico, padraoNfse, tomadorEstrangeiro))
                    .ComCidadeEstrangeiraTomador(notaFiscalServico.Pessoa.Is<Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.EstrangeiroHistorico>() ? notaFiscalServico.Pessoa.EnderecoPrincipal?.Municipio?.Nome ?? string.Empty : string.Empty)
                    .ComPaisTomador(RetornarPaisTomador(notaFiscalServico, padraoNfse, tomadorEstrangeiro))
                    .ComValorLiquidoNfse(RetornarTotalLiquido(primeiroItem, notaFiscalServico, padraoNfse))
                    .ComDataEmissaoNfse(notaFiscalServico.DataHoraEmissao)
                    .ComOutrasInformacoes(configuracaoNFeServidor.ParametrosNfse?.EnviarObservacaoOutrasInformacoes ?? false ? observcaoNotaFiscal : string.Empty)
                    .ComInformacoesComplementares(configuracaoNFeServidor.ParametrosNfse?.EnviarObservacaoInformacoesComplementares ?? false ? observcaoNotaFiscal : string.Empty)
                    .ComCodigoObra(RetornarCodigoCno(padraoNfse, notaFiscalServico))
                    .ComArt(RetornarCodigoArt(padraoNfse, notaFiscalServico))
                    .ComNomeObra(notaFiscalServico.DadosObra?.DescricaoObra)
                    .ComEnderecoObra(notaFiscalServico.DadosObra?.Endereco?.Logradouro)
                    .ComNumeroObra(notaFiscalServico.DadosObra?.Endereco?.Numero)
                    .ComBairroObra(notaFiscalServico.DadosObra?.Endereco?.Bairro)
                    .ComComplementoObra(notaFiscalServico.DadosObra?.Endereco?.Complemento)
                    .ComCodigoCidadeObra(notaFiscalServico.DadosObra?.Endereco?.Municipio?.CodigoIbge ?? 0).ComDescricaoCidadeObra(notaFiscalServico.DadosObra?.Endereco?.Municipio?.Nome)
                    .ComUfObra(notaFiscalServico.DadosObra?.Endereco?.Municipio?.Uf?.Sigla)
                    .ComPaisObra(notaFiscalServico.DadosObra?.Endereco?.Municipio?.Uf?.Pais?.CodigoBacen ?? 0)
                    .ComCepObra(notaFiscalServico.DadosObra?.Endereco?.Cep ?? string.Empty)
                    .ComDataInicioObra(notaFiscalServico.DadosObra?.DataInicio ?? DateTime.MinValue)
                    .AdicionarItens(RetornarItens(notaFiscalServico, padraoNfse, configuracaoNFeServidor))
                    .ComParticular(RetornarParticular(padraoNfse))
                    .ComCodigoOperacao(primeiroItem.Servico.IndicadorOperacaoIbsCbs?.Codigo.ToString().PreencherComCaractereEsquerda(6, '0') ?? string.Empty)
                    .ComOperacaoPessoal("0")
                    .ComTipoOperacao(notaFiscalServico.VendaGovernamental
                        ? (int)notaFiscalServico.TipoOperacao
                        : 0)
                    .ComOrgaoGovernamental(notaFiscalServico.VendaGovernamental
                        ? (int)notaFiscalServico.OrgaoGovernamental
                        : 0)
                    .ComClassifTributariaRegularIbsCbs(((IItemDocumentoAuxiliar)primeiroItem).PercentualReformaTributaria.IsNotNull() && ((IItemDocumentoAuxiliar)primeiroItem).PercentualReformaTributaria.Is<IPercentualRegular>()
                        ? ((IItemDocumentoAuxiliar)primeiroItem).PercentualReformaTributaria.To<IPercentualRegular>()?.PercentualRegular?.ClassificacaoTributariaRegularIbsCbs?.Codigo.ToStringOrEmpty().PreencherComCaractereEsquerda(6, '0') ?? string.Empty
                        : string.Empty)
                    .ComClassificacaoTributariaIbsCbs(((IItemDocumentoAuxiliar)primeiroItem).PercentualReformaTributaria.IsNotNull()
                        ? ((IItemDocumentoAuxiliar)primeiroItem).PercentualReformaTributaria.ClassificacaoTributariaIbsCbs?.Codigo.ToStringOrEmpty().PreencherComCaractereEsquerda(6, '0') ?? string.Empty
                        : string.Empty)
                    .ComSituacaoTributariaIbsCbs(((IItemDocumentoAuxiliar)primeiroItem).PercentualReformaTributaria.IsNotNull()
                        ? RetornarSituacaoTributariaIbsCbs(primeiroItem, padraoNfse)
                        : string.Empty)
                    .ComObrigacao(RetornarObrigacao(padraoNfse))
                    .ComValorBCPisCofins(RetornarValorBaseCalculoPisCofins(notaFiscalServico, padraoNfse))
                    .ComTipoCstPisCofins(RetornarTipoCstPisCofins(primeiroItem, notaFiscalServico.Empresa.RegimeTributario.Is<SimplesNacionalMei>(), padraoNfse))
                    .ComTipoRetPisCofins(RetornarTipoRetPisCofins(primeiroItem, notaFiscalServico.Empresa.RegimeTributario.Is<SimplesNacionalMei>(), padraoNfse))
                    .ComCodigoContribuinte(RetornarCodigoContribuinte(primeiroItem, padraoNfse))
                    .ComAnexoSimplesNacional((Int32)primeiroItem.Servico.AnexoSimplesNacional)
                    .ComAliquotaIbsEstadual(((IItemDocumentoAuxiliar)primeiroItem).PercentualReformaTributaria.IsNotNull() ? ((IItemDocumentoAuxiliar)primeiroItem).PercentualReformaTributaria?.To<IPercentualTributado>()?.AliquotaIbs ?? decimal.Zero : decimal.Zero)
                    .ComAliquotaIbsMunicipal(((IItemDocumentoAuxiliar)primeiroItem).PercentualReformaTributaria.IsNotNull() ? ((IItemDocumentoAuxiliar)primeiroItem).PercentualReformaTributaria?.To<IPercentualIbsMunicipio>()?.AliquotaIbsMunicipio ?? decimal.Zero : decimal.Zero)
                    .ComAliquotaCbs(((IItemDocumentoAuxiliar)primeiroItem).PercentualReformaTributaria.IsNotNull() ? ((IItemDocumentoAuxiliar)primeiroItem).PercentualReformaTributaria?.To<IPercentualTributado>()?.AliquotaCbs ?? decimal.Zero : decimal.Zero)
                    .ComBaseCalculoIbsCbs(gerarCamposReferenteReformaTributariaConsumo == true ? RetornarBaseCalculoIbsCbs(primeiroItem, notaFiscalServico) : string.Empty)
                    .ComAliquotaEfetivaIbsEstadual(gerarCamposReferenteReformaTributariaConsumo == true ? RetornarAliquotaEfetivaIbsEstadual(primeiroItem) : string.Empty)
                    .ComAliquotaEfetivaCbs(gerarCamposReferenteReformaTributariaConsumo == true ? RetornarAliquotaEfetivaCbs(primeiroItem) : string.Empty)
                    .ComValorIbsEstadual(gerarCamposReferenteReformaTributariaConsumo == true ? RetornarValorIbsEstadual(primeiroItem, notaFiscalServico) : string.Empty)
                    .ComValorIbsMunicipal(gerarCamposReferenteReformaTributariaConsumo == true ? RetornarValorIbsMunicipal(primeiroItem, notaFiscalServico) : string.Empty)
                    .ComValorIbsTotal(gerarCamposReferenteReformaTributariaConsumo == true ? RetornarValorIbsTotal(primeiroItem, notaFiscalServico) : string.Empty)
                    .ComValorCbs(gerarCamposReferenteReformaTributariaConsumo == true ? RetornarValorCbs(primeiroItem, notaFiscalServico) : string.Empty)
                    .ComValorPercDiferimentoEstadual(gerarCamposReferenteReformaTributariaConsumo == true ? RetornarValorPercDiferimentoEstadual(primeiroItem) : string.Empty)
                    .ComValorPercDiferimentoMunicipal(gerarCamposReferenteReformaTributariaConsumo == true ? RetornarValorPercDiferimentoMunicipal(primeiroItem) : string.Empty)
                    .ComValorPercDiferimentoCbs(gerarCamposReferenteReformaTributariaConsumo == true ? RetornarValorPercDiferimentoCbs(primeiroItem) : string.Empty)
                    .ComCodigoCreditoPresumidoIbsCbs(gerarCamposReferenteReformaTributariaConsumo == true ? RetornarCodigoCreditoPresumidoIbsCbs(primeiroItem) : string.Empty)
                    .ComMunicipioIncidenciaIbsCbs(gerarCamposReferenteReformaTributariaConsumo == true ? RetornarMunicipioIncidenciaIbsCbs(primeiroItem, notaFiscalServico) : string.Empty)
                    .ComTipoImunidade(((IItemDocumentoAuxiliarServico)primeiroItem).ISS.TipoImunidade)
                    .ComPercentualSimplesNacional(((IItemDocumentoAuxiliarServico)primeiroItem).ISS.PercentualSimplesNacional)
                    .ComCodigoModoPrestacao(RetornarCodigoModoPrestacao(notaFiscalServico))
                    .ComCodigoVinculoPrestacao(RetornarCodigoVinculoPrestacao(notaFiscalServico))
                    .ComTipoMoedaEstrangeira(RetornarTipoMoedaEstrangeira(notaFiscalServico))
                    .ComValorServicosEstrangeiro(RetornarValorServicosEstrangeiro(primeiroItem, notaFiscalServico))                    .ComTipoFomentoPrestador(RetornarTipoFomentoPrestador(notaFiscalServico))
                    .ComTipoFomentoTomador(RetornarTipoFomentoTomador(notaFiscalServico))
                    .ComTipoMovimentacaoBens(RetornarTipoMovimentacaoBens(notaFiscalServico))
                    .ComTipoMDIC(RetornarTipoMDIC(notaFiscalServico))
                    .ComInscricaoFiscalImovel(notaFiscalServico.DadosImovel?.InscricaoFiscalImovel)
                    .ComCodigoCib(notaFiscalServico.DadosImovel?.CodigoCib)
                    .ComEnderecoImovel(notaFiscalServico.DadosImovel?.Endereco?.Logradouro)
                    .ComCepImovel(notaFiscalServico.DadosImovel?.Endereco?.Cep)
                    .ComCodigoPostalImovel(notaFiscalServico.DadosImovel?.Endereco?.CodigoPostal)
                    .ComCodigoCidadeImovel(notaFiscalServico.DadosImovel?.Endereco?.Municipio?.CodigoIbge ?? 0)
                    .ComDescricaoCidadeImovel(notaFiscalServico.DadosImovel?.Endereco?.Municipio?.Nome)
                    .ComUfImovel(notaFiscalServico.DadosImovel?.Endereco?.Municipio?.Uf?.Sigla)
                    .ComNumeroImovel(notaFiscalServico.DadosImovel?.Endereco?.Numero)
                    .ComComplementoImovel(notaFiscalServico.DadosImovel?.Endereco?.Complemento)
                    .ComBairroImovel(notaFiscalServico.DadosImovel?.Endereco?.Bairro)
                    ;

            // The builder chain already passed lote to ComLote. This step adds the finished RPS to
            // the lote.
            lote.AdicionarReciboProvisorioServico(reciboProvisorioServico);

            // GinfesABRASFVersao2_01 gets no invoices. Otherwise each instalment becomes one
            // Fatura, with type 1 for a cash (AVista) payment, 2 for instalments in SaoPauloNfse
            // and CoroataNfse, and 3 for instalments elsewhere. Each carries the total instalment
            // count. For example, three instalments give three Faturas with quantity 3 and their
            // own order, due date and value.
            if (padraoNfse != PadraoNfse.GinfesABRASFVersao2_01)
                lote.AdicionarFaturas(notaFiscalServico.PagamentoRecebimento.Parcelas.Select(parcela =>
                    Fatura.Criar()
                        .ComTipoPagamento(notaFiscalServico.PagamentoRecebimento.IndicadorFormaPagamento.Is<AVista>() ? 1 : padraoNfse == PadraoNfse.SaoPauloNfse || padraoNfse == PadraoNfse.CoroataNfse ? 2 : 3)
                        .ComQuantidadeParcelas(notaFiscalServico.PagamentoRecebimento.Parcelas.Count())
                        .ComOrdem(parcela.Ordem)
                        .ComDataVencimento(parcela.Vencimento)
                        .ComValor(parcela.Valor)).ToArray());

            // Referenced fiscal documents are added only for governmental sales whose operation
            // type is FornecimentoMaterial or FornecimentoMaterialImplantacao.
            if (notaFiscalServico.VendaGovernamental)
            {
                if (notaFiscalServico.TipoOperacao == TiposOperacao.FornecimentoMaterial ||
                    notaFiscalServico.TipoOperacao == TiposOperacao.FornecimentoMaterialImplantacao)
                {
                    // Skipped when there is nothing to reference. Each reference key is the
                    // document's InformacaoRelatorioToText.
                    if (notaFiscalServico.DocumentosFiscaisReferenciados.Any())
                        lote.AdicionarDocumentosFiscaisReferenciados(
                            notaFiscalServico.DocumentosFiscaisReferenciados.Select(documento =>
                                DocumentosFiscaisReferenciados.Criar()
                                    .ComChave(documento.InformacaoRelatorioToText)).ToArray());
                }
            }

            return lote;
        }

        /// <summary>
        /// Only CaxiasSaoPauloNfse and GoiasNfse send the municipal service code, as text that is
        /// empty when the code is null. Every other standard sends "0".
        /// </summary>
        private static string RetornarCodigoContribuinte(IItemDocumentoFiscalServico primeiroItem, PadraoNfse padraoNfse)
        {
            if (padraoNfse == PadraoNfse.CaxiasSaoPauloNfse || padraoNfse == PadraoNfse.GoiasNfse)
            {
                return primeiroItem.Servico.CodigoMunicipalServico
                    .ToStringEmptyWhenNull();
            }

            return "0";
        }

        /// <summary>
        /// The IBS/CBS value helpers share one rule. If the first item has no tax-reform
        /// percentage, the result is an empty string. Otherwise an invoice total or item percentage
        /// is formatted with the invariant culture, so 1234.50m becomes "1234.50" even where the
        /// locale uses a comma.
        /// </summary>
        private static string RetornarBaseCalculoIbsCbs(IItemDocumentoFiscalServico item, NotaFiscalServico nota)
        {
            if (((IItemDocumentoAuxiliar)item).PercentualReformaTributaria.IsNull())
                return string.Empty;

            return nota.TotalBaseCalculoIbsCbs.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The effective rate exists only when the percentage implements
        /// IPercentualReducaoAliquota. When To yields null, "0" is sent rather than an empty
        /// string.
        /// </summary>
        private static string RetornarAliquotaEfetivaIbsEstadual(IItemDocumentoFiscalServico item)
        {
            var percentual = ((IItemDocumentoAuxiliar)item).PercentualReformaTributaria;

            if (percentual.IsNull())
                return string.Empty;

            var valor = percentual.To<IPercentualReducaoAliquota>()?.PercentualEfetivoIbs ?? decimal.Zero;

            return valor.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Same as the state IBS rate but reads PercentualEfetivoCbs.
        /// </summary>
        private static string RetornarAliquotaEfetivaCbs(IItemDocumentoFiscalServico item)
        {
            var percentual = ((IItemDocumentoAuxiliar)item).PercentualReformaTributaria;

            if (percentual.IsNull())
                return string.Empty;

            var valor = percentual.To<IPercentualReducaoAliquota>()?.PercentualEfetivoCbs ?? decimal.Zero;

            return valor.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Sends the invoice's state IBS total, not a per-item value, although only the first
        /// item's percentage is checked.
        /// </summary>
        private static string RetornarValorIbsEstadual(IItemDocumentoFiscalServico item, NotaFiscalServico nota)
        {
            if (((IItemDocumentoAuxiliar)item).PercentualReformaTributaria.IsNull())
                return string.Empty;

            return nota.TotalIbsUf.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Invoice-level municipal IBS total, gated the same way.
        /// </summary>
        private static string RetornarValorIbsMunicipal(IItemDocumentoFiscalServico item, NotaFiscalServico nota)
        {
            if (((IItemDocumentoAuxiliar)item).PercentualReformaTributaria.IsNull())
                return string.Empty;

            return nota.TotalIbsMunicipio.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// TotalIbs goes in its own field, next to the state and municipal parts from the two
        /// helpers above.
        /// </summary>
        private static string RetornarValorIbsTotal(IItemDocumentoFiscalServico item, NotaFiscalServico nota)
        {
            if (((IItemDocumentoAuxiliar)item).PercentualReformaTributaria.IsNull())
                return string.Empty;

            return nota.TotalIbs.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Invoice-level CBS total, gated the same way.
        /// </summary>
        private static string RetornarValorCbs(IItemDocumentoFiscalServico item, NotaFiscalServico nota)
        {
            if (((IItemDocumentoAuxiliar)item).PercentualReformaTributaria.IsNull())
                return string.Empty;

            return nota.TotalCbs.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Deferral percentages come from IPercentualComDiferimento. A percentage without that view
        /// sends "0".
        /// </summary>
        private static string RetornarValorPercDiferimentoEstadual(IItemDocumentoFiscalServico item)
        {
            var percentual = ((IItemDocumentoAuxiliar)item).PercentualReformaTributaria;

            if (percentual.IsNull())
                return string.Empty;

            var valor = percentual.To<IPercentualComDiferimento>()?.PercentualDiferimentoIbs ?? decimal.Zero;

            return valor.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Municipal IBS deferral, same rule as the state one.
        /// </summary>
        private static string RetornarValorPercDiferimentoMunicipal(IItemDocumentoFiscalServico item)
        {
            var percentual = ((IItemDocumentoAuxiliar)item).PercentualReformaTributaria;

            if (percentual.IsNull())
                return string.Empty;

            var valor = percentual.To<IPercentualComDiferimento>()?.PercentualDiferimentoIbsMunicipio ?? decimal.Zero;

            return valor.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// CBS deferral, same rule as the IBS ones.
        /// </summary>
        private static string RetornarValorPercDiferimentoCbs(IItemDocumentoFiscalServico item)
        {
            var percentual = ((IItemDocumentoAuxiliar)item).PercentualReformaTributaria;

            if (percentual.IsNull())
                return string.Empty;

            var valor = percentual.To<IPercentualComDiferimento>()?.PercentualDiferimentoCbs ?? decimal.Zero;

            return valor.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Chooses the municipality where IBS/CBS is due. Both codes fall back to 0 when the
        /// address has no municipality.
        /// </summary>
        private static string RetornarMunicipioIncidenciaIbsCbs(IItemDocumentoFiscalServico item, NotaFiscalServico nota)
        {
            var codigoMunicipioPrestador = nota.Empresa.EnderecoPrincipal.Municipio?.CodigoIbge ?? 0;
            var codigoMunicipioTomador = nota.Pessoa.EnderecoPrincipal.Municipio?.CodigoIbge ?? 0;

            // An empty result is sent when there is no tax-reform percentage or the issuer has no
            // positive municipality code.
            if (((IItemDocumentoAuxiliar)item).PercentualReformaTributaria.IsNull() || codigoMunicipioPrestador <= 0)
                return string.Empty;

            // IndicadorOperacaoIbsCbs is read without a null check, so a service with a tax-reform
            // percentage needs an operation indicator here.
            var indicador = item.Servico.IndicadorOperacaoIbsCbs.Codigo;

            // For the listed indicator codes the customer's municipality is used, which is "0"
            // when the customer address has none. Every other code uses the issuer's municipality.
            if (indicador == 30102 || 
                indicador == 30103 || 
                indicador == 50102 || 
                indicador == 50103 || 
                indicador == 100101 || 
                indicador == 100102 || 
                indicador == 100201 || 
                indicador == 100301 || 
                indicador == 100302 || 
                indicador == 100401 || 
                indicador == 100501 || 
                indicador == 100502 || 
                indicador == 100601)
            {
                return codigoMunicipioTomador.ToString();
            }

            return codigoMunicipioPrestador.ToString();
        }

        /// <summary>
        /// Builds the presumed-credit code only when the classification group found for the item's
        /// CST and classification marks presumed-credit percentages as visible.
        /// </summary>
        private static string RetornarCodigoCreditoPresumidoIbsCbs(IItemDocumentoFiscalServico item)
        {
            if (((IItemDocumentoAuxiliar)item).PercentualReformaTributaria.IsNull())
                return string.Empty;

            // A new repository is created on each call. A missing CST or classification is looked
            // up with code 0.
            var classificacaoRepository = new ClassificacaoTributariaIbsCbsValueObjectRepository();
            var grupo = classificacaoRepository.ObterClassificacao(
                ((IItemDocumentoAuxiliar)item).PercentualReformaTributaria.SituacaoTributaria?.Codigo ?? 0,
                ((IItemDocumentoAuxiliar)item).PercentualReformaTributaria.ClassificacaoTributariaIbsCbs?.Codigo ?? 0);

            if (!grupo.ObterPercentuaisCreditoPresumidoVisivel)
                return string.Empty;

            // The code goes through ToStringLeftZero(2). A percentage that is not
            // IPercentualCreditoPresumido, or has no code, gives an empty string.
            var codigo = ((IItemDocumentoAuxiliar)item).PercentualReformaTributaria.To<IPercentualCreditoPresumido>()
                ?.CodigoCreditoPresumidoIbsCbs?.Codigo.ToStringLeftZero(2) ?? string.Empty;

            return codigo.IsNullOrEmpty() ? string.Empty : codigo;
        }

        /// <summary>
        /// Called only when the first item has a tax-reform percentage. AraxaSaoPauloNfse pads the
        /// CST to two characters and every other standard pads it to three. A null
        /// SituacaoTributaria stops the ?. chain, and the null interpolates to an empty string.
        /// </summary>
        private static string RetornarSituacaoTributariaIbsCbs(IItemDocumentoFiscalServico primeiroItem, PadraoNfse padraoNfse)
        {
            if (padraoNfse == PadraoNfse.AraxaSaoPauloNfse)
            {
                return $"{((IItemDocumentoAuxiliar)primeiroItem).PercentualReformaTributaria.SituacaoTributaria?.Codigo.ToStringOrEmpty().PreencherComCaractereEsquerda(2, '0')}" ?? string.Empty;
            }

            return $"{((IItemDocumentoAuxiliar)primeiroItem).PercentualReformaTributaria.SituacaoTributaria?.Codigo.ToStringOrEmpty().PreencherComCaractereEsquerda(3, '0')}" ?? string.Empty;
        }

        /// <summary>
        /// Only these four standards send the national service list code. The rest send "0".
        /// </summary>
        private static string RetornarCodigoServicoNacional(IItemDocumentoFiscalServico primeiroItem, PadraoNfse padraoNfse)
        {
            if (padraoNfse == PadraoNfse.PatrocinioSaoPauloNfse || padraoNfse == PadraoNfse.ChapeciNfse
                || padraoNfse == PadraoNfse.ArapiracaNfse || padraoNfse == PadraoNfse.PoeSaoPauloNfse)
                 return primeiroItem.Servico.ObterCodigoItemListaServicoNacional();

            return "0";
        }

        /// <summary>
        /// Sends TotalCsll for every standard.
        /// </summary>
        private static decimal RetornarValorCsll(NotaFiscalServico notaFiscalServico, PadraoNfse padraoNfse)
        {
            return notaFiscalServico.TotalCsll;
        }

        /// <summary>
        /// When the tax-reform fields are on and the PIS is an own tax that is not deducted, its
        /// rate goes in the own-tax field and RetornarAliquotaPis sends zero, so the rate appears
        /// in only one of the two fields. Without that, only Caxias (CST 1 to 6) and Alnolor, Ginfes
        /// 2.04 and Paranaguá fill it.
        /// </summary>
        private static decimal RetornarAliquotaPisProprio(IItemDocumentoFiscalServico primeiroItem, PadraoNfse padraoNfse, Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos.NFe configuracaoNFeServidor)
        {
            // The tax-reform own-tax case comes before every standard below and reads the rate
            // through IAliquota.
            if (DeveGerarImpostoProprioReformaTributaria(((IItemDocumentoAuxiliarServico)primeiroItem).PIS, configuracaoNFeServidor))
                return ((IItemDocumentoAuxiliarServico)primeiroItem).PIS.To<IAliquota>()?.Percentual ?? decimal.Zero;

            switch (padraoNfse)
            {
                case PadraoNfse.CaxiasSaoPauloNfse:
                    // A missing PIS or CST counts as code 0 and sends zero.
                    if ((((IItemDocumentoAuxiliarServico)primeiroItem).PIS?.CstPISCOFINS?.Codigo ?? 0).In(new[] { 1, 2, 3, 4, 5, 6 }))
                        return ((IItemDocumentoAuxiliarServico)primeiroItem).PIS.To<IAliquota>()?.Percentual ?? decimal.Zero;
                    return decimal.Zero;
                case PadraoNfse.AlnolorNfse:
                case PadraoNfse.Ginfes_2_04:
                case PadraoNfse.ParanagNfse:
                    // These standards read the rate through IPISCOFINSTributado instead of
                    // IAliquota, so a PIS without that view sends zero.
                    return ((IItemDocumentoAuxiliarServico)primeiroItem).PIS.To<IPISCOFINSTributado>()?.Percentual ?? decimal.Zero;
                default:
                    return decimal.Zero;
            }
        }

        /// <summary>
        /// Mirrors RetornarAliquotaPisProprio for COFINS, with its own CST check and the same two
        /// interfaces.
        /// </summary>
        private static decimal RetornarAliquotaCofinsProprio(IItemDocumentoFiscalServico primeiroItem, PadraoNfse padraoNfse, Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos.NFe configuracaoNFeServidor)
        {
            if (DeveGerarImpostoProprioReformaTributaria(((IItemDocumentoAuxiliarServico)primeiroItem).COFINS, configuracaoNFeServidor))
                return ((IItemDocumentoAuxiliarServico)primeiroItem).COFINS.To<IAliquota>()?.Percentual ?? decimal.Zero;

            switch (padraoNfse)
            {
                case PadraoNfse.CaxiasSaoPauloNfse:
                    if ((((IItemDocumentoAuxiliarServico)primeiroItem).COFINS?.CstPISCOFINS?.Codigo ?? 0).In(new[] { 1, 2, 3, 4, 5, 6 }))
                        return ((IItemDocumentoAuxiliarServico)primeiroItem).COFINS.To<IAliquota>()?.Percentual ?? decimal.Zero;
                    return decimal.Zero;
                case PadraoNfse.AlnolorNfse:
                case PadraoNfse.Ginfes_2_04:
                case PadraoNfse.ParanagNfse:
                    return ((IItemDocumentoAuxiliarServico)primeiroItem).COFINS.To<IPISCOFINSTributado>()?.Percentual ?? decimal.Zero;
                default:
                    return decimal.Zero;
            }
        }

        /// <summary>
        /// Follows the same split as the own-tax rate. In the tax-reform case it is the
        /// non-withheld PIS total. Caxias sends the non-withheld total when the CST is 1 to 6 and
        /// the value is not deducted, and the withheld total otherwise. Alnolor, Ginfes 2.04 and
        /// Paranaguá always send the withheld total.
        /// </summary>
        private static decimal RetornarValorPisProprio(NotaFiscalServico notaFiscalServico, IItemDocumentoFiscalServico primeiroItem, PadraoNfse padraoNfse, Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos.NFe configuracaoNFeServidor)
        {
            // In the tax-reform case the own-tax field carries the non-withheld total, and
            // RetornarValorPis sends zero for the same case.
            if (DeveGerarImpostoProprioReformaTributaria(((IItemDocumentoAuxiliarServico)primeiroItem).PIS, configuracaoNFeServidor))
                return notaFiscalServico.TotalPisServicosNaoRetido;

            switch (padraoNfse)
            {
                case PadraoNfse.CaxiasSaoPauloNfse:
                    if ((((IItemDocumentoAuxiliarServico)primeiroItem).PIS?.CstPISCOFINS?.Codigo ?? 0).In(new[] { 1, 2, 3, 4, 5, 6 }))
                    {
                        // A missing deduction flag counts as not deducted, so CST 1 to 6 without
                        // IAbaterValorPisCofins sends the non-withheld total.
                        if (!(((IItemDocumentoAuxiliarServico)primeiroItem).PIS.To<IAbaterValorPisCofins>()?.AbaterValorPisCofinsDoTotalLiquido ?? false))
                        {
                            return notaFiscalServico.TotalPisServicosNaoRetido;
                        }
                    }
                    // Reached for every other CST and for deducted PIS.
                    return notaFiscalServico.TotalPisServicosRetido;

                case PadraoNfse.AlnolorNfse:
                case PadraoNfse.Ginfes_2_04:
                case PadraoNfse.ParanagNfse:
                    return notaFiscalServico.TotalPisServicosRetido;
                default:
                    return decimal.Zero;
            }
        }

        /// <summary>
        /// Same split as RetornarValorPisProprio, using the COFINS CST, deduction flag and COFINS
        /// totals.
        /// </summary>
        private static decimal RetornarValorCofinsProprio(NotaFiscalServico notaFiscalServico, IItemDocumentoFiscalServico primeiroItem, PadraoNfse padraoNfse, Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos.NFe configuracaoNFeServidor)
        {
            if (DeveGerarImpostoProprioReformaTributaria(((IItemDocumentoAuxiliarServico)primeiroItem).COFINS, configuracaoNFeServidor))
                return notaFiscalServico.TotalCofinsServicosNaoRetido;

            switch (padraoNfse)
            {
                case PadraoNfse.CaxiasSaoPauloNfse:
                    if ((((IItemDocumentoAuxiliarServico)primeiroItem).COFINS?.CstPISCOFINS?.Codigo ?? 0).In(new[] { 1, 2, 3, 4, 5, 6 }))
                    {
                        if (!(((IItemDocumentoAuxiliarServico)primeiroItem).COFINS.To<IAbaterValorPisCofins>()?.AbaterValorPisCofinsDoTotalLiquido ?? false))
                        {
                            return notaFiscalServico.TotalCofinsServicosNaoRetido;
                        }
                    }
                    return notaFiscalServico.TotalCofinsServicosRetido;
                case PadraoNfse.AlnolorNfse:
                case PadraoNfse.Ginfes_2_04:
                case PadraoNfse.ParanagNfse:
                    return notaFiscalServico.TotalCofinsServicosRetido;
                default:
                    return decimal.Zero;
            }
        }

        /// <summary>
        /// Shared test for the PIS/COFINS rate and value helpers. It is true only when the
        /// configuration exists with the tax-reform switch on, the CST is 1 to 6, and the tax is
        /// not deducted from the net total. For example, CST 1 with no deduction flag gives true,
        /// and CST 49 gives false whatever the flag.
        /// </summary>
        private static bool DeveGerarImpostoProprioReformaTributaria(IPISCOFINS pisCofins, Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos.NFe configuracaoNFeServidor)
        {
            if (configuracaoNFeServidor == null || !configuracaoNFeServidor.GerarCamposReferenteReformaTributariaConsumo)
                return false;

            var consultaCodigoSituacaoTributaria = pisCofins?.CstPISCOFINS?.Codigo;

            // A null PIS/COFINS or CST counts as 0 and fails this test.
            if (!(consultaCodigoSituacaoTributaria ?? 0).In(new[] { 1, 2, 3, 4, 5, 6 }))
                return false;

            // A tax that does not implement IAbaterValorPisCofins counts as not deducted, so it
            // passes.
            return !(pisCofins.To<IAbaterValorPisCofins>()?.AbaterValorPisCofinsDoTotalLiquido ?? false);
        }

        /// <summary>
        /// The five listed standards get CSLL plus withheld PIS plus withheld COFINS, for example
        /// 10.00 + 6.50 + 30.00 = 46.50. Every other standard sends zero.
        /// </summary>
        private static decimal RetornarValorPisCofinsCsll(
            NotaFiscalServico notaFiscalServico, PadraoNfse padraoNfse)
        {
            switch (padraoNfse)
            {
                case PadraoNfse.GinfesABRASFVersao2_01:
                case PadraoNfse.AlnolorNfse:
                case PadraoNfse.Ginfes_2_04:
                case PadraoNfse.CaxiasSaoPauloNfse:
                case PadraoNfse.ParanagNfse:
                    return notaFiscalServico.TotalCsll + notaFiscalServico.TotalPisServicosRetido + notaFiscalServico.TotalCofinsServicosRetido;
            }

            return decimal.Zero;
        }

        /// <summary>
        /// KarmesNfse and CaxiasSaoPauloNfse use the execution date as competence date, and all
        /// others use the emission date.
        /// </summary>
        private static DateTime RetornarDataCompetencia(NotaFiscalServico notaFiscalServico, PadraoNfse padraoNfse)
        {
            if (padraoNfse == PadraoNfse.KarmesNfse || padraoNfse == PadraoNfse.CaxiasSaoPauloNfse)
                return notaFiscalServico.DataHoraExecucao;

            return notaFiscalServico.DataHoraEmissao;
        }

        /// <summary>
        /// The issuer name has NFS-e special characters, diacritics and en dashes removed.
        /// GinfesABRASFVersao2_01 and DesktopNfse also pass it through CopiarTexto(60).
        /// </summary>
        private static string RetornarRazaoSocialRemetente(NotaFiscalServico notaFiscalServico, PadraoNfse padraoNfse)
        {
            if (padraoNfse == PadraoNfse.GinfesABRASFVersao2_01 || padraoNfse == PadraoNfse.DesktopNfse)
                return
                        ((Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.PessoaHistorico)notaFiscalServico.Empresa).Nome.RemoverCaracteresEspeciaisParaNFSe()
                        .RemoveDiacritics().Replace("–", "").CopiarTexto(60);

            return
                ((Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.PessoaHistorico)notaFiscalServico.Empresa).Nome.RemoverCaracteresEspeciaisParaNFSe()
                    .RemoveDiacritics().Replace("–", "");
        }

        /// <summary>
        /// GinfesABRASFVersao2_01 treats series "000" as no series and sends an empty string. Every
        /// other value, and every other standard, sends the stored series.
        /// </summary>
        private static string RetornarSerie(NotaFiscalServico notaFiscalServico, PadraoNfse padraoNfse)
        {
            if (padraoNfse == PadraoNfse.GinfesABRASFVersao2_01)
                if (!notaFiscalServico.Serie.Equals("000"))
                    return notaFiscalServico.Serie;
                else
                    return string.Empty;

            return notaFiscalServico.Serie;
        }

        /// <summary>
        /// OsascoNfse always sends 1 as emitter number. Other standards reuse the RPS sequence.
        /// </summary>
        private static long RetornarNumeroEmissorRps(PadraoNfse padraoNfse, NotaFiscalServico notaFiscalServico)
        {
            if(padraoNfse == PadraoNfse.OsascoNfse) { return 1; }

            return notaFiscalServico.SequenciaRps;
        }

        /// <summary>
        /// Gives an empty string when there is no typed observation. Otherwise it gives the cleaned
        /// text with _separador in front and in place of each newline, so "A\nB" with "|" gives
        /// "|A|B". Callers append the result straight to a description, so the leading separator is
        /// what splits the two.
        /// </summary>
        private static string ObterObservacaoDigitadaItem(IItemDocumentoFiscalServico item)
        {
            string observacaoDigitada = string.Empty;
            if (!string.IsNullOrEmpty(item.ObservacaoDigitada))
            {
                observacaoDigitada = $"{_separador}{item.ObservacaoDigitada.Replace("\r\n", _separador).Replace("\n", _separador).RemoverAcentos(false).RemoverCaracteresEspeciaisParaNFSe().LimparEspacos()}";
            }

            return observacaoDigitada;
        }

        /// <summary>
        /// The listed standards keep the item's quantity and unit price. JoinvilleNfse keeps the
        /// quantity but derives the price from the net total, so net 270 over 3 units gives 90. All
        /// others report one unit priced at the line total, so 3 × 50 becomes 1 × 150.
        /// </summary>
        private static QuantidadeEPrecoUnitario ObterQuantidadeEPrecoUnitario(IItemDocumentoFiscalServico item, PadraoNfse padraoNfse)
        {
            switch (padraoNfse)
            {
                case PadraoNfse.GinfesABRASFVersao2_01:
                case PadraoNfse.CampinasNfse:
                case PadraoNfse.DesktopNfse:
                case PadraoNfse.PontaGrossaNfse:
                case PadraoNfse.IndaialIndiaiNfse:
                case PadraoNfse.SaoPauloNfse:
                case PadraoNfse.NovaSantaRosaNfse:
                case PadraoNfse.ParamaNfse:
                case PadraoNfse.CoroataNfse:
                case PadraoNfse.VilhenaNfse:
                    return new QuantidadeEPrecoUnitario(item.Quantidade, item.PrecoUnitario);
                case PadraoNfse.JoinvilleNfse:
                    return new QuantidadeEPrecoUnitario(item.Quantidade, item.TotalLiquido / item.Quantidade);
                default:
                    return new QuantidadeEPrecoUnitario(1, (item.Quantidade * item.PrecoUnitario));
            }
        }

        /// <summary>
        /// Only ItabiraNfse takes the RPS type from the printing authorization file. Every other
        /// standard sends "1". Each problem with the file stops the emission with an exception
        /// whose message tells the user what to do.
        /// </summary>
        private static string RetornarTipoRps(PadraoNfse padraoNfse, long sequenciaRps, string arquivoAutorizacaoRps)
        {
            if (padraoNfse == PadraoNfse.ItabiraNfse)
            {
                // An empty path is rejected before reading. A path to a missing file makes
                // File.ReadAllLines throw.
                if(arquivoAutorizacaoRps.IsNullOrEmpty())
                    throw new Exception("Informe o caminho do arquivo que contém as autorizações de impressão - RPS.\nNo servidor, acesse Configurações > Configuração DFE > NFS-e");

                // Only lines starting with "AIDF1" are read as authorization records, each parsed
                // by ArquivoAutorizacaoRps.Criar.
                var linhas = File.ReadAllLines(arquivoAutorizacaoRps).ToListEmptyWhenNull()
                    .Where(x => x.StartsWith("AIDF1"))
                    .Select(ArquivoAutorizacaoRps.Criar)
                    .ToArray();

                // The last record is taken as the highest authorized number, so record order in
                // the file matters. A sequence beyond it requires a new authorization.
                if(sequenciaRps > linhas.LastOrDefault().NumeroRps)
                    throw new Exception("A sequência de RPS atual é superior a última encontrada no arquivo de autorizações de impressão - RPS.\nFaça uma nova solicitação de autorização de impressão no portal da prefeitura, realize o download do arquivo e indique o mesmo em Configurações > Configuração DFE > NFS-e");

                // The verification code of the record whose NumeroRps equals the sequence becomes
                // the RPS type.
                var codigoVerificacao = linhas.FirstOrDefault(x => x.NumeroRps == sequenciaRps)?.CodigoVerificacao;

                if(!codigoVerificacao.IsNullOrEmpty())
                    return codigoVerificacao;

                throw new Exception("Não foi possível encontrar o código de verificação no arquivo de autorizações de impressão - RPS");
            }
            return "1";
        }

        /// <summary>
        /// CeilandiaNfse and JuazeiroDoNorteNfse reuse the municipal tax code as operation nature.
        /// The rest send "0".
        /// </summary>
        private static string RetornarNaturezaOperacao(IItemDocumentoFiscalServico item, PadraoNfse padraoNfse)
        {
            if (padraoNfse == PadraoNfse.CeilandiaNfse || padraoNfse == PadraoNfse.JuazeiroDoNorteNfse)
                return item.CodigoTributacaoMunicipio;

            return "0";
        }

        /// <summary>
        /// Returns null, not an empty string, when a standard has no RPS description or the
        /// observation is empty.
        /// </summary>
        private static string RetornarDescricaoRps(NotaFiscalServico notaFiscalServico, PadraoNfse padraoNfse)
        {
            switch (padraoNfse)
            {
                case PadraoNfse.IndaialIndiaiNfse:
                case PadraoNfse.JuazeiroDoNorteNfse:
                    // IndaialIndiaiNfse and JuazeiroDoNorteNfse send the invoice observation with
                    // a leading _separador and newlines converted.
                    if (string.IsNullOrEmpty(notaFiscalServico.Observacao))
                        return null;
                    return $"{_separador}{notaFiscalServico.Observacao.Replace("\r\n", _separador).Replace("\n", _separador).RemoverAcentos(false).RemoverCaracteresEspeciaisParaNFSe().LimparEspacos()}";
                case PadraoNfse.VilaVelhaWilssonNfse:
                    // VilaVelhaWilssonNfse sends the first item's service description, cleaned
                    // like other text.
                    return notaFiscalServico.Itens.FirstOrDefault().To<IItemDocumentoFiscalServico>().Servico.Descricao.RemoverAcentos(false).RemoverCaracteresEspeciaisParaNFSe().LimparEspacos();
            }
            return null;
        }

        /// <summary>
        /// SaoJoseDosCamposNfse appends "_1" for a service done on a public road and "_2"
        /// otherwise, so 1234567 becomes "1234567_1". Other standards send the bare IBGE code.
        /// RetornarItens repeats this logic inline for later items.
        /// </summary>
        private static string RetornarCodigoCidadePrestacao(IItemDocumentoFiscalServico item, PadraoNfse padraoNfse)
        {
            string localPrestacao = item.Servico.ServicoPrestadoEmViaPublica ? "1" : "2";
            if(padraoNfse == PadraoNfse.SaoJoseDosCamposNfse)
            {
                return $"{item.CodigoIbgeMunicipioOcorrencia}_{localPrestacao}";
            }
            else
            {
                return $"{item.CodigoIbgeMunicipioOcorrencia}";
            }
        }

        /// <summary>
        /// Picks the ISS value for the normal ISS field. RetornarValorIssRetido picks the retained
        /// field with its own per-standard rules.
        /// </summary>
        private static decimal RetornarValorIss(IItemDocumentoAuxiliarServico item, PadraoNfse padraoNfse)
        {
            switch (padraoNfse)
            {
                // FlorianopolisNfse and BarueriNfse read the value through IISSNormal whatever the
                // ISS kind, and send zero when that view is null.
                case PadraoNfse.FlorianopolisNfse:
                case PadraoNfse.BarueriNfse:
                    return item.ISS.To<IISSNormal>()?.ValorIss ?? decimal.Zero;
                case PadraoNfse.ArapiracaNfse:
                case PadraoNfse.JoselandiaNfse:
                    // ArapiracaNfse and JoselandiaNfse put retained ISS here, but only when the
                    // item total is strictly above ValorIniciarRetencaoIss. With a threshold of
                    // 1000, a total of 1500 sends the ISS and a total of exactly 1000 sends zero.
                    if (item.ISS.Is<IISSRetido>())
                    {
                        if (item.Total > (item.ISS.To<IISSRetido>()?.ValorIniciarRetencaoIss ?? decimal.Zero))
                            return item.ISS.To<IISSRetido>()?.ValorIss ?? decimal.Zero;
                        return decimal.Zero;
                    }
                    return item.ISS.To<IISSNormal>()?.ValorIss ?? decimal.Zero;
                // ChapeciNfse sends retained or normal ISS here, and RetornarValorIssRetido also
                // sends the retained value for it.
                case PadraoNfse.ChapeciNfse:
                    if (item.ISS.Is<IISSRetido>())
                        return item.ISS.To<IISSRetido>()?.ValorIss ?? decimal.Zero;
                    return item.ISS.To<IISSNormal>()?.ValorIss ?? decimal.Zero;
                // ManausNfse always sends zero.
                case PadraoNfse.ManausNfse:
                    return decimal.Zero;
                // By default retained ISS is left out of this field.
                default:
                    if (item.ISS.Is<IISSRetido>())
                        return decimal.Zero;
                    return item.ISS.To<IISSNormal>()?.ValorIss ?? decimal.Zero;
            }
        }

        /// <summary>
        /// Value for the retained ISS field.
        /// </summary>
        private static decimal RetornarValorIssRetido(IItemDocumentoAuxiliarServico item, PadraoNfse padraoNfse)
        {
            switch (padraoNfse)
            {
                case PadraoNfse.ChapeciNfse:
                    if (item.ISS.Is<IISSRetido>())
                        return item.ISS.To<IISSRetido>()?.ValorIss ?? decimal.Zero;
                    return decimal.Zero;
                // ArapiracaNfse and JoselandiaNfse already carry retained ISS in RetornarValorIss,
                // so this field is zero for them.
                case PadraoNfse.ArapiracaNfse:
                case PadraoNfse.JoselandiaNfse:
                    return decimal.Zero;
            }
            // Other standards send retained ISS only above the start-of-retention threshold, using
            // the same strict comparison as RetornarValorIss. Non-retained ISS gives zero.
            if (item.ISS.Is<IISSRetido>())
            {
                if (item.Total > (item.ISS.To<IISSRetido>()?.ValorIniciarRetencaoIss ?? decimal.Zero))
                    return item.ISS.To<IISSRetido>()?.ValorIss ?? decimal.Zero;
                return decimal.Zero;
            }
            return decimal.Zero;
        }

        /// <summary>
        /// Returns 1 or 2. It calls RetornarValorIssRetido with the same standard, so a standard
        /// that zeroes that value, such as ArapiracaNfse, gets 2 unless the type is
        /// RetidaPrestador.
        /// </summary>
        private static int RetornarIssRetido(PadraoNfse padraoNfse, IItemDocumentoAuxiliarServico item) 
        {
            switch (padraoNfse)
            {
                case PadraoNfse.FlorianopolisNfse:
                    // FlorianopolisNfse looks only at the tax type: 1 for RetidaPrestador and 2
                    // for anything else.
                    return item.ISS.TipoTributacaoIss != TipoTributacaoIss.RetidaPrestador ? 2 : 1;
                case PadraoNfse.NfseNacional:
                    // NfseNacional also answers 1 for Isenta, Imune and NaoIncidencia without
                    // looking at any value.
                    if(item.ISS.TipoTributacaoIss != TipoTributacaoIss.RetidaPrestador 
                        && item.ISS.TipoTributacaoIss != TipoTributacaoIss.Isenta
                        && item.ISS.TipoTributacaoIss != TipoTributacaoIss.Imune
                        && item.ISS.TipoTributacaoIss != TipoTributacaoIss.NaoIncidencia)
                    {
                        return RetornarValorIssRetido(item, padraoNfse) > 0 ? 1 : 2;
                    }
                    return 1;
                default:
                    // Other standards answer 1 for RetidaPrestador, and otherwise 1 only when a
                    // positive retained value is sent.
                    if (item.ISS.TipoTributacaoIss != TipoTributacaoIss.RetidaPrestador)
                    {
                        var valorIssRetido = RetornarValorIssRetido(item, padraoNfse);
                        return valorIssRetido > decimal.Zero ? 1 : 2;
                    }
                    return 1;
            }
        }

        /// <summary>
        /// Used only for CaxiasSaoPauloNfse and NfseNacional. It gives 2 for RetidaPrestador and
        /// the two substitution types, and 1 for RetidaTomador and every other type.
        /// </summary>
        private static int RetornarTipoRetIss(IItemDocumentoAuxiliarServico item)
        {
            switch (item.ISS.TipoTributacaoIss)
            {
                case TipoTributacaoIss.RetidaPrestador:
                case TipoTributacaoIss.SujeitoASubstituicaoTributaria:
                case TipoTributacaoIss.ImpostoRetidoPorSubstituicaoTributaria:
                    return 2;
                case TipoTributacaoIss.RetidaTomador:
                default:
                    return 1;
            }
        }

        /// <summary>
        /// Only BarueriNfse fills total withholdings, and only with the retained ISS value.
        /// </summary>
        private static decimal RetornarTotalRetencoes(IItemDocumentoAuxiliarServico item, PadraoNfse padraoNfse)
        {
            switch (padraoNfse)
            {
                case PadraoNfse.BarueriNfse:
                    return RetornarValorIssRetido(item, padraoNfse);
            }
            return decimal.Zero;
        }

        /// <summary>
        /// NovaSantaRosaNfse and ParamaNfse send zero here, and RetornarItens sends their ISS base
        /// per item through ComBaseCalculoServico. GinfesABRASFVersao2_01 and CoroataNfse use the
        /// item's gross total. The rest use the IISSNormal base, or zero when that view is null.
        /// </summary>
        private static decimal RetornarBaseCalculo(IItemDocumentoAuxiliarServico item, PadraoNfse padraoNfse)
        {
            switch (padraoNfse)
            {
                case PadraoNfse.NovaSantaRosaNfse:
                case PadraoNfse.ParamaNfse:
                    return decimal.Zero;
                case PadraoNfse.GinfesABRASFVersao2_01:
                case PadraoNfse.CoroataNfse:
                    return item.TotalBruto;
                default:
                    return item.ISS.To<IISSNormal>()?.ValorBaseCalculo ?? decimal.Zero;
            }
        }

        /// <summary>
        /// TipoDescontoNfse value 1 routes the invoice's whole discount to the conditional field.
        /// The unconditional helpers need value 2, so at most one kind of discount is nonzero.
        /// </summary>
        private static decimal RetornarInformacaoDescontoCondicionado(NotaFiscalServico notaFiscalServico, Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos.NFe configuracaoNFeServidor)
        {
            if ((int)configuracaoNFeServidor.TipoDescontoNfse.Valor != 1)
                return decimal.Zero;

            return notaFiscalServico.TotalDescontos;
        }

        /// <summary>
        /// For the header unconditional discount, the listed standards send only the first item's
        /// discount, and every other standard sends the invoice total.
        /// </summary>
        private static decimal RetornarInformacaoDescontoIncondicionado(IItemDocumentoAuxiliarServico item, NotaFiscalServico notaFiscalServico, PadraoNfse padraoNfse, Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos.NFe configuracaoNFeServidor)
        {
            if ((int)configuracaoNFeServidor.TipoDescontoNfse.Valor != 2)
                return decimal.Zero;

            switch (padraoNfse)
            {
                case PadraoNfse.GinfesABRASFVersao2_01:
                case PadraoNfse.DesktopNfse:
                case PadraoNfse.NovaSantaRosaNfse:
                case PadraoNfse.ParamaNfse:
                case PadraoNfse.CorreiaPiniNfse:
                    return item.TotalDesconto;
                default:
                    return notaFiscalServico.TotalDescontos;
            }
        }

        /// <summary>
        /// Service-level unconditional discount of the first item, sent only by VilhenaNfse. For
        /// VilhenaNfse the header field still carries the invoice total from the overload above.
        /// </summary>
        private static decimal RetornarInformacaoDescontoIncondicionado(IItemDocumentoAuxiliarServico item, PadraoNfse padraoNfse, Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos.NFe configuracaoNFeServidor)
        {
            if ((int)configuracaoNFeServidor.TipoDescontoNfse.Valor != 2)
                return decimal.Zero;

            if (padraoNfse == PadraoNfse.VilhenaNfse)
                return item.TotalDesconto;

            return decimal.Zero;
        }

        /// <summary>
        /// Per-item unconditional discount used by RetornarItens. The header list plus VilhenaNfse
        /// send each item's own discount.
        /// </summary>
        private static decimal RetornarInformacaoDescontoIncondicionadoItem(IItemDocumentoAuxiliarServico item, PadraoNfse padraoNfse, Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos.NFe configuracaoNFeServidor)
        {
            if ((int)configuracaoNFeServidor.TipoDescontoNfse.Valor != 2)
                return decimal.Zero;

            switch (padraoNfse)
            {
                case PadraoNfse.GinfesABRASFVersao2_01:
                case PadraoNfse.DesktopNfse:
                case PadraoNfse.NovaSantaRosaNfse:
                case PadraoNfse.ParamaNfse:
                case PadraoNfse.CorreiaPiniNfse:
                case PadraoNfse.VilhenaNfse:
                    return item.TotalDesconto;
            }
            return decimal.Zero;
        }

        /// <summary>
        /// Public. CamacariNfse and CaxiasSaoPauloNfse send the literal "Não se aplica" when the
        /// CNO is marked not applicable, and other standards ignore that mark. A missing DadosObra
        /// or empty CNO gives an empty string, because the negated null result falls back to false.
        /// </summary>
        public static string RetornarCodigoCno(PadraoNfse padraoNfse, NotaFiscalServico notaFiscalServico)
        {
            if (padraoNfse == PadraoNfse.CamacariNfse || padraoNfse == PadraoNfse.CaxiasSaoPauloNfse)
            {
                if (notaFiscalServico?.DadosObra?.CnoNaoSeAplica ?? false)
                    return "Não se aplica";
                if (!notaFiscalServico?.DadosObra?.Cno?.IsNullOrEmpty() ?? false)
                    return notaFiscalServico.DadosObra?.Cno;
                return string.Empty;
            }
                
            if (!notaFiscalServico.DadosObra?.Cno?.IsNullOrEmpty() ?? false)
                return notaFiscalServico.DadosObra?.Cno;
            return string.Empty;
        }

        /// <summary>
        /// Same rules as RetornarCodigoCno but for the ART number, with KarmesNfse also honouring
        /// the not-applicable mark.
        /// </summary>
        public static string RetornarCodigoArt(PadraoNfse padraoNfse, NotaFiscalServico notaFiscalServico)
        {
            switch (padraoNfse)
            {
                case PadraoNfse.KarmesNfse:
                case PadraoNfse.CamacariNfse:
                case PadraoNfse.CaxiasSaoPauloNfse:
                    if (notaFiscalServico?.DadosObra?.ArtNaoSeAplica ?? false)
                        return "Não se aplica";
                    if (!notaFiscalServico?.DadosObra?.Art?.IsNullOrEmpty() ?? false)
                        return notaFiscalServico.DadosObra?.Art;
                    return string.Empty;
            }              

            if (!notaFiscalServico.DadosObra?.Art?.IsNullOrEmpty() ?? false)
                return notaFiscalServico.DadosObra?.Art;
            return string.Empty;
        }

        /// <summary>
        /// Only IndaialIndiaiNfse reports the invoice discount as other discounts.
        /// </summary>
        private static decimal RetornarInformacaoOutrosDescontos(NotaFiscalServico notaFiscalServico, PadraoNfse padraoNfse)
        {
            if (padraoNfse == PadraoNfse.IndaialIndiaiNfse)
                return notaFiscalServico.TotalDescontos;

            return decimal.Zero;
        }

        /// <summary>
        /// JoinvilleNfse sends a zero ISS rate when the nature is
        /// EventoPromotorGratuitoEventoCulturalOuDesportivo. Everywhere else the rate comes from
        /// IISSNormal, or zero when that view is null.
        /// </summary>
        private static decimal RetornarAliquotaIss(IItemDocumentoAuxiliarServico item, PadraoNfse padraoNfse)
        {
            if (item.ISS.NaturezaTributacaoIss == NaturezaTributacaoIss.EventoPromotorGratuitoEventoCulturalOuDesportivo)
            {
                switch (padraoNfse)
                {
                    case PadraoNfse.JoinvilleNfse:
                        return decimal.Zero;
                    default:
                        return item.ISS.To<IISSNormal>()?.Percentual ?? decimal.Zero;
                }
            }
            else
            {
                return item.ISS.To<IISSNormal>()?.Percentual ?? decimal.Zero;
            }    
        }

        /// <summary>
        /// In the tax-reform own-tax case the rate is zero here, because RetornarAliquotaPisProprio
        /// carries it.
        /// </summary>
        private static decimal RetornarAliquotaPis(IItemDocumentoAuxiliarServico primeiroItem, PadraoNfse padraoNfse, Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos.NFe configuracaoNFeServidor)
        {
            if (DeveGerarImpostoProprioReformaTributaria(((IItemDocumentoAuxiliar)primeiroItem).PIS, configuracaoNFeServidor))
                return decimal.Zero;

            switch (padraoNfse)
            {
                case PadraoNfse.CaxiasSaoPauloNfse:
                    // CaxiasSaoPauloNfse sends the rate here only for CST 1 to 6 with the value
                    // deducted from the net total. The non-deducted case goes to the own-tax
                    // field.
                    if ((((IItemDocumentoAuxiliarServico)primeiroItem).PIS?.CstPISCOFINS?.Codigo ?? 0).In(new[] { 1, 2, 3, 4, 5, 6 }))
                    {
                        if (!(((IItemDocumentoAuxiliarServico)primeiroItem).PIS.To<IAbaterValorPisCofins>()?.AbaterValorPisCofinsDoTotalLiquido ?? false))
                            return decimal.Zero;
                        return ((IItemDocumentoAuxiliarServico)primeiroItem).PIS.To<IAliquota>()?.Percentual ?? decimal.Zero;
                    }
                    return decimal.Zero;
                case PadraoNfse.AlnolorNfse:
                case PadraoNfse.Ginfes_2_04:
                case PadraoNfse.ParanagNfse:
                    // For these standards a missing deduction flag falls back to true, so the rate
                    // is sent. Only an explicit false sends zero.
                    if (!(((IItemDocumentoAuxiliarServico)primeiroItem).PIS.To<IAbaterValorPisCofins>()?.AbaterValorPisCofinsDoTotalLiquido ?? true))
                        return decimal.Zero;
                    return ((IItemDocumentoAuxiliarServico)primeiroItem).PIS.To<IAliquota>()?.Percentual ?? decimal.Zero;
                default:
                    // Every other standard sends the IAliquota rate unconditionally.
                    return ((IItemDocumentoAuxiliarServico)primeiroItem).PIS.To<IAliquota>()?.Percentual ?? decimal.Zero;
            }
        }

        /// <summary>
        /// Mirrors RetornarAliquotaPis for COFINS, with the same missing-flag fallbacks per
        /// standard.
        /// </summary>
        private static decimal RetornarAliquotaCofins(IItemDocumentoAuxiliarServico primeiroItem, PadraoNfse padraoNfse, Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos.NFe configuracaoNFeServidor)
        {
            if (DeveGerarImpostoProprioReformaTributaria(((IItemDocumentoAuxiliarServico)primeiroItem).COFINS, configuracaoNFeServidor))
                return decimal.Zero;

            switch (padraoNfse)
            {
                case PadraoNfse.CaxiasSaoPauloNfse:
                    if ((((IItemDocumentoAuxiliarServico)primeiroItem).PIS?.CstPISCOFINS?.Codigo ?? 0).In(new[] { 1, 2, 3, 4, 5, 6 }))
                    {
                        if (!(((IItemDocumentoAuxiliarServico)primeiroItem).COFINS.To<IAbaterValorPisCofins>()?.AbaterValorPisCofinsDoTotalLiquido ?? false))
                            return decimal.Zero;
                        return ((IItemDocumentoAuxiliarServico)primeiroItem).COFINS.To<IAliquota>()?.Percentual ?? decimal.Zero;
                    }
                    return decimal.Zero;
                case PadraoNfse.AlnolorNfse:
                case PadraoNfse.Ginfes_2_04:
                case PadraoNfse.ParanagNfse:
                    if (!(((IItemDocumentoAuxiliarServico)primeiroItem).COFINS.To<IAbaterValorPisCofins>()?.AbaterValorPisCofinsDoTotalLiquido ?? true))
                        return decimal.Zero;
                    return ((IItemDocumentoAuxiliarServico)primeiroItem).COFINS.To<IAliquota>()?.Percentual ?? decimal.Zero;
                default:
                    return ((IItemDocumentoAuxiliarServico)primeiroItem).COFINS.To<IAliquota>()?.Percentual ?? decimal.Zero;
            }
        }

        /// <summary>
        /// An EstrangeiroHistorico customer always sends an empty document. For a
        /// ConsumidorHistorico customer, Joinville and Manaus use fixed placeholder numbers, and
        /// Alnolor and Paranaguá use the company's own document.
        /// </summary>
        private static string RetornarCpfCnpjTomador(NotaFiscalServico notaFiscalServico, PadraoNfse padraoNfse, bool pessoaReservadaSistema)
        {
            // Checked before the consumer flag, so an EstrangeiroHistorico customer sends an empty
            // document in every standard.
            if (notaFiscalServico.Pessoa.Is<Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.EstrangeiroHistorico>())
                return string.Empty;

            // pessoaReservadaSistema is true for a ConsumidorHistorico customer. Anyone else sends
            // their own document.
            if (!pessoaReservadaSistema)
                return notaFiscalServico.Pessoa.CpfCnpj;

            switch (padraoNfse)
            {
                case PadraoNfse.JoinvilleNfse:
                    return "77777777777";
                case PadraoNfse.ManausNfse:
                    return "00000000000";
                case PadraoNfse.AlnolorNfse:
                case PadraoNfse.ParanagNfse:
                    return ((Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.PessoaHistorico)notaFiscalServico.Empresa).CpfCnpj;
                default:
                    return notaFiscalServico.Pessoa.CpfCnpj;
            }
        }

        /// <summary>
        /// homologacao overrides everything, so test emissions carry a fixed name whatever the
        /// customer.
        /// </summary>
        private static string RetornarRazaoSocialTomador(NotaFiscalServico notaFiscalServico, PadraoNfse padraoNfse, bool pessoaReservadaSistema, bool homologacao)
        {
            if (homologacao)
                return "NFS-E EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL";

            // Non-consumer customers send their name with diacritics and NFS-e special characters
            // removed.
            if (!pessoaReservadaSistema)
                return notaFiscalServico.Pessoa.Nome.RemoveDiacritics().RemoverCaracteresEspeciaisParaNFSe();

            // For a consumer, FlorianopolisNfse, ManausNfse and CoroataNfse still send the name,
            // JoinvilleNfse sends "Consumidor", and the rest send an empty string.
            switch (padraoNfse)
            {
                case PadraoNfse.FlorianopolisNfse:
                case PadraoNfse.ManausNfse:
                case PadraoNfse.CoroataNfse:
                    return notaFiscalServico.Pessoa.Nome.RemoveDiacritics().RemoverCaracteresEspeciaisParaNFSe();
                case PadraoNfse.JoinvilleNfse:
                    return "Consumidor";
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Non-consumer customers always get "Rua" as street type. Consumers get "-" in
        /// JoinvilleNfse and an empty string elsewhere.
        /// </summary>
        private static string RetornarTipoLogradouroTomador(PadraoNfse padraoNfse, bool pessoaReservadaSistema)
        {
            if (!pessoaReservadaSistema)
                return "Rua";

            if (padraoNfse == PadraoNfse.JoinvilleNfse)
                return "-";

            return string.Empty;
        }

        /// <summary>
        /// Any customer that is not JuridicaHistorico is read as FisicaHistorico, and if that view
        /// is null the registration is empty.
        /// </summary>
        private static string RetornarInscricaoMunicipalTomador(NotaFiscalServico notaFiscalServico,
            PadraoNfse padraoNfse, bool pessoaReservadaSistema)
        {
            string registroMunicipal;

            if (!notaFiscalServico.Pessoa.Is<Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.JuridicaHistorico>())
            {
                registroMunicipal = notaFiscalServico.Pessoa.To<Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.FisicaHistorico>()?.RegistroMunicipal ?? string.Empty;
            }
            else registroMunicipal = notaFiscalServico.Pessoa.To<Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.JuridicaHistorico>()?.RegistroMunicipal ?? string.Empty;

            switch (padraoNfse)
            {
                // ManausNfse replaces a consumer's registration with "0000". Every other case
                // sends the registration found above.
                case PadraoNfse.ManausNfse:
                    if (!pessoaReservadaSistema)
                        return registroMunicipal;
                    return "0000";
                default:
                    return registroMunicipal;
            }
        }

        /// <summary>
        /// Foreign ID of an EstrangeiroHistorico customer, and empty for anyone else.
        /// </summary>
        private static string RetornarDocTomadorEstrangeiro(NotaFiscalServico notaFiscalServico)
        {
            return notaFiscalServico.Pessoa.To<Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.EstrangeiroHistorico>()?.IdEstrangeiro ?? string.Empty;
        }

        /// <summary>
        /// The address helpers share one shape. A non-consumer customer sends their own cleaned
        /// data. For a consumer, ManausNfse and CoroataNfse substitute the issuing company's data.
        /// JoinvilleNfse sends "-" for street and district and "0" for the number. Other standards
        /// send an empty string.
        /// </summary>
        private static string RetornarEnderecoTomador(NotaFiscalServico notaFiscalServico, PadraoNfse padraoNfse, bool pessoaReservadaSistema)
        {
            switch (padraoNfse)
            {
                case PadraoNfse.ManausNfse:
                case PadraoNfse.CoroataNfse:
                    if (!pessoaReservadaSistema)
                        return notaFiscalServico.Pessoa.EnderecoPrincipal.Logradouro.RemoverAcentos(false).RemoverCaracteresEspeciaisParaNFSe();
                    return
                        notaFiscalServico.Empresa.EnderecoPrincipal.Logradouro.RemoverAcentos(false)
                            .RemoverCaracteresEspeciaisParaNFSe();
                case PadraoNfse.JoinvilleNfse:
                    if (!pessoaReservadaSistema)
                        return notaFiscalServico.Pessoa.EnderecoPrincipal.Logradouro.RemoverAcentos(false).RemoverCaracteresEspeciaisParaNFSe();
                    return "-";
                default:
                    if (!pessoaReservadaSistema)
                        return notaFiscalServico.Pessoa.EnderecoPrincipal.Logradouro.RemoverAcentos(false).RemoverCaracteresEspeciaisParaNFSe();
                    return string.Empty;
            }
        }

        /// <summary>
        /// Numbers are sent as stored, without accent or character cleanup.
        /// </summary>
        private static string RetornarNumeroTomador(NotaFiscalServico notaFiscalServico, PadraoNfse padraoNfse, bool pessoaReservadaSistema)
        {
            switch (padraoNfse)
            {
                case PadraoNfse.JoinvilleNfse:
                    if (!pessoaReservadaSistema)
                        return notaFiscalServico.Pessoa.EnderecoPrincipal.Numero;
                    return "0";
                case PadraoNfse.ManausNfse:
                case PadraoNfse.CoroataNfse:
                    if (!pessoaReservadaSistema)
                        return notaFiscalServico.Pessoa.EnderecoPrincipal.Numero;
                    return notaFiscalServico.Empresa.EnderecoPrincipal.Numero;
                default:
                    if (!pessoaReservadaSistema)
                        return notaFiscalServico.Pessoa.EnderecoPrincipal.Numero;
                    return string.Empty;
            }
        }

        /// <summary>
        /// JoinvilleNfse has no special case here, so a consumer's complement is empty there.
        /// </summary>
        private static string RetornarComplementoTomador(NotaFiscalServico notaFiscalServico, PadraoNfse padraoNfse, bool pessoaReservadaSistema)
        {
            if (padraoNfse == PadraoNfse.ManausNfse || padraoNfse == PadraoNfse.CoroataNfse)
            {
                if (!pessoaReservadaSistema)
                    return notaFiscalServico.Pessoa.EnderecoPrincipal.Complemento.RemoverAcentos(false).RemoverCaracteresEspeciaisParaNFSe();
                return notaFiscalServico.Empresa.EnderecoPrincipal.Complemento.RemoverAcentos(false).RemoverCaracteresEspeciaisParaNFSe();
            }
            if (!pessoaReservadaSistema)
                return notaFiscalServico.Pessoa.EnderecoPrincipal.Complemento.RemoverAcentos(false).RemoverCaracteresEspeciaisParaNFSe();
            return string.Empty;
        }

        /// <summary>
        /// Same pattern as the street, with "-" for JoinvilleNfse consumers.
        /// </summary>
        private static string RetornarBairroTomador(NotaFiscalServico notaFiscalServico, PadraoNfse padraoNfse, bool pessoaReservadaSistema)
        {
            switch (padraoNfse)
            {
                case PadraoNfse.JoinvilleNfse:
                    if (!pessoaReservadaSistema)
                        return notaFiscalServico.Pessoa.EnderecoPrincipal.Bairro.RemoverAcentos(false).RemoverCaracteresEspeciaisParaNFSe();
                    return "-";
                case PadraoNfse.ManausNfse:
                case PadraoNfse.CoroataNfse:
                    if (!pessoaReservadaSistema)
                        return notaFiscalServico.Pessoa.EnderecoPrincipal.Bairro.RemoverAcentos(false).RemoverCaracteresEspeciaisParaNFSe();
                    return notaFiscalServico.Empresa.EnderecoPrincipal.Bairro.RemoverAcentos(false).RemoverCaracteresEspeciaisParaNFSe();
                default:
                    if (!pessoaReservadaSistema)
                        return notaFiscalServico.Pessoa.EnderecoPrincipal.Bairro.RemoverAcentos(false).RemoverCaracteresEspeciaisParaNFSe();
                    return string.Empty;
            }
        }

        /// <summary>
        /// Only JoinvilleNfse hides a consumer's e-mail behind "-". Every other standard sends the
        /// customer's e-mail even for consumers.
        /// </summary>
        private static string RetornarEmailTomador(NotaFiscalServico notaFiscalServico, PadraoNfse padraoNfse, bool pessoaReservadaSistema)
        {
            if (padraoNfse == PadraoNfse.JoinvilleNfse)
            {
                if (!pessoaReservadaSistema)
                    return notaFiscalServico.Pessoa.EmailPrincipal;
                return "-";
            }
            return notaFiscalServico.Pessoa.EmailPrincipal;
        }

        /// <summary>
        /// Non-consumer customers send their municipality's IBGE code, or 9999999 when the address
        /// has none. Consumers send 0 in KarmesNfse and CaxiasSaoPauloNfse, and elsewhere the
        /// issuer's code with the same 9999999 fallback.
        /// </summary>
        private static int RetornarCodigoCidadeTomador(NotaFiscalServico notaFiscalServico, PadraoNfse padraoNfse, bool pessoaReservadaSistema)
        {
            if (!pessoaReservadaSistema)
                return notaFiscalServico.Pessoa.EnderecoPrincipal.Municipio?.CodigoIbge ?? 9999999;

            if (padraoNfse == PadraoNfse.KarmesNfse || padraoNfse == PadraoNfse.CaxiasSaoPauloNfse)
                return 0;
            return notaFiscalServico.Empresa.EnderecoPrincipal.Municipio?.CodigoIbge ?? 9999999;
        }

        /// <summary>
        /// Foreign customers are named "Estrangeiro" before any standard-specific rule.
        /// </summary>
        private static string RetornarDescricaoCidadeTomador(NotaFiscalServico notaFiscalServico, PadraoNfse padraoNfse, bool pessoaReservadaSistema)
        {
            if (notaFiscalServico.Pessoa.Is<Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.EstrangeiroHistorico>())
                return "Estrangeiro";

            // FlorianopolisNfse, ManausNfse and CoroataNfse substitute the issuer's city name for
            // a consumer. Other standards send an empty string.
            switch (padraoNfse)
            {
                  case PadraoNfse.FlorianopolisNfse:
                  case PadraoNfse.ManausNfse:
                  case PadraoNfse.CoroataNfse:
                        if (!pessoaReservadaSistema)
                        return notaFiscalServico.Pessoa.EnderecoPrincipal.Municipio?.Nome ?? string.Empty;
                    return notaFiscalServico.Empresa.EnderecoPrincipal.Municipio?.Nome ?? string.Empty;
                  default:
                    if (!pessoaReservadaSistema)
                        return notaFiscalServico.Pessoa.EnderecoPrincipal.Municipio?.Nome ?? string.Empty;

                    return string.Empty;
            }
        }

        /// <summary>
        /// Foreign customers send "EX". Otherwise the same substitution as the city name applies,
        /// using the state abbreviation.
        /// </summary>
        private static string RetornarUfTomador(NotaFiscalServico notaFiscalServico, PadraoNfse padraoNfse, bool pessoaReservadaSistema)
        {
            if (notaFiscalServico.Pessoa.Is<Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.EstrangeiroHistorico>())
                return "EX";

            switch (padraoNfse)
            {
                    case PadraoNfse.FlorianopolisNfse:
                    case PadraoNfse.ManausNfse:
                    case PadraoNfse.CoroataNfse:
                        if (!pessoaReservadaSistema)
                        return notaFiscalServico.Pessoa.EnderecoPrincipal.Municipio?.Uf?.Sigla ?? string.Empty;
                        return notaFiscalServico.Empresa.EnderecoPrincipal.Municipio?.Uf?.Sigla ?? string.Empty;
                    default:
                        if (!pessoaReservadaSistema)
                        return notaFiscalServico.Pessoa.EnderecoPrincipal.Municipio?.Uf?.Sigla ?? string.Empty;
                        return string.Empty;
            }
        }

        /// <summary>
        /// Foreign customers send "999999". JoinvilleNfse consumers send "00000000".
        /// FlorianopolisNfse, ManausNfse and CoroataNfse consumers send the issuer's CEP.
        /// </summary>
        private static string RetornarCepTomador(NotaFiscalServico notaFiscalServico, PadraoNfse padraoNfse, bool pessoaReservadaSistema)
        {
            if (notaFiscalServico.Pessoa.Is<Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.EstrangeiroHistorico>())
                return "999999";

            switch (padraoNfse)
            {
                case PadraoNfse.FlorianopolisNfse:
                case PadraoNfse.ManausNfse:
                case PadraoNfse.CoroataNfse:
                    if (!pessoaReservadaSistema)
                        return notaFiscalServico.Pessoa.EnderecoPrincipal.Cep;
                return notaFiscalServico.Empresa.EnderecoPrincipal.Cep;
                case PadraoNfse.JoinvilleNfse:
                    if (!pessoaReservadaSistema)
                        return notaFiscalServico.Pessoa?.EnderecoPrincipal?.Cep ?? string.Empty;
                    return "00000000";
                default:
                    if (!pessoaReservadaSistema)
                        return notaFiscalServico.Pessoa?.EnderecoPrincipal?.Cep ?? string.Empty;
                    return string.Empty;
            }
        }

        /// <summary>
        /// JoinvilleNfse sends the first item's net total. SaoPauloNfse, CoroataNfse and
        /// BarretosNfse send the invoice's service total, and VilhenaNfse the invoice's net service
        /// total. All others send the first item's gross total. Later items get their own value
        /// through RetornarValorServicoItem.
        /// </summary>
        private static decimal RetornarValorServicos(IItemDocumentoAuxiliarServico primeiroItem, NotaFiscalServico notaFiscalServico, PadraoNfse padraoNfse)
        {
            switch (padraoNfse)
            {
                case PadraoNfse.JoinvilleNfse:
                    return primeiroItem.TotalLiquido;
                case PadraoNfse.SaoPauloNfse:
                case PadraoNfse.CoroataNfse:
                case PadraoNfse.BarretosNfse:
                    return notaFiscalServico.TotalServicos;
                case PadraoNfse.VilhenaNfse:
                    return notaFiscalServico.TotalLiquidoServicos;
                default:
                    return primeiroItem.TotalBruto;
            }
        }

        /// <summary>
        /// VilhenaNfse sends the first item's total as the net NFS-e value. Every other standard
        /// sends the invoice total.
        /// </summary>
        private static decimal RetornarTotalLiquido(IItemDocumentoAuxiliarServico primeiroItem, NotaFiscalServico notaFiscalServico, PadraoNfse padraoNfse)
        {
            if (padraoNfse == PadraoNfse.VilhenaNfse)
                return primeiroItem.Total;
            return notaFiscalServico.Total;
        }

        /// <summary>
        /// PIS goes here only when it is deducted from the net total. Ginfes 2.02 requires every
        /// item to be deducted. Alnolor, Ginfes 2.04 and Paranaguá check the first item's flag, and
        /// a missing flag counts as not deducted. The tax-reform case sends zero, because the value
        /// goes to the own-tax field instead.
        /// </summary>
        private static decimal RetornarValorPis(NotaFiscalServico notaFiscalServico, IItemDocumentoAuxiliarServico primeiroItem, PadraoNfse padraoNfse, Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos.NFe configuracaoNFeServidor)
        {
            // Zero in the tax-reform own-tax case, because RetornarValorPisProprio carries that
            // value.
            if (DeveGerarImpostoProprioReformaTributaria(((IItemDocumentoAuxiliarServico)primeiroItem).PIS, configuracaoNFeServidor))
                return decimal.Zero;

            switch (padraoNfse)
            {
                case PadraoNfse.Ginfes_2_02:
                    // Ginfes_2_02 requires deduction on every ItemNotaFiscalServico. All returns
                    // true for an empty sequence, so an invoice with no such items sends TotalPis.
                    if (!notaFiscalServico.Itens.OfType<ItemNotaFiscalServico>().All(y => y.PIS.To<IAbaterValorPisCofins>()?.AbaterValorPisCofinsDoTotalLiquido ?? false))
                        return decimal.Zero;
                    return notaFiscalServico.TotalPis;
                case PadraoNfse.CaxiasSaoPauloNfse:
                    if ((((IItemDocumentoAuxiliarServico)primeiroItem).PIS?.CstPISCOFINS?.Codigo ?? 0).In(new[] { 1, 2, 3, 4, 5, 6 }))
                    {
                        if (!(((IItemDocumentoAuxiliarServico)primeiroItem).PIS.To<IAbaterValorPisCofins>()?.AbaterValorPisCofinsDoTotalLiquido ?? false))
                            return decimal.Zero;
                        return notaFiscalServico.TotalPis;
                    }
                    return decimal.Zero;
                case PadraoNfse.AlnolorNfse:
                case PadraoNfse.Ginfes_2_04:
                case PadraoNfse.ParanagNfse:
                    if (!(((IItemDocumentoAuxiliarServico)primeiroItem).PIS.To<IAbaterValorPisCofins>()?.AbaterValorPisCofinsDoTotalLiquido ?? false))
                        return decimal.Zero;
                    return notaFiscalServico.TotalPis;
                // Any other standard sends the full PIS total without checking deduction.
                default:
                    return notaFiscalServico.TotalPis;
            }
        }

        /// <summary>
        /// Mirrors RetornarValorPis for COFINS. For AlnolorNfse, Ginfes_2_04 and ParanagNfse a
        /// missing COFINS deduction flag falls back to true, so TotalCofins is sent.
        /// </summary>
        private static decimal RetornarValorCofins(NotaFiscalServico notaFiscalServico, IItemDocumentoAuxiliarServico primeiroItem, PadraoNfse padraoNfse, Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos.NFe configuracaoNFeServidor)
        {
            if (DeveGerarImpostoProprioReformaTributaria(((IItemDocumentoAuxiliarServico)primeiroItem).COFINS, configuracaoNFeServidor))
                return decimal.Zero;

            switch (padraoNfse)
            {
                case PadraoNfse.Ginfes_2_02:
                    if (!notaFiscalServico.Itens.OfType<ItemNotaFiscalServico>().All(y => y.PIS.To<IAbaterValorPisCofins>()?.AbaterValorPisCofinsDoTotalLiquido ?? false))
                        return decimal.Zero;
                    return notaFiscalServico.TotalCofins;
                case PadraoNfse.CaxiasSaoPauloNfse:
                    if ((((IItemDocumentoAuxiliarServico)primeiroItem).COFINS?.CstPISCOFINS?.Codigo ?? 0).In(new[] { 1, 2, 3, 4, 5, 6 }))
                    {
                        if (!(((IItemDocumentoAuxiliarServico)primeiroItem).COFINS.To<IAbaterValorPisCofins>()?.AbaterValorPisCofinsDoTotalLiquido ?? false))
                            return decimal.Zero;
                        return notaFiscalServico.TotalCofins;
                    }
                    return decimal.Zero;
                case PadraoNfse.AlnolorNfse:
                case PadraoNfse.Ginfes_2_04:
                case PadraoNfse.ParanagNfse:
                    if (!(((IItemDocumentoAuxiliarServico)primeiroItem).COFINS.To<IAbaterValorPisCofins>()?.AbaterValorPisCofinsDoTotalLiquido ?? true))
                        return decimal.Zero;
                    return notaFiscalServico.TotalCofins;
                default:
                    return notaFiscalServico.TotalCofins;
            }
        }

        /// <summary>
        /// NatalNfse and BalneariocamborioNfse classify the phone by its first digit: 1 when the
        /// digits start with "9" and 2 otherwise. Other standards send 0. For example,
        /// "47991234567" starts with 4 and gives 2.
        /// </summary>
        private static int RetornarTipoTelefoneTomador(NotaFiscalServico notaFiscalServico, PadraoNfse padraoNfse)
        {
            if (padraoNfse == PadraoNfse.NatalNfse || padraoNfse == PadraoNfse.BalneariocamborioNfse)
            {
                if (!notaFiscalServico.Pessoa.TelefonePrincipal.ApenasNumeros().CopiarTexto(0, 1).Equals("9"))
                    return 2;
                else
                    return 1;
            }

            return 0;
        }

        /// <summary>
        /// For the same two standards the area code is the first two digits padded to three
        /// characters, so "47991234567" gives "047". When the digits already start with "0", the
        /// first three digits are taken, so "04733334444" gives "047".
        /// </summary>
        private static string RetornarDddTomador(NotaFiscalServico notaFiscalServico, PadraoNfse padraoNfse)
        {
            if (padraoNfse == PadraoNfse.NatalNfse || padraoNfse == PadraoNfse.BalneariocamborioNfse)
            {
                if (!notaFiscalServico.Pessoa.TelefonePrincipal.ApenasNumeros().CopiarTexto(0, 1).Equals("0"))
                    return notaFiscalServico.Pessoa.TelefonePrincipal.ApenasNumeros().CopiarTexto(0, 2).PreencherComCaractereEsquerda(3, '0');
                else
                    return notaFiscalServico.Pessoa.TelefonePrincipal.ApenasNumeros().CopiarTexto(0, 3);
            }

            return string.Empty;
        }

        /// <summary>
        /// The number follows the area code: nine characters from index 2, or from index 3 after a
        /// leading "0", so "47991234567" gives "991234567". Other standards send all the digits.
        /// </summary>
        private static string RetornarTelefoneTomador(NotaFiscalServico notaFiscalServico, PadraoNfse padraoNfse)
        {
            if (padraoNfse == PadraoNfse.NatalNfse || padraoNfse == PadraoNfse.BalneariocamborioNfse)
            {
                if (!notaFiscalServico.Pessoa.TelefonePrincipal.ApenasNumeros().CopiarTexto(0, 1).Equals("0"))
                    return notaFiscalServico.Pessoa.TelefonePrincipal.ApenasNumeros().CopiarTexto(2, 9);
                else
                    return notaFiscalServico.Pessoa.TelefonePrincipal.ApenasNumeros().CopiarTexto(3, 9);
            }

            return notaFiscalServico.Pessoa.TelefonePrincipal.ApenasNumeros();
        }

        /// <summary>
        /// Non-consumer customers send the BACEN code of their address's country. Consumers send 0
        /// in KarmesNfse, CaxiasSaoPauloNfse and CoroataNfse, and the fixed 1058 elsewhere.
        /// </summary>
        private static int RetornarPaisTomador(NotaFiscalServico notaFiscalServico, PadraoNfse padraoNfse, bool pessoaReservadaSistema)
        {
            if (!pessoaReservadaSistema)
                return notaFiscalServico.Pessoa.EnderecoPrincipal.ObterPais().CodigoBacen;

            switch (padraoNfse)
            {
                case PadraoNfse.KarmesNfse:
                case PadraoNfse.CaxiasSaoPauloNfse:
                case PadraoNfse.CoroataNfse:
                    return 0;
                default:
                    return 1058;
            }
        }

        /// <summary>
        /// These foreign-trade helpers test IsExactlyObject rather than Is, and return null for any
        /// other customer.
        /// </summary>
        private static int? RetornarCodigoModoPrestacao(NotaFiscalServico notaFiscalServico)
        {
            if (notaFiscalServico.Pessoa.IsExactlyObject<Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.EstrangeiroHistorico>())
                return (int)notaFiscalServico.TipoModoPrestacao;
            return default(int?);
        }

        /// <summary>
        /// Same exact-type gate, for the service link type.
        /// </summary>
        private static int? RetornarCodigoVinculoPrestacao(NotaFiscalServico notaFiscalServico)
        {
            if (notaFiscalServico.Pessoa.IsExactlyObject<Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.EstrangeiroHistorico>())
                return (int)notaFiscalServico.TipoVinculoPrestacao;
            return default(int?);
        }

        /// <summary>
        /// Sends the fixed currency code "986" for a foreign customer and an empty string
        /// otherwise.
        /// </summary>
        private static string RetornarTipoMoedaEstrangeira(NotaFiscalServico notaFiscalServico)
        {
            if (notaFiscalServico.Pessoa.IsExactlyObject<Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.EstrangeiroHistorico>())
                return "986";
            return string.Empty;
        }

        /// <summary>
        /// Foreign customers also get the first item's gross total as the foreign-currency service
        /// value.
        /// </summary>
        private static decimal? RetornarValorServicosEstrangeiro(IItemDocumentoAuxiliarServico primeiroItem, NotaFiscalServico notaFiscalServico)
        {
            if (notaFiscalServico.Pessoa.IsExactlyObject<Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.EstrangeiroHistorico>())
                return primeiroItem.TotalBruto;
            return default(decimal?);
        }

        /// <summary>
        /// The fomento, goods-movement and MDIC helpers below follow the same exact-type gate,
        /// casting the invoice's enum to int.
        /// </summary>
        private static int? RetornarTipoFomentoPrestador(NotaFiscalServico notaFiscalServico)
        {
            if (notaFiscalServico.Pessoa.IsExactlyObject<Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.EstrangeiroHistorico>())
                return (int)notaFiscalServico.TipoFomentoPrestador;
            return default(int?);
        }

        private static int? RetornarTipoFomentoTomador(NotaFiscalServico notaFiscalServico)
        {
            if (notaFiscalServico.Pessoa.IsExactlyObject<Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.EstrangeiroHistorico>())
                return (int)notaFiscalServico.TipoFomentoTomador;
            return default(int?);
        }

        private static int? RetornarTipoMovimentacaoBens(NotaFiscalServico notaFiscalServico)
        {
            if (notaFiscalServico.Pessoa.IsExactlyObject<Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.EstrangeiroHistorico>())
                return (int)notaFiscalServico.TipoMovimentacaoBens;
            return default(int?);
        }

        private static int? RetornarTipoMDIC(NotaFiscalServico notaFiscalServico)
        {
            if (notaFiscalServico.Pessoa.IsExactlyObject<Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico.EstrangeiroHistorico>())
                return (int)notaFiscalServico.TipoMdic;
            return default(int?);
        }

        /// <summary>
        /// Public. Builds lot Items for the service items after the first, whose values already sit
        /// in the RPS. An invoice with one item gives an empty list.
        /// </summary>
        public static IList<Item> RetornarItens(NotaFiscalServico notaFiscalServico, PadraoNfse padraoNfse, Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos.NFe configuracaoNFeServidor)
        {
            // OfType drops items that are not IItemDocumentoFiscalServico before Skip(1) removes
            // the first remaining one.
            var itens = notaFiscalServico.Itens.OfType<IItemDocumentoFiscalServico>().Skip(1);

            var itemsLote = new List<Item>();

            foreach (var item in itens)
            {
                var localPrestacao = item.Servico.ServicoPrestadoEmViaPublica ? "1" : "2";

                // Same SaoJoseDosCamposNfse rule as RetornarCodigoCidadePrestacao, written inline.
                var codigoCidadeInt = padraoNfse == PadraoNfse.SaoJoseDosCamposNfse ? $"{item.CodigoIbgeMunicipioOcorrencia}_{localPrestacao}" : $"{item.CodigoIbgeMunicipioOcorrencia}";
                
                // Reads _separador, so it depends on MorfarLoteTX2 having set it.
                var observacaoDigitada = ObterObservacaoDigitadaItem(item);

                var quantidadeEPrecoUnitario = ObterQuantidadeEPrecoUnitario(item, padraoNfse);

                // The item discrimination joins description and typed observation with no space
                // and trims trailing whitespace, so "Manutencao" and "|Obs" give "Manutencao|Obs".
                // NovaSantaRosaNfse and ParamaNfse get the ISS base in BaseCalculoServico, because
                // RetornarBaseCalculo zeroes BaseCalculo for them.
                itemsLote.Add(Item.Criar()
                        .ComPadraoNfse(padraoNfse)
                        .ComValorUnitarioServico(quantidadeEPrecoUnitario.PrecoUnitario)
                        .ComDiscriminacaoServico($"{item.Servico.Descricao.RemoverAcentos(false).RemoverCaracteresEspeciaisParaNFSe().LimparEspacos()}" + $"{observacaoDigitada}".TrimEnd())
                        .ComQuantidadeServicos(quantidadeEPrecoUnitario.Quantidade)
                        .ComUnidadeServico(item.ProdutoServico.UnidadeMedida.Sigla)
                        .ComValorServicos(RetornarValorServicoItem(item, padraoNfse))
                        .ComValorLiquidoServico(item.TotalLiquido)
                        .ComTipoTributacao(item.ISS.TipoTributacaoIss)
                        .ComCodigoItemListaServico(item.Servico.ObterCodigoItemListaServico(padraoNfse, configuracaoNFeServidor))
                        .ComCodigoCnae(notaFiscalServico.ObterCodigoCnae(padraoNfse, item).IsEmptyUseNull())
                        .ComValorIss(RetornarValorIss(item, padraoNfse))
                        .ComCodigoCidadePrestacao(codigoCidadeInt)
                        .ComAliquotaIss(RetornarAliquotaIss(item, padraoNfse))
                        .ComBaseCalculo(RetornarBaseCalculo(item, padraoNfse))
                        .ComBaseCalculoServico(padraoNfse == PadraoNfse.NovaSantaRosaNfse || padraoNfse == PadraoNfse.ParamaNfse ? item.ISS.To<IISSNormal>()?.ValorBaseCalculo ?? decimal.Zero : decimal.Zero)
                        .ComDescontoIncondicionadoServico(RetornarInformacaoDescontoIncondicionadoItem(item, padraoNfse, configuracaoNFeServidor))
                        .ComValorIssRetido(RetornarValorIssRetido(item, padraoNfse)));
            }

            return itemsLote;
        }

        /// <summary>
        /// JoinvilleNfse values each item at its net total, matching the RPS-level choice. Others
        /// use the gross total.
        /// </summary>
        private static decimal RetornarValorServicoItem(IItemDocumentoAuxiliarServico item, PadraoNfse padraoNfse)
        {
            switch (padraoNfse)
            {
                case PadraoNfse.JoinvilleNfse:
                    return item.TotalLiquido;
                default:
                    return item.TotalBruto;
            }
        }

        /// <summary>
        /// NatalIpmNfse sends 1, and all other standards send 0.
        /// </summary>
        private static int RetornarParticular(PadraoNfse padraoNfse)
        {
            if (padraoNfse == PadraoNfse.NatalIpmNfse)
                return 1;
            return 0;
        }

        /// <summary>
        /// Same NatalIpmNfse-only rule as RetornarParticular.
        /// </summary>
        private static int RetornarObrigacao(PadraoNfse padraoNfse)
        {
            if (padraoNfse == PadraoNfse.NatalIpmNfse)
                return 1;
            return 0;
        }

        /// <summary>
        /// MEI issuers send "0", and CST 49 also becomes "0". GinfesABRASFVersao2_01 pads other
        /// codes with PreencherComCaractereEsquerda(2, '0'), while the rest send the plain number.
        /// A missing CST counts as code 0.
        /// </summary>
        private static string RetornarTipoCstPisCofins(IItemDocumentoAuxiliarServico primeiroItem, bool isMei, PadraoNfse padraoNfse)
        {
            if (isMei) { return "0"; }

            int codigo = ((IItemDocumentoAuxiliar)primeiroItem).PIS?.CstPISCOFINS?.Codigo ?? 0;

            if (padraoNfse == PadraoNfse.GinfesABRASFVersao2_01)
            {
                return codigo.Equals(49) ? "0" : codigo.ToString().PreencherComCaractereEsquerda(2, '0');
            }
            else 
            {
                return codigo.Equals(49) ? "0" : codigo.ToString(); 
            }
        }

        /// <summary>
        /// MEI issuers send 0. A PIS implementing IAbaterValorPisCofins sends its
        /// TipoRetencaoPisCofins as int, and any other PIS sends 2.
        /// </summary>
        private static int RetornarTipoRetPisCofins(IItemDocumentoAuxiliarServico primeiroItem, bool isMei, PadraoNfse padraoNfse)
        {
            if (isMei) { return 0; }            

            return ((IItemDocumentoAuxiliar)primeiroItem).PIS.Is<IAbaterValorPisCofins>() ? (int)((IItemDocumentoAuxiliar)primeiroItem).PIS.To<IAbaterValorPisCofins>().TipoRetencaoPisCofins : 2;
        }

        /// <summary>
        /// Only AlnolorNfse, Ginfes_2_04, CaxiasSaoPauloNfse and ParanagNfse send the PIS base as
        /// the PIS/COFINS base. Other standards send zero.
        /// </summary>
        private static decimal RetornarValorBaseCalculoPisCofins(NotaFiscalServico notaFiscalServico, PadraoNfse padraoNfse)
        {
            switch (padraoNfse)
            {
                case PadraoNfse.AlnolorNfse:
                case PadraoNfse.Ginfes_2_04:
                case PadraoNfse.CaxiasSaoPauloNfse:
                case PadraoNfse.ParanagNfse:
                    return notaFiscalServico.TotalBaseCalculoPis;
            }
            return decimal.Zero;
        }
    }
}
