/*
 * Turns a service invoice into the lot model for the national NFS-e layout, as an extension method
 * on NotaFiscalServico. The first item feeds the main DPS record, which holds the provider, taker,
 * tax, work-site, event, property and IBS/CBS fields. Every later item is mapped separately by
 * RetornarItens and attached to the same record. Many small private helpers each derive one field
 * from the note, its person or that first item. For IBS/CBS fields they return an empty string
 * when the item has no tax-reform percentage. Numbers they render as text use the invariant
 * culture.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosFiscaisReferenciados;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    // The lot items of the NFS-e layout, not the domain's movement items.
    using Item = MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica.Item;

    public static class LoteNFSeNacionalProjection
    {
        #region Dados do lote

        /// <summary>
        /// Prefix placed before the typed item observation and the payment text, so each segment of
        /// the service description starts with "-". For example, an observation "ENTREGA" becomes
        /// "-ENTREGA".
        /// </summary>
        public const string SeparadorServicoDiscriminacao = "-";

        /// <summary>
        /// Builds one lot holding a single DPS record. The caller must supply a note with at least
        /// one item, because First() throws on an empty sequence. homologacao only changes the
        /// taker name. imprimirDadosPagamentoNaDiscriminacaoServico appends the payment observation
        /// to the description. configuracaoNFeServidor controls the provider's municipal
        /// registration and the CNAE lookup of the extra items.
        /// </summary>
        public static LoteNacional MorfarLoteTX2Nacional(this NotaFiscalServico notaFiscalServico,
            bool homologacao, PadraoNfse padraoNfse, bool imprimirDadosPagamentoNaDiscriminacaoServico, MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos.NFe configuracaoNFeServidor)
        {
            // The municipal registration is sent only when the server configuration has PossuiCnc;
            // otherwise it is empty. For municipalities that
            // RemoverDigitoVerificadorDaInscricaoMunicipal flags by IBGE code, the last character
            // is cut by copying Length − 1 characters from index 0. For example, "123456" is sent
            // as "12345".
            var inscricaoMunicipalPrestador = configuracaoNFeServidor.PossuiCnc
                ? MunicipioValueObjectRepository.RemoverDigitoVerificadorDaInscricaoMunicipal(notaFiscalServico.Empresa.EnderecoPrincipal.Municipio.CodigoIbge)
                    ? notaFiscalServico.Empresa.RegistroMunicipal.CopiarTexto(0, notaFiscalServico.Empresa.RegistroMunicipal.Length - 1, true)
                    : notaFiscalServico.Empresa.RegistroMunicipal
                : string.Empty;

            // The lot's sender is the issuing company: its CNPJ, the registration derived above,
            // and its name. The name has special characters and diacritics stripped, and any en
            // dash removed.
            var lote = LoteNacional.Criar()
                .ComCpfCnpjRemetente(notaFiscalServico.Empresa.Cnpj)
                .ComInscricaoMunicipalRemetente(inscricaoMunicipalPrestador)
                .ComRazaoSocialRemetente(notaFiscalServico.Empresa.Nome.RemoverCaracteresEspeciaisParaNFSe().RemoveDiacritics().Replace("–", ""));

            // The main DPS body takes its values from the first item only. The remaining items go
            // through RetornarItens, which skips this one, so no item is sent twice.
            var itemDocumentoFiscal = notaFiscalServico.Itens.First().To<IItemDocumentoFiscalServico>();
            var observacaoDigitadaItem = ObterObservacaoDigitadaItem(itemDocumentoFiscal);

            // The payment text is added only when the flag is set. It starts with the separator
            // and is cleaned of accents, special characters and extra spaces, for example "-PIX A
            // VISTA".
            var imprimirDadosPagamentoNaDiscriminacaoServicoString = imprimirDadosPagamentoNaDiscriminacaoServico ?
                $"{SeparadorServicoDiscriminacao}{notaFiscalServico.ObterObservacaoPagamento().RemoverAcentos().RemoverCaracteresEspeciaisParaNFSe().LimparEspacos()}" : string.Empty;

            var observacao = string.Empty;

            // The note-level observation goes to the complementary information field, not to the
            // description. It stays empty when the note has no observation.
            if (!string.IsNullOrEmpty(notaFiscalServico.Observacao))
            {
                observacao = $"{notaFiscalServico.Observacao.RemoverAcentos().RemoverCaracteresEspeciaisParaNFSe().LimparEspacos()}";
            }

            // DescritivoConcatenado takes priority over the plain service description when it is
            // filled. Both are stripped of accents and special characters before use.
            string discreminacaoServico = itemDocumentoFiscal.DescritivoConcatenado.IsNullOrEmpty()
               ? itemDocumentoFiscal.Servico.Descricao.RemoverAcentos().RemoverCaracteresEspeciaisParaNFSe().LimparEspacos()
               : itemDocumentoFiscal.DescritivoConcatenado.RemoverAcentos().RemoverCaracteresEspeciaisParaNfe().LimparEspacos();

            // A ConsumidorHistorico taker counts as a system-reserved person. For this taker the
            // builder sends empty address, CEP, city and region fields, city code 0, and "BR" as
            // the country of service.
            var pessoaReservadaSistema = notaFiscalServico.Pessoa is ConsumidorHistorico;

            // The whole build runs inside try/catch. Any exception from a builder call or helper
            // is written to the console and then rethrown unchanged by the bare throw, which keeps
            // its stack trace.
            try
            {
                // Every argument is evaluated in chain order as the DPS is built. Provider address
                // and contact fields are sent empty, and the competence date repeats the emission
                // date. ValorCsll adds CSLL, withheld PIS and withheld COFINS, for example 10 +
                // 6.50 + 30 = 46.50. The federal total adds PIS, COFINS, IRRF, CPP, INSS and CSLL.
                // All tax percentage totals and the state total are zero. Obra, evento and imóvel
                // fields tolerate a missing group through null-conditional access. Event dates
                // become yyyy-MM-dd text, or "" when absent or DateTime.MinValue. The IBS/CBS
                // operation code is padded to six digits, for example 30102 → "030102". Government
                // organ and operation type are sent as enum integers only for government sales,
                // else 0.
                lote.AdicionarReciboProvisorioServico(ReciboProvisorioServicoNacional.Criar()
                                 .ComLote(lote)
                                 .ComDataEmissaoDps(notaFiscalServico.DataHoraEmissao)
                                 .ComSerieDps(notaFiscalServico.Serie)
                                 .ComSequencia(notaFiscalServico.SequenciaRps)
                                 .ComDataCompetencia(notaFiscalServico.DataHoraEmissao)
                                 .ComCodigoCidadeEmitente(notaFiscalServico.Empresa.EnderecoPrincipal.Municipio.CodigoIbge)
                                 .ComCodigoCidadePrestador(string.Empty)
                                 .ComCepPrestador(string.Empty)
                                 .ComPaisPrestador(string.Empty)
                                 .ComDescricaoCidadePrestador(string.Empty)
                                 .ComEnderecoPrestador(string.Empty)
                                 .ComNumeroPrestador(string.Empty)
                                 .ComComplementoPrestador(string.Empty)
                                 .ComBairroPrestador(string.Empty)
                                 .ComTelefonePrestador(string.Empty)
                                 .ComEmailPrestador(string.Empty)
                                 .ComOptanteSimplesNacional(notaFiscalServico.Empresa.RegimeTributario)
                                 .ComRegimeApuracaoTributaria(notaFiscalServico.Empresa.RegimeApuracaoTributacao)
                                 .ComRegimeEspecialTributacao(notaFiscalServico.Empresa.RegimeEspecialTributacao, notaFiscalServico.Empresa.RegimeTributario.IsNot<RegimeNormal>())
                                 .ComCpfCnpjTomador(RetornarCpfCnpjTomador(notaFiscalServico))
                                 .ComInscricaoMunicipalTomador(RetornarInscricaoMunicipalTomador(notaFiscalServico))
                                 .ComRazaoSocialTomador(RetornarRazaoSocialTomador(notaFiscalServico, pessoaReservadaSistema, homologacao))
                                 .ComDocTomadorEstrangeiro(notaFiscalServico.Pessoa.To<EstrangeiroHistorico>()?.IdEstrangeiro ?? string.Empty)
                                 .ComCodigoCidadeTomador(RetornarCodigoCidadeTomador(pessoaReservadaSistema, notaFiscalServico))
                                 .ComCepTomador(RetornarCepTomador(notaFiscalServico, pessoaReservadaSistema))
                                 .ComPaisTomador(RetornarPaisTomador(pessoaReservadaSistema, notaFiscalServico))
                                 .ComRegiaoTomador(RetornarRegiaoTomador(pessoaReservadaSistema, notaFiscalServico))
                                 .ComDescricaoCidadeTomador(RetornarDescricaoCidadeTomador(notaFiscalServico, pessoaReservadaSistema))
                                 .ComEnderecoTomador(pessoaReservadaSistema
                                     ? string.Empty
                                     : notaFiscalServico.Pessoa.EnderecoPrincipal.Logradouro.RemoverAcentos(false).RemoverCaracteresEspeciaisParaNFSe())
                                 .ComNumeroTomador(pessoaReservadaSistema
                                     ? string.Empty
                                     : notaFiscalServico.Pessoa.EnderecoPrincipal.Numero)
                                 .ComComplementoTomador(pessoaReservadaSistema
                                     ? string.Empty
                                     : notaFiscalServico.Pessoa.EnderecoPrincipal.Complemento.RemoverAcentos(false).RemoverCaracteresEspeciaisParaNFSe())
                                 .ComBairroTomador(pessoaReservadaSistema
                                     ? string.Empty
                                     : notaFiscalServico.Pessoa.EnderecoPrincipal.Bairro.RemoverAcentos(false).RemoverCaracteresEspeciaisParaNFSe())
                                 .ComTelefoneTomador(RetornarTelefoneTomador(notaFiscalServico))
                                 .ComEmailTomador(notaFiscalServico.Pessoa.EmailPrincipal.ToStringEmptyWhenNull())
                                 .ComCodigoCidadePrestacao(RetornarCodigoCidadePrestacao(itemDocumentoFiscal, notaFiscalServico))
                                 .ComCodigoPaisPrestacao(RetornarCodigoPaisPrestacao(pessoaReservadaSistema, notaFiscalServico))
                                 .ComCodigoItemListaServico(itemDocumentoFiscal.Servico.ObterCodigoItemListaServicoNacional())
                                 .ComCodigoTributacaoMunicipio(itemDocumentoFiscal.CodigoTributacaoMunicipio)
                                 .ComDiscriminacaoServico($"{discreminacaoServico}" + $" {observacaoDigitadaItem}" + $" {imprimirDadosPagamentoNaDiscriminacaoServicoString}")
                                 .ComCodigoNbs(itemDocumentoFiscal.NCMNBS.Codigo)
                                 .ComInformacoesComplementares(observacao)
                                 .ComValorServicos(RetornarTotalBruto(itemDocumentoFiscal))
                                 .ComDescontoCondicionado(RetornarInformacaoDescontoCondicionado())
                                 .ComDescontoIncondicionado(RetornarInformacaoDescontoIncondicionado(notaFiscalServico))
                                 .ComValorDeducoes(notaFiscalServico.TotalReducaoBaseCalculoIss)
                                 .ComTipoTributacao(itemDocumentoFiscal.ISS.TipoTributacaoIss)
                                 .ComAliquotaIss(RetornarAliquotaIss(itemDocumentoFiscal, notaFiscalServico.Empresa.RegimeTributario))
                                 .ComIssRetido(RetornarIssRetido(itemDocumentoFiscal))
                                 .ComValorCpp(RetornarCpp(itemDocumentoFiscal))
                                 .ComValorBCPisCofins(RetornarValorBaseCalculoPisCofins(notaFiscalServico))
                                 .ComValorPis(RetornarValorPis(notaFiscalServico))
                                 .ComValorCofins(RetornarValorCofins(notaFiscalServico))
                                 .ComAliquotaPis(itemDocumentoFiscal.PIS.To<IAliquota>()?.Percentual ?? decimal.Zero)
                                 .ComAliquotaCofins(itemDocumentoFiscal.COFINS.To<IAliquota>()?.Percentual ?? decimal.Zero)
                                 .ComValorIrrf(notaFiscalServico.TotalIrrf)
                                 .ComValorCsll(notaFiscalServico.TotalCsll + RetornarValorPisRetido(notaFiscalServico) + RetornarValorCofinsRetido(notaFiscalServico))
                                 .ComValorTotalTributacaoFederal(notaFiscalServico.TotalPis + notaFiscalServico.TotalCofins + notaFiscalServico.TotalIrrf + notaFiscalServico.TotalCpp + notaFiscalServico.TotalInss + notaFiscalServico.TotalCsll)
                                 .ComValorTotalTributacaoEstadual(decimal.Zero)
                                 .ComValorTotalTributacaoMunicipal(notaFiscalServico.TotalIss)
                                 .ComPercentualTotalTributacaoFederal(decimal.Zero)
                                 .ComPercentualTotalTributacaoEstadual(decimal.Zero)
                                 .ComPercentualTotalTributacaoMunicipal(decimal.Zero)
                                 .ComPercentualSimplesNacional(itemDocumentoFiscal.ISS.PercentualSimplesNacional)
                                 .ComTipoCstPisCofins(RetornarTipoCstPisCofins(itemDocumentoFiscal, notaFiscalServico.Empresa.RegimeTributario.Is<SimplesNacionalMei>()))
                                 .ComTipoRetPisCofins(RetornarTipoRetPisCofins(itemDocumentoFiscal, notaFiscalServico.Empresa.RegimeTributario.Is<SimplesNacionalMei>()))
                                 .AdicionarItens(RetornarItens(notaFiscalServico, configuracaoNFeServidor))
                                 .ComCodigoObra(RetornarCodigoCno(notaFiscalServico))
                                 .ComCepObra(notaFiscalServico.DadosObra?.Endereco?.Cep)
                                 .ComNomeCidadeObra(notaFiscalServico.DadosObra?.Endereco?.Municipio?.Nome)
                                 .ComEnderecoObra(notaFiscalServico.DadosObra?.Endereco?.Logradouro)
                                 .ComNumeroEndObra(notaFiscalServico.DadosObra?.Endereco?.Numero)
                                 .ComComplementoObra(notaFiscalServico.DadosObra?.Endereco?.Complemento)
                                 .ComBairroObra(notaFiscalServico.DadosObra?.Endereco?.Bairro)
                                 .ComIdEvento(notaFiscalServico.DadosEvento?.IdEvento)
                                 .ComDescricaoEvento(notaFiscalServico.DadosEvento?.DescricaoEvento)
                                 .ComDataInicialEvento(notaFiscalServico.DadosEvento?.DataInicial != null && notaFiscalServico.DadosEvento?.DataInicial != DateTime.MinValue ? notaFiscalServico.DadosEvento?.DataInicial.ToString("yyyy-MM-dd") : "")
                                 .ComDataFinalEvento(notaFiscalServico.DadosEvento?.DataFinal != null && notaFiscalServico.DadosEvento?.DataFinal != DateTime.MinValue ? notaFiscalServico.DadosEvento?.DataFinal.ToString("yyyy-MM-dd") : "")
                                 .ComCodigoOperacao(itemDocumentoFiscal.Servico.IndicadorOperacaoIbsCbs?.Codigo.ToString().PreencherComCaractereEsquerda(6, '0') ?? string.Empty)
                                 .ComOperacaoPessoal(RetornarOperacaoPessoal(notaFiscalServico))
                                 .ComOrgaoGovernamental(notaFiscalServico.VendaGovernamental ? (int)notaFiscalServico.OrgaoGovernamental : 0)
                                 .ComTipoOperacao(notaFiscalServico.VendaGovernamental ? (int)notaFiscalServico.TipoOperacao : 0)
                                 .ComIdDestinatario(notaFiscalServico.Pessoa.To<EstrangeiroHistorico>()?.IdEstrangeiro.ToStringEmptyWhenNull())
                                 .ComCodigoNifTomador(RetornarCodigoNifTomador(notaFiscalServico))
                                 .ComIndicadorExigibilidade(itemDocumentoFiscal.ISS.IndicadorExigibilidade)
                                 .ComTipoImunidade(itemDocumentoFiscal.ISS.TipoImunidade)
                                 .ComFinalidadeNFSe(RetornarFinalidadeNFSe(notaFiscalServico))
                                 .ComIndicadorDestinatario(RetornarIndicadorDestinatario(notaFiscalServico))
                                 .ComCodigoModoPrestacao(RetornarCodigoModoPrestacao(notaFiscalServico))
                                 .ComCodigoVinculoPrestacao(RetornarCodigoVinculoPrestacao(notaFiscalServico))
                                 .ComTipoMoedaEstrangeira(RetornarTipoMoedaEstrangeira(notaFiscalServico))
                                 .ComValorServicosEstrangeiro(RetornarValorServicosEstrangeiro(itemDocumentoFiscal, notaFiscalServico))
                                 .ComTipoFomentoPrestador(RetornarTipoFomentoPrestador(notaFiscalServico))
                                 .ComTipoFomentoTomador(RetornarTipoFomentoTomador(notaFiscalServico))
                                 .ComTipoMovimentacaoBens(RetornarTipoMovimentacaoBens(notaFiscalServico))
                                 .ComTipoMDIC(RetornarTipoMDIC(notaFiscalServico))
                                 .ComSituacaoTributariaIbsCbs(itemDocumentoFiscal.PercentualReformaTributaria?.SituacaoTributaria?.Codigo ?? 0)
                                 .ComClassificacaoTributariaIbsCbs(RetornarClassificacaoTributariaIbsCbs(itemDocumentoFiscal))
                                 .ComValorPercDiferimentoEstadual(itemDocumentoFiscal.PercentualReformaTributaria?.To<IPercentualComDiferimento>()?.PercentualDiferimentoIbs ?? decimal.Zero)
                                 .ComValorPercDiferimentoMunicipal(itemDocumentoFiscal.PercentualReformaTributaria?.To<IPercentualComDiferimento>()?.PercentualDiferimentoIbsMunicipio ?? decimal.Zero)
                                 .ComValorPercDiferimentoCbs(itemDocumentoFiscal.PercentualReformaTributaria?.To<IPercentualComDiferimento>()?.PercentualDiferimentoCbs ?? decimal.Zero)
                                 .ComCodigoCreditoPresumidoIbsCbs(RetornarCodigoCreditoPresumidoIbsCbs(itemDocumentoFiscal))
                                 .ComSituacaoTributariaRegularIbsCbs(RetornarSituacaoTributariaRegularIbsCbs(itemDocumentoFiscal))
                                 .ComClassifTributariaRegularIbsCbs(RetornarClassifTributariaRegularIbsCbs(itemDocumentoFiscal))
                                 .ComMunicipioIncidenciaIbsCbs(RetornarMunicipioIncidenciaIbsCbs(itemDocumentoFiscal, notaFiscalServico))
                                 .ComPercReducaoIbsCbs(RetornarPercReducaoIbsCbs(itemDocumentoFiscal))
                                 .ComBaseCalculoIbsCbs(RetornarBaseCalculoIbsCbs(itemDocumentoFiscal, notaFiscalServico))
                                 .ComAliquotaIbsEstadual(RetornarAliquotaIbsEstadual(itemDocumentoFiscal))
                                 .ComPercReducaoIbsEstadual(RetornarPercReducaoIbsEstadual(itemDocumentoFiscal))
                                 .ComAliquotaEfetivaIbsEstadual(RetornarAliquotaEfetivaIbsEstadual(itemDocumentoFiscal))
                                 .ComAliquotaIbsMunicipal(RetornarAliquotaIbsMunicipal(itemDocumentoFiscal))
                                 .ComPercReducaoIbsMunicipal(RetornarPercReducaoIbsMunicipal(itemDocumentoFiscal))
                                 .ComAliquotaEfetivaIbsMunicipal(RetornarAliquotaEfetivaIbsMunicipal(itemDocumentoFiscal))
                                 .ComAliquotaCbs(RetornarAliquotaCbs(itemDocumentoFiscal))
                                 .ComPercReducaoCbs(RetornarPercReducaoCbs(itemDocumentoFiscal))
                                 .ComAliquotaEfetivaCbs(RetornarAliquotaEfetivaCbs(itemDocumentoFiscal))
                                 .ComValorTotalNfIbsCbs(RetornarValorTotalNfIbsCbs(itemDocumentoFiscal, notaFiscalServico))
                                 .ComValorIbsTotal(RetornarValorIbsTotal(itemDocumentoFiscal, notaFiscalServico))
                                 .ComPercCredPresumidoIbs(RetornarPercCredPresumidoIbs(itemDocumentoFiscal))
                                 .ComValorCredPresumidoIbs(RetornarValorCredPresumidoIbs(itemDocumentoFiscal, notaFiscalServico))
                                 .ComValorDifIbsEstadual(RetornarValorDifIbsEstadual(itemDocumentoFiscal, notaFiscalServico))
                                 .ComValorIbsEstadual(RetornarValorIbsEstadual(itemDocumentoFiscal, notaFiscalServico))
                                 .ComValorDifIbsMunicipal(RetornarValorDifIbsMunicipal(itemDocumentoFiscal, notaFiscalServico))
                                 .ComValorIbsMunicipal(RetornarValorIbsMunicipal(itemDocumentoFiscal, notaFiscalServico))
                                 .ComPercCredPresumidoCbs(RetornarPercCredPresumidoCbs(itemDocumentoFiscal))
                                 .ComValorCredPresumidoCbs(RetornarValorCredPresumidoCbs(itemDocumentoFiscal, notaFiscalServico))
                                 .ComValorDifCbs(RetornarValorDifCbs(itemDocumentoFiscal, notaFiscalServico))
                                 .ComValorCbs(RetornarValorCbs(itemDocumentoFiscal, notaFiscalServico))
                                 .ComAliquotaEfetivaRegIbsEstadual(RetornarAliquotaEfetivaRegIbsEstadual(itemDocumentoFiscal))
                                 .ComValorTribRegIbsEstadual(RetornarValorTribRegIbsEstadual(itemDocumentoFiscal))
                                 .ComAliquotaEfetivaRegIbsMunicipal(RetornarAliquotaEfetivaRegIbsMunicipal(itemDocumentoFiscal))
                                 .ComValorTribRegIbsMunicipal(RetornarValorTribRegIbsMunicipal(itemDocumentoFiscal))
                                 .ComAliquotaEfetivaRegCbs(RetornarAliquotaEfetivaRegCbs(itemDocumentoFiscal))
                                 .ComValorTribRegCbs(RetornarValorTribRegCbs(itemDocumentoFiscal))
                                 .ComIbsEstadualCompraGov(RetornarIbsEstadualCompraGov(notaFiscalServico))
                                 .ComValorIbsEstadualCompraGov(RetornarValorIbsEstadualCompraGov(notaFiscalServico))
                                 .ComIbsMunicipalCompraGov(RetornarIbsMunicipalCompraGov(notaFiscalServico))
                                 .ComValorIbsMunicipalCompraGov(RetornarValorIbsMunicipalCompraGov(notaFiscalServico))
                                 .ComCbsCompraGov(RetornarCbsCompraGov(notaFiscalServico))
                                 .ComValorCbsCompraGov(RetornarValorCbsCompraGov(notaFiscalServico))
                                 .ComInscricaoFiscalImovel(notaFiscalServico.DadosImovel?.InscricaoFiscalImovel)
                                 .ComCodigoCib(notaFiscalServico.DadosImovel?.CodigoCib)
                                 .ComEnderecoImovel(notaFiscalServico.DadosImovel?.Endereco?.Logradouro)
                                 .ComCepImovel(notaFiscalServico.DadosImovel?.Endereco?.Cep)
                                 .ComCodigoPostalImovel(notaFiscalServico.DadosImovel?.Endereco?.CodigoPostal)
                                 .ComDescricaoCidadeImovel(notaFiscalServico.DadosImovel?.Endereco?.Municipio?.Nome)
                                 .ComUfImovel(notaFiscalServico.DadosImovel?.Endereco?.Municipio?.Uf?.Sigla)
                                 .ComNumeroImovel(notaFiscalServico.DadosImovel?.Endereco?.Numero)
                                 .ComComplementoImovel(notaFiscalServico.DadosImovel?.Endereco?.Complemento)
                                 .ComBairroImovel(notaFiscalServico.DadosImovel?.Endereco?.Bairro)
                                 );
                // Referenced fiscal documents are attached only when all three conditions hold.
                // The note must be a government sale, its operation type must be Credito or
                // Debito, and it must list at least one document. Each document contributes its
                // InformacaoRelatorioToText as the key.
                if (notaFiscalServico.VendaGovernamental)
                {
                    if (notaFiscalServico.TipoOperacao is TiposOperacao.Credito or TiposOperacao.Debito)
                    {
                        if (notaFiscalServico.DocumentosFiscaisReferenciados.Any())
                        {
                            lote.AdicionarDocumentosFiscaisReferenciados(notaFiscalServico.DocumentosFiscaisReferenciados
                               .Select(documento => DocumentosFiscaisReferenciados.Criar().ComChave(documento.InformacaoRelatorioToText)).ToArray());
                        }
                    }
                }
                // The lot carries the one DPS record built above, and any extra items sit inside
                // that record.
                return lote;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                throw;
            }
        }

        #region RFT - Reforma Tributária

        /// <summary>
        /// Returns the IBS/CBS tax classification code padded to six digits, for example 1 →
        /// "000001". It returns an empty string when there is no tax-reform percentage, no
        /// classification, or a code of zero or less.
        /// </summary>
        private static string RetornarClassificacaoTributariaIbsCbs(IItemDocumentoFiscalServico itemDocumentoFiscal)
        {
            var classificacaoTributariaIbsCbs = itemDocumentoFiscal.PercentualReformaTributaria?.ClassificacaoTributariaIbsCbs?.Codigo ?? 0;
            if (classificacaoTributariaIbsCbs <= 0)
            {
                return string.Empty;
            }
            return classificacaoTributariaIbsCbs.ToString().PreencherComCaractereEsquerda(6, '0');
        }

        /// <summary>
        /// Gives the two-digit presumed-credit code, for example 1 → "01". It does so only when the
        /// classification that ClassificacaoTributariaIbsCbsValueObjectRepository finds for the
        /// item's situation and classification codes reports
        /// ObterPercentuaisCreditoPresumidoVisivel. Missing codes are looked up as 0.
        /// </summary>
        private static string RetornarCodigoCreditoPresumidoIbsCbs(IItemDocumentoFiscalServico itemDocumentoFiscal)
        {
            if (itemDocumentoFiscal.PercentualReformaTributaria.IsNull())
            {
                return string.Empty;
            }

            var classificacaoTributaria = new ClassificacaoTributariaIbsCbsValueObjectRepository()
                .ObterClassificacao(itemDocumentoFiscal.PercentualReformaTributaria.SituacaoTributaria?.Codigo ?? 0,
                    itemDocumentoFiscal.PercentualReformaTributaria.ClassificacaoTributariaIbsCbs?.Codigo ?? 0);

            // When the classification hides the presumed-credit percentages, the code is left
            // empty even if the percentage object carries one.
            if (!classificacaoTributaria.ObterPercentuaisCreditoPresumidoVisivel)
            {
                return string.Empty;
            }

            // When To<IPercentualCreditoPresumido> gives null, or the percentage has no
            // presumed-credit code, the result falls back to an empty string.
            var codigoCreditoPresumidoIBSCBS = itemDocumentoFiscal.PercentualReformaTributaria
                .To<IPercentualCreditoPresumido>()?
                .CodigoCreditoPresumidoIbsCbs?.Codigo.ToStringLeftZero(2) ?? string.Empty;

            if (codigoCreditoPresumidoIBSCBS.IsNullOrEmpty())
            {
                return string.Empty;
            }

            return codigoCreditoPresumidoIBSCBS;
        }

        /// <summary>
        /// The regular situation code is sent only for percentages that implement
        /// IPercentualRegular. It is padded to three digits, for example 1 → "001". Zero or a
        /// missing code yields an empty string.
        /// </summary>
        private static string RetornarSituacaoTributariaRegularIbsCbs(IItemDocumentoFiscalServico item)
        {
            var percentualReformaTributaria = item.PercentualReformaTributaria;
            if (percentualReformaTributaria.IsNull() || !percentualReformaTributaria.Is<IPercentualRegular>())
            {
                return string.Empty;
            }

            var situacaoTributariaRegular = percentualReformaTributaria.To<IPercentualRegular>()?.PercentualRegular
                ?.SituacaoTributariaRegular?.Codigo ?? 0;
            if (situacaoTributariaRegular <= 0)
            {
                return string.Empty;
            }
            return situacaoTributariaRegular.ToString().PreencherComCaractereEsquerda(3, '0');
        }

        /// <summary>
        /// Works like the regular situation helper, but for the regular classification code and
        /// with six-digit padding, for example 12 → "000012".
        /// </summary>
        private static string RetornarClassifTributariaRegularIbsCbs(IItemDocumentoFiscalServico item)
        {
            var percentualReformaTributaria = item.PercentualReformaTributaria;
            if (percentualReformaTributaria.IsNull() || !percentualReformaTributaria.Is<IPercentualRegular>())
            {
                return string.Empty;
            }

            var classifTributariaRegularIbsCbs = percentualReformaTributaria.To<IPercentualRegular>()?.PercentualRegular
                ?.ClassificacaoTributariaRegularIbsCbs?.Codigo ?? 0;
            if (classifTributariaRegularIbsCbs <= 0)
            {
                return string.Empty;
            }
            return classifTributariaRegularIbsCbs.ToString().PreencherComCaractereEsquerda(6, '0');
        }

        /// <summary>
        /// Picks the IBGE municipality of IBS/CBS incidence as text. It returns empty when the item
        /// has no tax-reform percentage or the provider's municipality code is missing or not
        /// positive.
        /// </summary>
        private static string RetornarMunicipioIncidenciaIbsCbs(IItemDocumentoFiscalServico item, NotaFiscalServico nota)
        {
            var codigoIbgeMunicipioPrestador = nota.Empresa.EnderecoPrincipal.Municipio?.CodigoIbge ?? 0;
            var codigoIbgeMunicipioDestinatario = nota.Pessoa.EnderecoPrincipal.Municipio?.CodigoIbge ?? 0;
            if (item.PercentualReformaTributaria.IsNull() || codigoIbgeMunicipioPrestador <= 0)
            {
                return string.Empty;
            }

            // The operation indicators listed in the case labels take the taker's municipality.
            // Any other indicator takes the provider's. A taker without a municipality yields "0"
            // here.
            switch (item.Servico.IndicadorOperacaoIbsCbs.Codigo)
            {
                case IndicadoresOperacaoIbsCbsValueObject.Codigo30102:
                case IndicadoresOperacaoIbsCbsValueObject.Codigo30103:
                case IndicadoresOperacaoIbsCbsValueObject.Codigo50102:
                case IndicadoresOperacaoIbsCbsValueObject.Codigo50103:
                case IndicadoresOperacaoIbsCbsValueObject.Codigo100101:
                case IndicadoresOperacaoIbsCbsValueObject.Codigo100102:
                case IndicadoresOperacaoIbsCbsValueObject.Codigo100201:
                case IndicadoresOperacaoIbsCbsValueObject.Codigo100301:
                case IndicadoresOperacaoIbsCbsValueObject.Codigo100302:
                case IndicadoresOperacaoIbsCbsValueObject.Codigo100401:
                case IndicadoresOperacaoIbsCbsValueObject.Codigo100501:
                case IndicadoresOperacaoIbsCbsValueObject.Codigo100502:
                case IndicadoresOperacaoIbsCbsValueObject.Codigo100601:
                    return codigoIbgeMunicipioDestinatario.ToString();
                default:
                    return codigoIbgeMunicipioPrestador.ToString();

            }
        }

        /// <summary>
        /// Sends the base-reduction percentage with a dot decimal separator, for example 40.5 →
        /// "40.5". It uses zero when To&lt;IPercentualReducaoBaseCalculo&gt; gives null, and empty
        /// when there is no tax-reform percentage.
        /// </summary>
        private static string RetornarPercReducaoIbsCbs(IItemDocumentoFiscalServico item)
        {
            var percentualReformaTributaria = item.PercentualReformaTributaria;
            if (percentualReformaTributaria.IsNull())
            {
                return string.Empty;
            }

            var percentualReducaoBaseCalculoIbsCbs = percentualReformaTributaria.To<IPercentualReducaoBaseCalculo>()?.PercentualReducaoBaseCalculoIbs ?? decimal.Zero;
            return percentualReducaoBaseCalculoIbsCbs.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Only the item's tax-reform percentage decides whether the field is filled. The value
        /// itself is the note-wide IBS/CBS base, not a per-item figure.
        /// </summary>
        private static string RetornarBaseCalculoIbsCbs(IItemDocumentoFiscalServico item, NotaFiscalServico nota)
        {
            if (item.PercentualReformaTributaria.IsNull())
            {
                return string.Empty;
            }

            return nota.TotalBaseCalculoIbsCbs.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// State IBS rate from IPercentualTributado, written in invariant culture. It is zero when
        /// the cast gives null.
        /// </summary>
        private static string RetornarAliquotaIbsEstadual(IItemDocumentoFiscalServico item)
        {
            var percentualReformaTributaria = item.PercentualReformaTributaria;
            if (percentualReformaTributaria.IsNull())
            {
                return string.Empty;
            }

            var aliquotaIbsEstadual = percentualReformaTributaria.To<IPercentualTributado>()?.AliquotaIbs ?? decimal.Zero;
            return aliquotaIbsEstadual.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// State IBS rate reduction percentage, read from IPercentualReducaoAliquota. It is zero
        /// when the cast gives null and empty when there is no tax-reform percentage.
        /// </summary>
        private static string RetornarPercReducaoIbsEstadual(IItemDocumentoFiscalServico item)
        {
            var percentualReformaTributaria = item.PercentualReformaTributaria;
            if (percentualReformaTributaria.IsNull())
            {
                return string.Empty;
            }

            var percentualReducaoAliquotaIbs = percentualReformaTributaria.To<IPercentualReducaoAliquota>()?.PercentualReducaoAliquotaIbs ?? decimal.Zero;
            return percentualReducaoAliquotaIbs.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Effective state IBS rate, from the same reduction interface as the reduction percentage
        /// above.
        /// </summary>
        private static string RetornarAliquotaEfetivaIbsEstadual(IItemDocumentoFiscalServico item)
        {
            var percentualReformaTributaria = item.PercentualReformaTributaria;
            if (percentualReformaTributaria.IsNull())
            {
                return string.Empty;
            }

            var percentualEfetivoIbs = percentualReformaTributaria.To<IPercentualReducaoAliquota>()?.PercentualEfetivoIbs ?? decimal.Zero;
            return percentualEfetivoIbs.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Municipal IBS rate from IPercentualIbsMunicipio. It is zero when the cast gives null.
        /// </summary>
        private static string RetornarAliquotaIbsMunicipal(IItemDocumentoFiscalServico item)
        {
            var percentualReformaTributaria = item.PercentualReformaTributaria;
            if (percentualReformaTributaria.IsNull())
            {
                return string.Empty;
            }

            var percentualIbsMunicipio = percentualReformaTributaria.To<IPercentualIbsMunicipio>()?.AliquotaIbsMunicipio ?? decimal.Zero;
            return percentualIbsMunicipio.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Municipal IBS rate reduction from IPercentualReducaoAliquota, using the same fallbacks
        /// as the state reduction.
        /// </summary>
        private static string RetornarPercReducaoIbsMunicipal(IItemDocumentoFiscalServico item)
        {
            var percentualReformaTributaria = item.PercentualReformaTributaria;
            if (percentualReformaTributaria.IsNull())
            {
                return string.Empty;
            }

            var percentualReducaoAliquotaIbsMunicipio = percentualReformaTributaria.To<IPercentualReducaoAliquota>()?.PercentualReducaoAliquotaIbsMunicipio ?? decimal.Zero;
            return percentualReducaoAliquotaIbsMunicipio.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Effective municipal IBS rate from the reduction interface. It is zero when the cast
        /// gives null.
        /// </summary>
        private static string RetornarAliquotaEfetivaIbsMunicipal(IItemDocumentoFiscalServico item)
        {
            var percentualReformaTributaria = item.PercentualReformaTributaria;
            if (percentualReformaTributaria.IsNull())
            {
                return string.Empty;
            }

            var percentualEfetivoIbsMunicipio = percentualReformaTributaria.To<IPercentualReducaoAliquota>()?.PercentualEfetivoIbsMunicipio ?? decimal.Zero;
            return percentualEfetivoIbsMunicipio.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// CBS rate from IPercentualTributado, the same source as the state IBS rate.
        /// </summary>
        private static string RetornarAliquotaCbs(IItemDocumentoFiscalServico item)
        {
            var percentualReformaTributaria = item.PercentualReformaTributaria;
            if (percentualReformaTributaria.IsNull())
            {
                return string.Empty;
            }

            var aliquotaCbs = percentualReformaTributaria.To<IPercentualTributado>()?.AliquotaCbs ?? decimal.Zero;
            return aliquotaCbs.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// CBS rate reduction percentage from IPercentualReducaoAliquota.
        /// </summary>
        private static string RetornarPercReducaoCbs(IItemDocumentoFiscalServico item)
        {
            var percentualReformaTributaria = item.PercentualReformaTributaria;
            if (percentualReformaTributaria.IsNull())
            {
                return string.Empty;
            }

            var percentualReducaoAliquotaCbs = percentualReformaTributaria.To<IPercentualReducaoAliquota>()?.PercentualReducaoAliquotaCbs ?? decimal.Zero;
            return percentualReducaoAliquotaCbs.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Effective CBS rate from IPercentualReducaoAliquota.
        /// </summary>
        private static string RetornarAliquotaEfetivaCbs(IItemDocumentoFiscalServico item)
        {
            var percentualReformaTributaria = item.PercentualReformaTributaria;
            if (percentualReformaTributaria.IsNull())
            {
                return string.Empty;
            }

            var percentualEfetivoCbs = percentualReformaTributaria.To<IPercentualReducaoAliquota>()?.PercentualEfetivoCbs ?? decimal.Zero;
            return percentualEfetivoCbs.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The note's grand total, sent only when the first item has a tax-reform percentage. The
        /// value helpers from here to RetornarValorCbs follow the same pattern: the item only gates
        /// the field, and the amount comes from a note total.
        /// </summary>
        private static string RetornarValorTotalNfIbsCbs(IItemDocumentoFiscalServico item, NotaFiscalServico nota)
        {
            if (item.PercentualReformaTributaria.IsNull())
            {
                return string.Empty;
            }

            return nota.Total.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Note-wide IBS total.
        /// </summary>
        private static string RetornarValorIbsTotal(IItemDocumentoFiscalServico item, NotaFiscalServico nota)
        {
            if (item.PercentualReformaTributaria.IsNull())
            {
                return string.Empty;
            }

            return nota.TotalIbs.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Presumed-credit percentage for IBS from IPercentualCreditoPresumido. Unlike the code
        /// helper, it does not consult the classification repository.
        /// </summary>
        private static string RetornarPercCredPresumidoIbs(IItemDocumentoFiscalServico item)
        {
            var percentualReformaTributaria = item.PercentualReformaTributaria;
            if (percentualReformaTributaria.IsNull())
            {
                return string.Empty;
            }

            var percentualCreditoPresumidoIbs = percentualReformaTributaria.To<IPercentualCreditoPresumido>()?.PercentualCreditoPresumidoIbs ?? decimal.Zero;
            return percentualCreditoPresumidoIbs.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Note-wide IBS presumed credit amount.
        /// </summary>
        private static string RetornarValorCredPresumidoIbs(IItemDocumentoFiscalServico item, NotaFiscalServico nota)
        {
            if (item.PercentualReformaTributaria.IsNull())
            {
                return string.Empty;
            }

            return nota.TotalCreditoPresumidoIbs.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Note-wide deferred state IBS amount.
        /// </summary>
        private static string RetornarValorDifIbsEstadual(IItemDocumentoFiscalServico item, NotaFiscalServico nota)
        {
            if (item.PercentualReformaTributaria.IsNull())
            {
                return string.Empty;
            }

            return nota.TotalDiferimentoIbs.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Note-wide state IBS amount (TotalIbsUf). The government-purchase state value sends the
        /// same total.
        /// </summary>
        private static string RetornarValorIbsEstadual(IItemDocumentoFiscalServico item, NotaFiscalServico nota)
        {
            if (item.PercentualReformaTributaria.IsNull())
            {
                return string.Empty;
            }

            return nota.TotalIbsUf.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Note-wide deferred municipal IBS amount.
        /// </summary>
        private static string RetornarValorDifIbsMunicipal(IItemDocumentoFiscalServico item, NotaFiscalServico nota)
        {
            if (item.PercentualReformaTributaria.IsNull())
            {
                return string.Empty;
            }

            return nota.TotalDiferimentoIbsMunicipio.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Note-wide municipal IBS amount. The government-purchase municipal value reuses it.
        /// </summary>
        private static string RetornarValorIbsMunicipal(IItemDocumentoFiscalServico item, NotaFiscalServico nota)
        {
            if (item.PercentualReformaTributaria.IsNull())
            {
                return string.Empty;
            }

            return nota.TotalIbsMunicipio.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Presumed-credit percentage for CBS, with the same interface and fallbacks as the IBS
        /// one.
        /// </summary>
        private static string RetornarPercCredPresumidoCbs(IItemDocumentoFiscalServico item)
        {
            var percentualReformaTributaria = item.PercentualReformaTributaria;
            if (percentualReformaTributaria.IsNull())
            {
                return string.Empty;
            }

            var percentualCreditoPresumidoCbs = percentualReformaTributaria.To<IPercentualCreditoPresumido>()?.PercentualCreditoPresumidoCbs ?? decimal.Zero;
            return percentualCreditoPresumidoCbs.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Note-wide CBS presumed credit amount.
        /// </summary>
        private static string RetornarValorCredPresumidoCbs(IItemDocumentoFiscalServico item, NotaFiscalServico nota)
        {
            if (item.PercentualReformaTributaria.IsNull())
            {
                return string.Empty;
            }

            return nota.TotalCreditoPresumidoCbs.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Note-wide deferred CBS amount.
        /// </summary>
        private static string RetornarValorDifCbs(IItemDocumentoFiscalServico item, NotaFiscalServico nota)
        {
            if (item.PercentualReformaTributaria.IsNull())
            {
                return string.Empty;
            }

            return nota.TotalDiferimentoCbs.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Note-wide CBS amount. The government-purchase CBS value reuses it.
        /// </summary>
        private static string RetornarValorCbs(IItemDocumentoFiscalServico item, NotaFiscalServico nota)
        {
            if (item.PercentualReformaTributaria.IsNull())
            {
                return string.Empty;
            }

            return nota.TotalCbs.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The regular-regime helpers run only when the percentage implements IPercentualRegular.
        /// This one reads the state IBS rate from the nested PercentualRegular and falls back to
        /// zero when that is missing.
        /// </summary>
        private static string RetornarAliquotaEfetivaRegIbsEstadual(IItemDocumentoFiscalServico item)
        {
            var percentualReformaTributaria = item.PercentualReformaTributaria;
            if (percentualReformaTributaria.IsNull() || !percentualReformaTributaria.Is<IPercentualRegular>())
            {
                return string.Empty;
            }


            var percentualRegular = percentualReformaTributaria.To<IPercentualRegular>()?.PercentualRegular?.AliquotaIbsUf ?? decimal.Zero;
            return percentualRegular.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The regular state IBS amount sits directly on IPercentualRegular, not on its nested
        /// PercentualRegular object.
        /// </summary>
        private static string RetornarValorTribRegIbsEstadual(IItemDocumentoFiscalServico item)
        {
            var percentualReformaTributaria = item.PercentualReformaTributaria;
            if (percentualReformaTributaria.IsNull() || !percentualReformaTributaria.Is<IPercentualRegular>())
            {
                return string.Empty;
            }

            var valorIbsRegular = percentualReformaTributaria.To<IPercentualRegular>()?.ValorIbsRegular ?? decimal.Zero;

            return valorIbsRegular.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Regular municipal IBS rate from the nested PercentualRegular.
        /// </summary>
        private static string RetornarAliquotaEfetivaRegIbsMunicipal(IItemDocumentoFiscalServico item)
        {
            var percentualReformaTributaria = item.PercentualReformaTributaria;
            if (percentualReformaTributaria.IsNull() || !percentualReformaTributaria.Is<IPercentualRegular>())
            {
                return string.Empty;
            }

            var percentualRegular = percentualReformaTributaria.To<IPercentualRegular>()?.PercentualRegular?.AliquotaIbsMunicipio ?? decimal.Zero;
            return percentualRegular.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Regular municipal IBS amount, read directly from IPercentualRegular.
        /// </summary>
        private static string RetornarValorTribRegIbsMunicipal(IItemDocumentoFiscalServico item)
        {
            var percentualReformaTributaria = item.PercentualReformaTributaria;
            if (percentualReformaTributaria.IsNull() || !percentualReformaTributaria.Is<IPercentualRegular>())
            {
                return string.Empty;
            }

            var valorIbsRegularMunicipio = percentualReformaTributaria.To<IPercentualRegular>()?.ValorIbsRegularMunicipio ?? decimal.Zero;
            return valorIbsRegularMunicipio.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Regular CBS rate from the nested PercentualRegular.
        /// </summary>
        private static string RetornarAliquotaEfetivaRegCbs(IItemDocumentoFiscalServico item)
        {
            var percentualReformaTributaria = item.PercentualReformaTributaria;
            if (percentualReformaTributaria.IsNull() || !percentualReformaTributaria.Is<IPercentualRegular>())
            {
                return string.Empty;
            }

            var percentualRegular = percentualReformaTributaria.To<IPercentualRegular>()?.PercentualRegular?.AliquotaCbs ?? decimal.Zero;
            return percentualRegular.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Regular CBS amount, read directly from IPercentualRegular.
        /// </summary>
        private static string RetornarValorTribRegCbs(IItemDocumentoFiscalServico item)
        {
            var percentualReformaTributaria = item.PercentualReformaTributaria;
            if (percentualReformaTributaria.IsNull() || !percentualReformaTributaria.Is<IPercentualRegular>())
            {
                return string.Empty;
            }

            var valorCbsRegular = percentualReformaTributaria.To<IPercentualRegular>()?.ValorCbsRegular ?? decimal.Zero;
            return valorCbsRegular.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The three government-purchase flags return "1" for a government sale and an empty string
        /// otherwise. Their paired value fields follow the same condition.
        /// </summary>
        private static string RetornarIbsEstadualCompraGov(NotaFiscalServico nota)
        {
            if (!nota.VendaGovernamental)
            {
                return string.Empty;
            }

            return "1";
        }

        /// <summary>
        /// For a government sale this returns the same note total used by RetornarValorIbsEstadual,
        /// formatted in invariant culture.
        /// </summary>
        private static string RetornarValorIbsEstadualCompraGov(NotaFiscalServico nota)
        {
            if (!nota.VendaGovernamental)
            {
                return string.Empty;
            }

            return nota.TotalIbsUf.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Municipal IBS government-purchase flag, with the same rule as the state flag.
        /// </summary>
        private static string RetornarIbsMunicipalCompraGov(NotaFiscalServico nota)
        {
            if (!nota.VendaGovernamental)
            {
                return string.Empty;
            }

            return "1";
        }

        /// <summary>
        /// Note's municipal IBS total, sent only for a government sale.
        /// </summary>
        private static string RetornarValorIbsMunicipalCompraGov(NotaFiscalServico nota)
        {
            if (!nota.VendaGovernamental)
            {
                return string.Empty;
            }

            return nota.TotalIbsMunicipio.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// CBS government-purchase flag, with the same rule as the IBS flags.
        /// </summary>
        private static string RetornarCbsCompraGov(NotaFiscalServico nota)
        {
            if (!nota.VendaGovernamental)
            {
                return string.Empty;
            }

            return "1";
        }

        /// <summary>
        /// Note's CBS total, sent only for a government sale.
        /// </summary>
        private static string RetornarValorCbsCompraGov(NotaFiscalServico nota)
        {
            if (!nota.VendaGovernamental)
            {
                return string.Empty;
            }

            return nota.TotalCbs.ToString(CultureInfo.InvariantCulture);
        }
        #endregion

        /// <summary>
        /// Cleans the item's typed observation and prefixes it with the separator. It is used both
        /// for the main description and for each extra item. An empty or null observation gives an
        /// empty string.
        /// </summary>
        private static string ObterObservacaoDigitadaItem(IItemDocumentoFiscalServico item)
        {
            if (!string.IsNullOrEmpty(item.ObservacaoDigitada))
            {
                return $"{SeparadorServicoDiscriminacao}{item.ObservacaoDigitada.RemoverAcentos().RemoverCaracteresEspeciaisParaNFSe().LimparEspacos()}";
            }

            return string.Empty;
        }


        /// <summary>
        /// A taker that IsExactlyObject reports as EstrangeiroHistorico gets the fixed placeholder
        /// document number. Every other taker sends its own CpfCnpj.
        /// </summary>
        private static string RetornarCpfCnpjTomador(NotaFiscalServico notaFiscalServico) =>
            notaFiscalServico.Pessoa.IsExactlyObject<EstrangeiroHistorico>() ? "99999999999" : notaFiscalServico.Pessoa.CpfCnpj;

        /// <summary>
        /// Legal-entity takers send their municipal registration. Any other taker is tried as
        /// FisicaHistorico, and an empty string is used when To gives null or the registration is
        /// null.
        /// </summary>
        private static string RetornarInscricaoMunicipalTomador(NotaFiscalServico notaFiscalServico) => notaFiscalServico.Pessoa.Is<JuridicaHistorico>()
            ? notaFiscalServico.Pessoa.To<JuridicaHistorico>()?.RegistroMunicipal ?? string.Empty
            : notaFiscalServico.Pessoa.To<FisicaHistorico>()?.RegistroMunicipal ?? string.Empty;

        /// <summary>
        /// In the homologation environment the taker name is always the fixed test text, whatever
        /// the taker is. Outside it, a system-reserved consumer gets an empty name. Other takers
        /// get their name without diacritics or special characters.
        /// </summary>
        private static string RetornarRazaoSocialTomador(NotaFiscalServico notaFiscalServico, bool pessoaReservadaSistema, bool homologacao) =>
            homologacao ? "NFS-E EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL"
                : !pessoaReservadaSistema ? notaFiscalServico.Pessoa.Nome.RemoveDiacritics().RemoverCaracteresEspeciaisParaNFSe() : string.Empty;

        /// <summary>
        /// Reserved consumer → 0, foreign taker → the fixed placeholder code, otherwise the IBGE
        /// code of the taker's main address. A taker without a municipality gives 0.
        /// </summary>
        private static int RetornarCodigoCidadeTomador(bool pessoaReservadaSistema, NotaFiscalServico notaFiscalServico) => pessoaReservadaSistema
            ? 0
            : notaFiscalServico.Pessoa.IsExactlyObject<EstrangeiroHistorico>()
                ? 9999999
                : notaFiscalServico.Pessoa.EnderecoPrincipal.Municipio?.CodigoIbge ?? 0;

        /// <summary>
        /// Reserved consumer → empty, foreign taker → the fixed eight-digit placeholder CEP,
        /// otherwise the main address CEP as stored.
        /// </summary>
        private static string RetornarCepTomador(NotaFiscalServico notaFiscalServico, bool pessoaReservadaSistema) => pessoaReservadaSistema
            ? string.Empty
            : notaFiscalServico.Pessoa.IsExactlyObject<EstrangeiroHistorico>()
                ? "99999999"
                : notaFiscalServico.Pessoa.EnderecoPrincipal.Cep;

        /// <summary>
        /// Only foreign takers send their own country code. Domestic takers always send "BR", and
        /// reserved consumers send nothing.
        /// </summary>
        private static string RetornarPaisTomador(bool pessoaReservadaSistema, NotaFiscalServico notaFiscalServico) => pessoaReservadaSistema
            ? string.Empty
            : notaFiscalServico.Pessoa.IsExactlyObject<EstrangeiroHistorico>()
                ? notaFiscalServico.Pessoa.EnderecoPrincipal.ObterPais().Sigla
                : "BR";

        /// <summary>
        /// Foreign takers use ObterSiglaUfComExterior and domestic ones use ObterSiglaUf. Reserved
        /// consumers get an empty region.
        /// </summary>
        private static string RetornarRegiaoTomador(bool pessoaReservadaSistema, NotaFiscalServico notaFiscalServico) => pessoaReservadaSistema
            ? string.Empty
            : notaFiscalServico.Pessoa.IsExactlyObject<EstrangeiroHistorico>()
                ? notaFiscalServico.Pessoa.EnderecoPrincipal.ObterSiglaUfComExterior()
                : notaFiscalServico.Pessoa.EnderecoPrincipal.ObterSiglaUf();

        /// <summary>
        /// Foreign takers get the fixed text "EXTERIOR" as city name. Domestic ones get the
        /// municipality name without accents or special characters, or empty when there is no
        /// municipality.
        /// </summary>
        private static string RetornarDescricaoCidadeTomador(NotaFiscalServico notaFiscalServico, bool pessoaReservadaSistema) => pessoaReservadaSistema
            ? string.Empty
            : notaFiscalServico.Pessoa.IsExactlyObject<EstrangeiroHistorico>()
                ? "EXTERIOR"
                : notaFiscalServico.Pessoa.EnderecoPrincipal.Municipio?.Nome.RemoverAcentos(false).RemoverCaracteresEspeciaisParaNFSe() ?? string.Empty;

        /// <summary>
        /// Keeps only the digits of the main phone, for example "(11) 3456-7890" → "1134567890".
        /// </summary>
        private static string RetornarTelefoneTomador(NotaFiscalServico notaFiscalServico) => notaFiscalServico.Pessoa.TelefonePrincipal.ApenasNumeros();

        /// <summary>
        /// For services taxable outside the municipality, the place of service is the item's
        /// occurrence municipality. Otherwise it is the company's own municipality, which is null
        /// when the company address has none.
        /// </summary>
        private static string RetornarCodigoCidadePrestacao(IItemDocumentoFiscalServico item, NotaFiscalServico notaFiscalServico) =>
            item.ISS.TipoTributacaoIss == TipoTributacaoIss.TributavelForaMunicipio
                ? item.CodigoIbgeMunicipioOcorrencia.ToString()
                : notaFiscalServico.Empresa.EnderecoPrincipal.Municipio?.CodigoIbge.ToString();

        /// <summary>
        /// Country of service: "BR" for a reserved consumer and empty for a foreign taker. For any
        /// other taker it is the country of the main address, so it is not fixed to "BR" as in
        /// RetornarPaisTomador.
        /// </summary>
        private static string RetornarCodigoPaisPrestacao(bool pessoaReservadaSistema, NotaFiscalServico notaFiscalServico) => pessoaReservadaSistema
            ? "BR"
            : notaFiscalServico.Pessoa.IsExactlyObject<EstrangeiroHistorico>()
                ? string.Empty
                : notaFiscalServico.Pessoa.EnderecoPrincipal.ObterPais().Sigla;

        /// <summary>
        /// The DPS service value is the first item's gross total only. The extra items carry their
        /// own values in RetornarItens.
        /// </summary>
        private static decimal RetornarTotalBruto(IItemDocumentoFiscalServico primeiroItem) => primeiroItem.TotalBruto;

        /// <summary>
        /// The conditional discount is always sent as zero.
        /// </summary>
        private static decimal RetornarInformacaoDescontoCondicionado() => decimal.Zero;

        /// <summary>
        /// The unconditional discount is the note's total discounts.
        /// </summary>
        private static decimal RetornarInformacaoDescontoIncondicionado(NotaFiscalServico notaFiscalServico) => notaFiscalServico.TotalDescontos;

        /// <summary>
        /// Under RegimeNormal the ISS rate is sent as zero. Otherwise it is the IISSNormal
        /// percentage, or zero when To gives null. The main DPS and each extra item both use this
        /// rule.
        /// </summary>
        private static decimal RetornarAliquotaIss(IItemDocumentoFiscalServico item, RegimeTributario regimeTributario)
        {
            if (regimeTributario.Is<RegimeNormal>())
            {
                return decimal.Zero;
            }

            return item.ISS.To<IISSNormal>()?.Percentual ?? decimal.Zero;
        }

        /// <summary>
        /// Flags withheld ISS as 2 for the two withheld taxation types and 1 for every other type.
        /// </summary>
        private static int RetornarIssRetido(IItemDocumentoFiscalServico item) =>
            (item.ISS.TipoTributacaoIss.Equals(TipoTributacaoIss.RetidoNoMunicipioIncidencia) || item.ISS.TipoTributacaoIss.Equals(TipoTributacaoIss.RetidoForaPeriodo))
                ? 2
                : 1;

        /// <summary>
        /// CPP is sent only when it is above 10. For example, 10.00 gives 0 and 10.01 gives 10.01.
        /// </summary>
        private static decimal RetornarCpp(IItemDocumentoFiscalServico item)
        {
            var cpp = item.ISS.To<IISS>().ValorCpp;
            return cpp > 10m ? cpp : decimal.Zero;
        }

        /// <summary>
        /// These pass-through helpers return note totals unchanged. The withheld PIS and COFINS
        /// totals are added into the CSLL field by the caller.
        /// </summary>
        private static decimal RetornarValorBaseCalculoPisCofins(NotaFiscalServico notaFiscalServico) => notaFiscalServico.TotalBaseCalculoPis;

        private static decimal RetornarValorPis(NotaFiscalServico notaFiscalServico) => notaFiscalServico.TotalPis;

        private static decimal RetornarValorPisRetido(NotaFiscalServico notaFiscalServico) => notaFiscalServico.TotalPisRetido;

        private static decimal RetornarValorCofins(NotaFiscalServico notaFiscalServico) => notaFiscalServico.TotalCofins;

        private static decimal RetornarValorCofinsRetido(NotaFiscalServico notaFiscalServico) => notaFiscalServico.TotalCofinsRetido;

        /// <summary>
        /// MEI companies send no CST. The code is read from the PIS entry only. CST 49 is sent as
        /// "0"; any other code is padded to two digits, for example 1 → "01", and a missing CST
        /// becomes "00".
        /// </summary>
        private static string RetornarTipoCstPisCofins(IItemDocumentoFiscalServico primeiroItem, bool isMei)
        {
            if (isMei)
            {
                return string.Empty;
            }
            var codigoCST = primeiroItem.PIS?.CstPISCOFINS?.Codigo ?? 0;

            return codigoCST.Equals(49) ? "0" : codigoCST.ToString().PreencherComCaractereEsquerda(2, '0');
        }

        /// <summary>
        /// MEI companies send nothing. When the PIS implements IAbaterValorPisCofins, its retention
        /// type is sent as its integer value; otherwise "2" is sent.
        /// </summary>
        private static string RetornarTipoRetPisCofins(IItemDocumentoFiscalServico primeiroItem, bool isMei)
        {
            if (isMei)
                return string.Empty;

            return primeiroItem.PIS.Is<IAbaterValorPisCofins>() ? $"{(int)primeiroItem.PIS.To<IAbaterValorPisCofins>().TipoRetencaoPisCofins}" : "2";
        }

        /// <summary>
        /// Maps every service item after the first into a lot item, in the note's order. With a
        /// single-item note the list is empty. Each item keeps its own description, unit, gross and
        /// net totals, taxation type, ISS values and occurrence municipality.
        /// </summary>
        public static IList<Item> RetornarItens(NotaFiscalServico notaFiscalServico, MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos.NFe configuracaoNFeServidor)
        {
            var items = notaFiscalServico.Itens.OfType<IItemDocumentoFiscalServico>().Skip(1);

            var itensLote = new List<Item>();

            foreach (var item in items)
            {
                // The place of service for extra items is always their own occurrence
                // municipality. This differs from the main DPS, which uses it only for
                // out-of-municipality taxation.
                var codigoIBGEMunicipio = item.CodigoIbgeMunicipioOcorrencia.ToString();

                var observacaoDigitadaItem = ObterObservacaoDigitadaItem(item);

                var quantidadeEPrecoUnitario = ObterQuantidadeEPrecoUnitario(item);

                itensLote.Add(Item.Criar()
                    .ComValorUnitarioServico(quantidadeEPrecoUnitario.PrecoUnitario)
                    .ComDiscriminacaoServico($"{item.Servico.Descricao.RemoverAcentos().RemoverCaracteresEspeciaisParaNFSe().LimparEspacos()}" +
                                             $"{observacaoDigitadaItem}".TrimEnd())
                    .ComQuantidadeServicos(quantidadeEPrecoUnitario.Quantidade)
                    .ComUnidadeServico(item.ProdutoServico.UnidadeMedida.Sigla)
                    .ComValorServicos(item.TotalBruto)
                    .ComValorLiquidoServico(item.TotalLiquido)
                    .ComTipoTributacao(item.ISS.TipoTributacaoIss)
                    .ComCodigoItemListaServico(item.Servico.ObterCodigoItemListaServicoNacional())
                    .ComCodigoCnae(notaFiscalServico.ObterCodigoCnae(PadraoNfse.ABRASF202, item).IsEmptyUseNull())
                    .ComValorIss(RetornarValorIss(item, notaFiscalServico.Empresa.RegimeTributario))
                    .ComCodigoCidadePrestacao(codigoIBGEMunicipio)
                    .ComAliquotaIss(RetornarAliquotaIss(item, notaFiscalServico.Empresa.RegimeTributario))
                    .ComBaseCalculo(item.ISS.To<IISSNormal>()?.ValorBaseCalculo ?? decimal.Zero)
                    .ComValorIssRetido(RetornarValorIssRetido(item))
                );
            }

            return itensLote;
        }

        /// <summary>
        /// Collapses quantity and price into one unit at the line value. For example, 3 × 50.00 is
        /// sent as quantity 1 at unit price 150.00.
        /// </summary>
        private static QuantidadeEPrecoUnitario ObterQuantidadeEPrecoUnitario(IItemDocumentoFiscalServico item) =>
            new QuantidadeEPrecoUnitario(decimal.One, item.Quantidade * item.PrecoUnitario);

        /// <summary>
        /// ISS value per extra item. It is zero under RegimeNormal and zero for withheld ISS, whose
        /// amount goes to the withheld field. Otherwise it is the IISSNormal value, or zero when To
        /// gives null.
        /// </summary>
        private static decimal RetornarValorIss(IItemDocumentoFiscalServico item, RegimeTributario regimeTributario)
        {
            if (regimeTributario.Is<RegimeNormal>())
            {
                return decimal.Zero;
            }

            if (!item.ISS.Is<IISSRetido>())
            {
                return item.ISS.To<IISSNormal>()?.ValorIss ?? decimal.Zero;
            }

            return decimal.Zero;
        }

        /// <summary>
        /// The withheld ISS amount is sent only when the item's total exceeds the retention start
        /// value. For example, with a start value of 500, a total of 500 gives 0 and a total of 600
        /// gives the ISS value.
        /// </summary>
        private static decimal RetornarValorIssRetido(IItemDocumentoFiscalServico item)
        {
            if (!item.ISS.Is<IISSRetido>())
            {
                return decimal.Zero;
            }

            if (item.Total <= (item.ISS.To<IISSRetido>()?.ValorIniciarRetencaoIss ?? decimal.Zero))
            {
                return decimal.Zero;
            }

            return item.ISS.To<IISSRetido>()?.ValorIss ?? decimal.Zero;
        }

        /// <summary>
        /// Returns the work-site CNO when it is filled, and an empty string when the obra group,
        /// the CNO or its text is missing.
        /// </summary>
        public static string RetornarCodigoCno(NotaFiscalServico notaFiscalServico) =>
            !(notaFiscalServico.DadosObra?.Cno?.IsNullOrEmpty() ?? true) ? notaFiscalServico.DadosObra?.Cno : string.Empty;

        /// <summary>
        /// The personal-operation indicator, the finalidade and the destination indicator are all
        /// "0" for domestic takers and empty for foreign ones.
        /// </summary>
        private static string RetornarOperacaoPessoal(NotaFiscalServico notaFiscalServico) =>
            notaFiscalServico.Pessoa.IsExactlyObject<EstrangeiroHistorico>() ? string.Empty : "0";

        /// <summary>
        /// Sends "1" only for a foreign taker without IdEstrangeiro. In every other case, including
        /// foreign takers with an id, it is empty.
        /// </summary>
        private static string RetornarCodigoNifTomador(NotaFiscalServico notaFiscalServico) => notaFiscalServico.Pessoa.IsExactlyObject<EstrangeiroHistorico>()
            && notaFiscalServico.Pessoa.To<EstrangeiroHistorico>().IdEstrangeiro.IsNullOrEmpty()
            ? "1" : string.Empty;

        private static string RetornarFinalidadeNFSe(NotaFiscalServico notaFiscalServico) =>
            notaFiscalServico.Pessoa.IsExactlyObject<EstrangeiroHistorico>() ? string.Empty : "0";

        private static string RetornarIndicadorDestinatario(NotaFiscalServico notaFiscalServico) =>
            notaFiscalServico.Pessoa.IsExactlyObject<EstrangeiroHistorico>() ? string.Empty : "0";

        /// <summary>
        /// The foreign-trade fields that follow are null for every taker that is not exactly
        /// EstrangeiroHistorico. For foreign takers they hold the note's enum value as an integer.
        /// </summary>
        private static int? RetornarCodigoModoPrestacao(NotaFiscalServico notaFiscalServico) =>
            !notaFiscalServico.Pessoa.IsExactlyObject<EstrangeiroHistorico>() ? null : (int)notaFiscalServico.TipoModoPrestacao;

        private static int? RetornarCodigoVinculoPrestacao(NotaFiscalServico notaFiscalServico) =>
            !notaFiscalServico.Pessoa.IsExactlyObject<EstrangeiroHistorico>() ? null : (int)notaFiscalServico.TipoVinculoPrestacao;

        /// <summary>
        /// Foreign takers get the fixed currency code "986"; everyone else gets an empty string.
        /// </summary>
        private static string RetornarTipoMoedaEstrangeira(NotaFiscalServico notaFiscalServico) =>
            notaFiscalServico.Pessoa.IsExactlyObject<EstrangeiroHistorico>() ? "986" : string.Empty;

        /// <summary>
        /// For foreign takers the foreign-currency service value repeats the first item's gross
        /// total, the same figure sent as ValorServicos.
        /// </summary>
        private static decimal? RetornarValorServicosEstrangeiro(IItemDocumentoFiscalServico primeiroItem, NotaFiscalServico notaFiscalServico) =>
            !notaFiscalServico.Pessoa.IsExactlyObject<EstrangeiroHistorico>() ? null : primeiroItem.TotalBruto;

        /// <summary>
        /// Provider promotion type, sent only for foreign takers.
        /// </summary>
        private static int? RetornarTipoFomentoPrestador(NotaFiscalServico notaFiscalServico) =>
           !notaFiscalServico.Pessoa.IsExactlyObject<EstrangeiroHistorico>() ? null : (int)notaFiscalServico.TipoFomentoPrestador;

        /// <summary>
        /// Taker promotion type, sent only for foreign takers.
        /// </summary>
        private static int? RetornarTipoFomentoTomador(NotaFiscalServico notaFiscalServico) =>
           !notaFiscalServico.Pessoa.IsExactlyObject<EstrangeiroHistorico>() ? null : (int)notaFiscalServico.TipoFomentoTomador;

        /// <summary>
        /// Goods movement type, sent only for foreign takers.
        /// </summary>
        private static int? RetornarTipoMovimentacaoBens(NotaFiscalServico notaFiscalServico) =>
           !notaFiscalServico.Pessoa.IsExactlyObject<EstrangeiroHistorico>() ? null : (int)notaFiscalServico.TipoMovimentacaoBens;

        /// <summary>
        /// The TipoMdic value, sent only for foreign takers.
        /// </summary>
        private static int? RetornarTipoMDIC(NotaFiscalServico notaFiscalServico) =>
           !notaFiscalServico.Pessoa.IsExactlyObject<EstrangeiroHistorico>() ? null : (int)notaFiscalServico.TipoMdic;

        #endregion
    }
}
