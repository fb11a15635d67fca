/*
 * Converts a NotaFiscalServico into one of two batch objects for electronic service invoice
 * submission, through the extension methods MorfarLoteTX2InfIsc and MorfarLoteTX2InfIscNfse. Both
 * work in the same order: create the batch with the company CNPJ, attach one provisional service
 * receipt carrying issuer, taker and invoice totals, add one item per service item, add one
 * invoice entry per payment installment, then add the observation text. The two methods share
 * RetornarInscricaoMunicipalTomador and the same rule for consumer takers: when the taker is a
 * ConsumidorHistorico, every taker field is sent as an empty string. The homologacao flag marks
 * the receipt's environment and replaces the taker name with a fixed notice.
 */
#region

using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesMunicipal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.PessoasHistorico;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalServicoEletronica;
using System.Linq;

using static MelriRa.Infrastructure.Crosscutting.Helper.HelperString;
using static MelriRa.Infrastructure.Crosscutting.Helper.HelperObject;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;

#endregion

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    /// <summary>
    /// Holds only extension methods and one private helper, so it keeps no state between calls and
    /// the same invoice always maps to the same batch contents.
    /// </summary>
    public static class LoteInfIscNFSeProjection
    {
        /// <summary>
        /// Builds the LoteInfIsc layout, which carries remitter contact data, the tax regime,
        /// per-tax withholding totals and per-item withholding detail. It reads Empresa, its
        /// EnderecoPrincipal and Municipio, Pessoa, Itens and PagamentoRecebimento.Parcelas, so all
        /// of these must be loaded before the call.
        /// </summary>
        public static LoteInfIsc MorfarLoteTX2InfIsc(this NotaFiscalServico notaFiscalServico, bool homologacao)
        {
            // The batch is created first because the receipt below references it through ComLote.
            var loteInfIsc = LoteInfIsc.Criar()
                .ComCNPJ(notaFiscalServico.Empresa.Cnpj);

            // A ConsumidorHistorico taker makes every taker field below an empty string, so no
            // taker address or document is read for that case.
            var pessoaReservadaSistema = notaFiscalServico.Pessoa is ConsumidorHistorico;

            // ValorServicos is sent net of discount, for example TotalServicos 100 and
            // TotalDescontos 10 give 90. CSLL, INSS and the substitute ISS totals are summed from
            // the items, not taken from note totals. Only items implementing
            // IItemDocumentoFiscalServicoSaida count, and for the ISS substitute sums only items
            // whose ISS implements IISSSubstituto count. The service municipality depends on the
            // first item alone. If that item's ISS is NaoTributavel, its occurrence IBGE code is
            // used; otherwise the company's municipality code is used. Itens.First() throws
            // InvalidOperationException on an empty item list.
            loteInfIsc.AdicionarReciboProvisorioServico(
                ReciboProvisorioServicoInfIsc.Criar()
                    .ComLote(loteInfIsc)
                    .ComModelo(notaFiscalServico.Modelo.Modelo)
                    .ComNumeroAleatorio(notaFiscalServico.NumeroAleatorio)
                    .ComSerie(notaFiscalServico.Serie)
                    .ComNumero(notaFiscalServico.Numero.ToString())
                    .ComDataEmissao(notaFiscalServico.DataHoraEmissao)
                    .ComChaveAcesso(notaFiscalServico.ChaveAcesso)
                    .ComAmbienteEmissao(homologacao)
                    .ComFormaEmissao("2")
                    .ComEmpreitadaGlobal("2")
                    .ComRazaoSocialRemetente(notaFiscalServico.Empresa.Nome)
                    .ComFantasiaRemetente(notaFiscalServico.Empresa.NomeFantasia)
                    .ComInscricaoMunicipalRemetente(notaFiscalServico.Empresa.RegistroMunicipal)
                    .ComEmailRemetente(notaFiscalServico.Empresa.EmailPrincipal)
                    .ComSiteRemetente(notaFiscalServico.Empresa.SitePrincipal)
                    .ComLogradouroEnderecoRemetente(notaFiscalServico.Empresa.EnderecoPrincipal.Logradouro)
                    .ComNumeroEnderecoRemetente(notaFiscalServico.Empresa.EnderecoPrincipal.Numero)
                    .ComComplementoEnderecoRemetente(notaFiscalServico.Empresa.EnderecoPrincipal.Complemento)
                    .ComBairroEnderecoRemetente(notaFiscalServico.Empresa.EnderecoPrincipal.Bairro)
                    .ComCodigoMunicipioEnderecoRemetente(notaFiscalServico.Empresa.EnderecoPrincipal.Municipio.CodigoIbge
                        .ToString())
                    .ComNomeMunicipioEnderecoRemetente(notaFiscalServico.Empresa.EnderecoPrincipal.Municipio.Nome)
                    .ComCepEnderecoRemetente(notaFiscalServico.Empresa.EnderecoPrincipal.Cep)
                    .ComFoneRemetente(ApenasNumeros(notaFiscalServico.Empresa.TelefonePrincipal))
                    .ComInscricaoEstadualRemetente(notaFiscalServico.Empresa.Ie)
                    .ComRegimeTributario(notaFiscalServico.Empresa.RegimeTributario.Codigo)
                    .ComCpfTomador(pessoaReservadaSistema ? string.Empty : To<FisicaHistorico>(notaFiscalServico.Pessoa)?.Cpf)
                    .ComCnpjTomador(pessoaReservadaSistema ? string.Empty : To<JuridicaHistorico>(notaFiscalServico.Pessoa)?.Cnpj)
                    .ComNomeTomador(homologacao ? "NFS-E EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL" : pessoaReservadaSistema ? string.Empty : RemoverCaracteresEspeciaisParaNFSe(RemoveDiacritics(notaFiscalServico.Pessoa.Nome)))
                    .ComLogradouroEnderecoTomador(pessoaReservadaSistema ? string.Empty : notaFiscalServico.Pessoa.EnderecoPrincipal.Logradouro)
                    .ComNumeroEnderecoTomador(pessoaReservadaSistema ? string.Empty : notaFiscalServico.Pessoa.EnderecoPrincipal.Numero)
                    .ComComplementoEnderecoTomador(pessoaReservadaSistema ? string.Empty : notaFiscalServico.Pessoa.EnderecoPrincipal.Complemento)
                    .ComBairroEnderecoTomador(pessoaReservadaSistema ? string.Empty : notaFiscalServico.Pessoa.EnderecoPrincipal.Bairro)
                    .ComCodigoMunicipioEnderecoTomador(pessoaReservadaSistema ? string.Empty : notaFiscalServico.Pessoa.EnderecoPrincipal.Municipio?.CodigoIbge.ToString() ?? string.Empty)
                    .ComNomeMunicipioEnderecoTomador(pessoaReservadaSistema ? string.Empty : notaFiscalServico.Pessoa.EnderecoPrincipal.Municipio?.Nome ?? string.Empty)
                    .ComUfEnderecoTomador(pessoaReservadaSistema ? string.Empty : notaFiscalServico.Pessoa.EnderecoPrincipal.Municipio?.Uf?.Sigla ?? string.Empty)
                    .ComCepEnderecoTomador(pessoaReservadaSistema ? string.Empty : notaFiscalServico.Pessoa.EnderecoPrincipal.Cep)
                    .ComCodigoPaisEnderecoTomador(pessoaReservadaSistema ? string.Empty : notaFiscalServico.Pessoa.EnderecoPrincipal.ObterPais().CodigoBacen.ToString())
                    .ComNomePaisEnderecoTomador(pessoaReservadaSistema ? string.Empty : notaFiscalServico.Pessoa.EnderecoPrincipal.ObterPais().Nome)
                    .ComEmailTomador(pessoaReservadaSistema ? string.Empty : notaFiscalServico.Pessoa.EmailPrincipal)
                    .ComInscricaoEstadualTomador(pessoaReservadaSistema ? string.Empty : notaFiscalServico.Pessoa.Ie)
                    .ComInscricaoMunicipalTomador(RetornarInscricaoMunicipalTomador(notaFiscalServico, pessoaReservadaSistema))
                    .ComTelefoneTomador(pessoaReservadaSistema ? string.Empty : ApenasNumeros(notaFiscalServico.Pessoa.TelefonePrincipal))
                    .ComValorServicos(notaFiscalServico.TotalServicos - notaFiscalServico.TotalDescontos)
                    .ComValorDesconto(notaFiscalServico.TotalDescontos)
                    .ComValorTotal(notaFiscalServico.Total)
                    .ComValorLiquidoNfse(notaFiscalServico.Itens.OfType<IItemDocumentoFiscalServicoSaida>().Sum(a => a.TotalLiquido))
                    .ComValorRetencaoIr(notaFiscalServico.TotalIrrf)
                    .ComValorPis(notaFiscalServico.TotalPis)
                    .ComValorCofins(notaFiscalServico.TotalCofins)
                    .ComValorCsll(notaFiscalServico.Itens.OfType<IItemDocumentoFiscalServicoSaida>().Sum(a => a.ISS.ValorCsll))
                    .ComValorInss(notaFiscalServico.Itens.OfType<IItemDocumentoFiscalServicoSaida>().Sum(a => a.ISS.ValorInss))
                    .ComValorBaseCalculoIss(notaFiscalServico.TotalBaseCalculoIss)
                    .ComValorIss(notaFiscalServico.TotalIss)
                    .ComValorBaseCalculoIssSt(notaFiscalServico.Itens.OfType<IItemDocumentoFiscalServicoSaida>().Select(x => x.ISS).OfType<IISSSubstituto>().Sum(a => a.ValorBaseCalculo))
                    .ComValorIssSt(notaFiscalServico.Itens.OfType<IItemDocumentoFiscalServicoSaida>().Select(x => x.ISS).OfType<IISSSubstituto>().Sum(a => a.ValorIss))
                    .ComCodigoMunicipioPrestacao(To<IItemDocumentoFiscalServico>(notaFiscalServico.Itens.First()).ISS.TipoTributacaoIss == TipoTributacaoIss.NaoTributavel ? To<IItemDocumentoFiscalServico>(notaFiscalServico.Itens.First()).CodigoIbgeMunicipioOcorrencia.ToString() : notaFiscalServico.Empresa.EnderecoPrincipal.Municipio.CodigoIbge.ToString()));

            // Adds one item per element of Itens that implements IItemDocumentoFiscalServico and
            // skips any other element. The municipal tax code falls back to NCMNBS.Codigo when
            // CodigoTributacaoMunicipio is null or empty. The description joins the service
            // description and the typed observation with a space and then removes accents. TrimEnd
            // drops the space when the observation is empty, so "Consultoria " becomes
            // "Consultoria". The INSS, IR and CSLL bases equal ValorParaCalculoBaseImposto only
            // when the matching rate is above zero, and are otherwise 0. ISS normal, PIS and
            // COFINS fields become 0 when the tax is not of the cast type. The substitute base
            // reduction is ValorParaCalculoBaseImposto minus the substitute base when its
            // percentage is above zero, for example 1000 - 800 = 200. For non-substitute ISS the
            // null comparison is false, so the reduction is 0.
            foreach (var itemNota in notaFiscalServico.Itens.OfType<IItemDocumentoFiscalServico>())
                loteInfIsc.AdicionarItem(ItemInfIsc.Criar()
                    .ComNumeroItem(itemNota.Numero.ToString())
                    .ComCodigoTributacaoMunicipio(string.IsNullOrEmpty(itemNota.CodigoTributacaoMunicipio) ? itemNota.NCMNBS.Codigo : (itemNota.CodigoTributacaoMunicipio))
                    .ComCodigoItemListaServico(itemNota.Servico.CodigoAtividade.Codigo)
                    .ComDescricaoServico(RemoverAcentos($"{itemNota.Servico.Descricao} {itemNota.ObservacaoDigitada}").TrimEnd())
                    .ComCodigoMunicipioPrestacao(itemNota.ISS.TipoTributacaoIss == TipoTributacaoIss.NaoTributavel ? itemNota.CodigoIbgeMunicipioOcorrencia.ToString() : notaFiscalServico.Empresa.EnderecoPrincipal.Municipio.CodigoIbge.ToString())
                    .ComPrestacaoServicoExterior(notaFiscalServico.Pessoa.Is<EstrangeiroHistorico>())
                    .ComSiglaUnidadeMedida(itemNota.ProdutoServico.UnidadeMedida.Sigla)
                    .ComQuantidade(itemNota.Quantidade)
                    .ComValorUnitario(itemNota.PrecoUnitario)
                    .ComValorTotal(itemNota.Total)
                    .ComValorDesconto(itemNota.TotalDesconto)
                    .ComValorBaseCalculoIss(To<IISSNormal>(itemNota.ISS)?.ValorBaseCalculo ?? 0)
                    .ComAliquotaIss(To<IISSNormal>(itemNota.ISS)?.Percentual ?? 0)
                    .ComValorIss(To<IISSNormal>(itemNota.ISS)?.ValorIss ?? 0)
                    .ComValorBaseCalculoInss(itemNota.ISS.AliquotaInss > 0 ? itemNota.ValorParaCalculoBaseImposto : 0)
                    .ComPercentualRetencaoInss(itemNota.ISS.AliquotaInss)
                    .ComValorRetencaoInss(itemNota.ISS.ValorInss)
                    .ComBaseCalculoRetencaoIr(itemNota.ISS.PercentualIrrf > 0 ? itemNota.ValorParaCalculoBaseImposto : 0)
                    .ComPercentualRetencaoIr(itemNota.ISS.PercentualIrrf)
                    .ComValorRetencaoIr(itemNota.ISS.ValorIrrf)
                    .ComValorBaseCalculoCofins(To<IPISCOFINSTributado>(itemNota.COFINS)?.ValorBaseCalculo ?? 0)
                    .ComPercentualRetencaoCofins(To<IPISCOFINSTributado>(itemNota.COFINS)?.Percentual ?? 0)
                    .ComValorRetencaoCofins(To<IPISCOFINSTributado>(itemNota.COFINS)?.Valor ?? 0)
                    .ComValorBaseCalculoCsll(itemNota.ISS.AliquotaCsll > 0 ? itemNota.ValorParaCalculoBaseImposto : 0)
                    .ComPercentualRetencaoCsll(itemNota.ISS.AliquotaCsll)
                    .ComValorRetencaoCsll(itemNota.ISS.ValorCsll)
                    .ComValorBaseCalculoPis(To<IPISCOFINSTributado>(itemNota.PIS)?.ValorBaseCalculo ?? 0)
                    .ComPercentualRetencaoPis(To<IPISCOFINSTributado>(itemNota.PIS)?.Percentual ?? 0)
                    .ComValorRetencaoPis(To<IPISCOFINSTributado>(itemNota.PIS)?.Valor ?? 0)
                    .ComValorReducaoBaseCalculoRetidoSt(To<IISSSubstituto>(itemNota.ISS)?.Percentual > 0 ? itemNota.ValorParaCalculoBaseImposto - (To<IISSSubstituto>(itemNota.ISS)?.ValorBaseCalculo ?? 0) : 0)
                    .ComValorBaseCalculoRetidoSt(To<IISSSubstituto>(itemNota.ISS)?.ValorBaseCalculo ?? 0)
                    .ComPercentualIssRetidoSt(To<IISSSubstituto>(itemNota.ISS)?.Percentual ?? 0)
                    .ComValorIssRetidoSt(To<IISSSubstituto>(itemNota.ISS)?.ValorIss ?? 0));

            // Adds one invoice entry per installment, numbered as the note number, a space and the
            // installment order, for example note 57 with order 2 gives "57 2". ToArray evaluates
            // the projection once, before the batch receives it.
            loteInfIsc.AdicionarFaturas(notaFiscalServico.PagamentoRecebimento.Parcelas.Select(parcela => FaturaInfIsc.Criar()
                        .ComNumero($"{notaFiscalServico.Numero} {parcela.Ordem}")
                        .ComOrdem(parcela.Ordem)
                        .ComDataVencimento(parcela.Vencimento)
                        .ComValor(parcela.Valor))
                    .ToArray());

            // Each non-empty observation becomes its own additional-information entry, and null or
            // empty texts add nothing.
            if (!string.IsNullOrEmpty(notaFiscalServico.Observacao))
                loteInfIsc.AdicionarObservacao(InformacaoAdicionalInfIsc.Criar().ComObservacao(notaFiscalServico.Observacao));

            if (!string.IsNullOrEmpty(notaFiscalServico.ObservacaoValorImpostoAproximado))
                loteInfIsc.AdicionarObservacao(InformacaoAdicionalInfIsc.Criar().ComObservacao(notaFiscalServico.ObservacaoValorImpostoAproximado));

            return loteInfIsc;
        }

        /// <summary>
        /// Picks the taker's municipal registration. A consumer yields an empty string. A
        /// JuridicaHistorico yields its own RegistroMunicipal. Any other taker is read as
        /// FisicaHistorico, and a null result from that read falls back to an empty string, so the
        /// method returns an empty string rather than null.
        /// </summary>
        private static string RetornarInscricaoMunicipalTomador(NotaFiscalServico notaFiscalServico, bool pessoaReservadaSistema) =>
            pessoaReservadaSistema ? string.Empty :
            !notaFiscalServico.Pessoa.Is<JuridicaHistorico>() ?
                To<FisicaHistorico>(notaFiscalServico.Pessoa)?.RegistroMunicipal ?? string.Empty :
                To<JuridicaHistorico>(notaFiscalServico.Pessoa)?.RegistroMunicipal ?? string.Empty;

        /// <summary>
        /// Builds the LoteInfIscNfse layout from the same source data with fewer fields. There is
        /// no remitter site, phone, state registration or tax regime, and no IR, PIS, COFINS, CSLL
        /// or INSS totals. It adds a fixed operation nature text and the approximate tax totals.
        /// Unlike the other method, ValorServicos here is TotalServicos without the discount
        /// subtracted.
        /// </summary>
        public static LoteInfIscNfse MorfarLoteTX2InfIscNfse(this NotaFiscalServico notaFiscalServico, bool homologacao)
        {
            // As in the other method, the batch exists before the receipt so that ComLote can link
            // back to it.
            var loteInfIsc = LoteInfIscNfse.Criar()
                .ComCNPJ(notaFiscalServico.Empresa.Cnpj);

            var pessoaReservadaSistema = notaFiscalServico.Pessoa is ConsumidorHistorico;

            // The service place is sent as a municipality name and UF, not an IBGE code. When the
            // first item's ISS is NaoTributavel, the place comes from the taker's address, or is
            // empty for a consumer. Otherwise it comes from the company's address. The other
            // method uses the item's occurrence municipality in that case. The municipality name
            // uses null-conditional access with an empty fallback. The UF path dereferences the
            // taker's Municipio and Uf directly. The substitute ISS totals are summed from the
            // items in the same way as in the other method.
            loteInfIsc.AdicionarReciboProvisorioServico(
                ReciboProvisorioServicoInfIscNfse.Criar()
                    .ComLote(loteInfIsc)
                    .ComNumeroAleatorio(notaFiscalServico.NumeroAleatorio)
                    .ComNaturezaOperacao("Prestacao de servico")
                    .ComModelo(notaFiscalServico.Modelo.Modelo)
                    .ComSerie(notaFiscalServico.Serie)
                    .ComNumero(notaFiscalServico.Numero.ToString())
                    .ComDataEmissao(notaFiscalServico.DataHoraEmissao)
                    .ComCodigoMunicipioEnderecoRemetente(notaFiscalServico.Empresa.EnderecoPrincipal.Municipio.CodigoIbge.ToString())
                    .ComRazaoSocialRemetente(notaFiscalServico.Empresa.Nome)
                    .ComFantasiaRemetente(notaFiscalServico.Empresa.NomeFantasia)
                    .ComInscricaoMunicipalRemetente(notaFiscalServico.Empresa.RegistroMunicipal)
                    .ComEmailRemetente(notaFiscalServico.Empresa.EmailPrincipal)
                    .ComLogradouroEnderecoRemetente(notaFiscalServico.Empresa.EnderecoPrincipal.Logradouro)
                    .ComNumeroEnderecoRemetente(notaFiscalServico.Empresa.EnderecoPrincipal.Numero)
                    .ComComplementoEnderecoRemetente(notaFiscalServico.Empresa.EnderecoPrincipal.Complemento)
                    .ComBairroEnderecoRemetente(notaFiscalServico.Empresa.EnderecoPrincipal.Bairro)
                    .ComNomeMunicipioEnderecoRemetente(notaFiscalServico.Empresa.EnderecoPrincipal.Municipio.Nome)
                    .ComCepEnderecoRemetente(notaFiscalServico.Empresa.EnderecoPrincipal.Cep)
                    .ComCpfTomador(pessoaReservadaSistema ? string.Empty : To<FisicaHistorico>(notaFiscalServico.Pessoa)?.Cpf)
                    .ComCnpjTomador(pessoaReservadaSistema ? string.Empty : To<JuridicaHistorico>(notaFiscalServico.Pessoa)?.Cnpj)
                    .ComNomeTomador(homologacao ? "NFS-E EMITIDA EM AMBIENTE DE HOMOLOGACAO - SEM VALOR FISCAL" : pessoaReservadaSistema ? string.Empty : RemoverCaracteresEspeciaisParaNFSe(RemoveDiacritics(notaFiscalServico.Pessoa.Nome)))
                    .ComLogradouroEnderecoTomador(pessoaReservadaSistema ? string.Empty : notaFiscalServico.Pessoa.EnderecoPrincipal.Logradouro)
                    .ComNumeroEnderecoTomador(pessoaReservadaSistema ? string.Empty : notaFiscalServico.Pessoa.EnderecoPrincipal.Numero)
                    .ComComplementoEnderecoTomador(pessoaReservadaSistema ? string.Empty : notaFiscalServico.Pessoa.EnderecoPrincipal.Complemento)
                    .ComBairroEnderecoTomador(pessoaReservadaSistema ? string.Empty : notaFiscalServico.Pessoa.EnderecoPrincipal.Bairro)
                    .ComCodigoMunicipioEnderecoTomador(pessoaReservadaSistema ? string.Empty : notaFiscalServico.Pessoa.EnderecoPrincipal.Municipio?.CodigoIbge.ToString() ?? string.Empty)
                    .ComNomeMunicipioEnderecoTomador(pessoaReservadaSistema ? string.Empty : notaFiscalServico.Pessoa.EnderecoPrincipal.Municipio?.Nome ?? string.Empty)
                    .ComUfEnderecoTomador(pessoaReservadaSistema ? string.Empty : notaFiscalServico.Pessoa.EnderecoPrincipal.Municipio?.Uf?.Sigla ?? string.Empty)
                    .ComCepEnderecoTomador(pessoaReservadaSistema ? string.Empty : notaFiscalServico.Pessoa.EnderecoPrincipal.Cep)
                    .ComCodigoPaisEnderecoTomador(pessoaReservadaSistema ? string.Empty : notaFiscalServico.Pessoa.EnderecoPrincipal.ObterPais().CodigoBacen.ToString())
                    .ComNomePaisEnderecoTomador(pessoaReservadaSistema ? string.Empty : notaFiscalServico.Pessoa.EnderecoPrincipal.ObterPais().Nome)
                    .ComEmailTomador(pessoaReservadaSistema ? string.Empty : notaFiscalServico.Pessoa.EmailPrincipal)
                    .ComInscricaoMunicipalTomador(RetornarInscricaoMunicipalTomador(notaFiscalServico, pessoaReservadaSistema))
                    .ComMunicipioPrestacaoServico(To<IItemDocumentoFiscalServico>(notaFiscalServico.Itens.First()).ISS.TipoTributacaoIss == TipoTributacaoIss.NaoTributavel ? pessoaReservadaSistema ? string.Empty : notaFiscalServico.Pessoa.EnderecoPrincipal.Municipio?.Nome ?? string.Empty : notaFiscalServico.Empresa.EnderecoPrincipal.Municipio.Nome)
                    .ComUfPrestacaoServico(To<IItemDocumentoFiscalServico>(notaFiscalServico.Itens.First()).ISS.TipoTributacaoIss == TipoTributacaoIss.NaoTributavel ? pessoaReservadaSistema ? string.Empty : notaFiscalServico.Pessoa.EnderecoPrincipal.Municipio.Uf.Sigla : notaFiscalServico.Empresa.EnderecoPrincipal.Municipio.Uf.Sigla)
                    .ComValorServicos(notaFiscalServico.TotalServicos)
                    .ComValorDesconto(notaFiscalServico.TotalDescontos)
                    .ComValorTotal(notaFiscalServico.Total)
                    .ComValorLiquidoNfse(notaFiscalServico.Itens.OfType<IItemDocumentoFiscalServicoSaida>().Sum(a => a.TotalLiquido))
                    .ComTotalAproximadoDosImpostos(notaFiscalServico.TotalAproximadoImpostos)
                    .ComValorBaseCalculoIss(notaFiscalServico.TotalBaseCalculoIss)
                    .ComValorIss(notaFiscalServico.TotalIss)
                    .ComValorBaseCalculoIssSt(notaFiscalServico.Itens.OfType<IItemDocumentoFiscalServicoSaida>().Select(x => x.ISS).OfType<IISSSubstituto>().Sum(a => a.ValorBaseCalculo))
                    .ComValorIssSt(notaFiscalServico.Itens.OfType<IItemDocumentoFiscalServicoSaida>().Select(x => x.ISS).OfType<IISSSubstituto>().Sum(a => a.ValorIss)));

            // Items follow the same filtering, code fallback and description rules as the other
            // method, but send fewer withholding fields and add the gross total and the
            // approximate taxes. Here the substitute base reduction is computed unconditionally,
            // so an item without IISSSubstituto reports its whole ValorParaCalculoBaseImposto as
            // the reduction, for example 500 - 0 = 500.
            foreach (var itemNota in notaFiscalServico.Itens.OfType<IItemDocumentoFiscalServico>())
                loteInfIsc.AdicionarItem(ItemInfIscNfse.Criar()
                    .ComNumeroItem(itemNota.Numero.ToString())
                    .ComCodigoTributacaoMunicipio(string.IsNullOrEmpty(itemNota.CodigoTributacaoMunicipio) ? itemNota.NCMNBS.Codigo : (itemNota.CodigoTributacaoMunicipio))
                    .ComDescricaoServico(RemoverAcentos($"{itemNota.Servico.Descricao} {itemNota.ObservacaoDigitada}").TrimEnd())
                    .ComSiglaUnidadeMedida(itemNota.ProdutoServico.UnidadeMedida.Sigla)
                    .ComQuantidade(itemNota.Quantidade)
                    .ComValorUnitario(itemNota.PrecoUnitario)
                    .ComValorDesconto(itemNota.TotalDesconto)
                    .ComValorBaseCalculoIss(To<IISSNormal>(itemNota.ISS)?.ValorBaseCalculo ?? 0)
                    .ComAliquotaIss(To<IISSNormal>(itemNota.ISS)?.Percentual ?? 0)
                    .ComValorIss(To<IISSNormal>(itemNota.ISS)?.ValorIss ?? 0)
                    .ComPercentualRetencaoInss(itemNota.ISS.AliquotaInss)
                    .ComValorReducaoBaseCalculoRetidoSt(itemNota.ValorParaCalculoBaseImposto - (To<IISSSubstituto>(itemNota.ISS)?.ValorBaseCalculo ?? 0))
                    .ComTotalAproximadoDosImpostos(itemNota.ValorAproximadoImpostos)
                    .ComValorBaseCalculoRetidoSt(To<IISSSubstituto>(itemNota.ISS)?.ValorBaseCalculo ?? 0)
                    .ComPercentualIssRetidoSt(To<IISSSubstituto>(itemNota.ISS)?.Percentual ?? 0)
                    .ComValorIssRetidoSt(To<IISSSubstituto>(itemNota.ISS)?.ValorIss ?? 0)
                    .ComValorTotalBruto(itemNota.TotalBruto));

            // Invoice entries here carry only order, due date and value, with no composed number.
            loteInfIsc.AdicionarFaturas(notaFiscalServico.PagamentoRecebimento.Parcelas.Select(parcela => FaturaInfIscNfse.Criar()
                        .ComOrdem(parcela.Ordem)
                        .ComDataVencimento(parcela.Vencimento)
                        .ComValor(parcela.Valor))
                    .ToArray());

            // Both observations are merged into a single text instead of separate entries.
            var observacao = string.Empty;

            // The trailing space separates the general observation from the approximate tax text.
            // When only the general observation exists, the space stays at the end, for example
            // "Obs A ".
            if (!string.IsNullOrEmpty(notaFiscalServico.Observacao))
                observacao += $"{notaFiscalServico.Observacao} ";

            if (!string.IsNullOrEmpty(notaFiscalServico.ObservacaoValorImpostoAproximado))
                observacao += notaFiscalServico.ObservacaoValorImpostoAproximado;

            // One observation entry is always added, even when both sources are empty and the text
            // is an empty string.
            loteInfIsc.AdicionarObservacao(InformacaoAdicionalInfIscNfse.Criar()
                .ComObservacao(observacao));
            // The batch is returned fully populated, and nothing else is modified except the
            // objects created in this call.
            return loteInfIsc;
        }
    }
}
