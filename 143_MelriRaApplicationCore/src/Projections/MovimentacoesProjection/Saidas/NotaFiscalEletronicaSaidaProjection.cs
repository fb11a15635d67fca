/*
 * Builds the domain Movimentacao for an outgoing electronic invoice (NF-e) from a MovimentacaoDto,
 * using the user name, the configuration and a PDV flag. The method first makes the parts the main
 * builder needs: receivable instalments wrapped in a PagamentoRecebimento, history forms of the
 * person and company, and the freight modality. It then strips the issuer, recipient and carrier
 * documents from the DTO's XML-authorization list, and only after that passes every field to the
 * MovimentacaoFactory chain. The DTO is changed in place by that step, so the caller's object no
 * longer holds the original list.
 */
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.TabelasPreco;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DocumentosFiscaisReferenciados;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacoesReferenciadas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.OrientacoesDanfe;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.FinalidadesEmissaoNFe;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.Saidas
{
    /// <summary>
    /// Extension methods that project MovimentacaoDto data into Movimentacao aggregates for
    /// outgoing NF-e documents.
    /// </summary>
    public static class NotaFiscalEletronicaSaidaProjection
    {
        /// <summary>
        /// Returns null for the DTO null-object and otherwise a Movimentacao of type
        /// NotaFiscalEletronicaSaida; isEmitidaPdv defaults to false and is passed unchanged to
        /// SetarIsEmitidaPdv, while configuracao supplies both the financial settings for the
        /// instalments and the PIS/COFINS observation flag from its Saida section.
        /// </summary>
        public static Movimentacao MorfarNotaFiscalEletronicaSaida(this MovimentacaoDto movimentacaoDto, string nomeUsuario, Configuracao configuracao, bool isEmitidaPdv = false)
        {
            // A DTO of the MovimentacaoDtoNull type maps to null rather than to an empty movement,
            // so callers must handle a null result.
            if (movimentacaoDto.Is<MovimentacaoDtoNull>())
                return null;

            // The instalments are built before the aggregate because they need the emission date,
            // the person, the company, the user and configuracao.Financeiro; they are then handed
            // to the builder inside a PagamentoRecebimento.
            var pagamentoReceber = movimentacaoDto.PagamentosRecebimentos.MorfarParcelaRecebimentoAguardandoCollection(movimentacaoDto.DataHoraEmissao, movimentacaoDto.Pessoa, movimentacaoDto.Empresa, nomeUsuario, configuracao.Financeiro);
            // Person and company are converted here once; the transport company, seller,
            // technician and convenio are converted inline in the chain with the same
            // MorfarPessoaHistorico call.
            var pessoa = movimentacaoDto.Pessoa.MorfarPessoaHistorico();
            var empresa = movimentacaoDto.Empresa.MorfarPessoaHistorico();
            // Wraps the instalment collection in a single PagamentoRecebimento object, which
            // SetarPagamentoRecebimento receives further down.
            var pagamentoRecebimento = FluentFactory<PagamentoRecebimentoFactory>.Init()
                .SetarParcelas(pagamentoReceber)
                .Criar();
            // The freight modality carries both the DTO's TotalFrete value and its ModalidadeFrete
            // code, so the freight total reaches the movement only through this object.
            var modalidadeFrete = FluentFactory<ModalidadeFreteFactory>.Init().SetarValor(movimentacaoDto.TotalFrete).Criar(movimentacaoDto.ModalidadeFrete.Codigo);
            // Must run before the builder chain, because AdicionarCpfCnpjAutorizacaoObterXmlNFe
            // reads the same DTO property that this call overwrites.
            movimentacaoDto.TratarListaCpfCnpjAutorizacaoObterXmlNfe();
            // The chain sets the number, model and series (series goes through IsEmptyUseNull) and
            // maps nested DTOs through their own projections: items, volumes, referenced
            // movements, referenced fiscal documents, vehicle, authorizations and payment items.
            // Payment items get the company converted by PessoaProjection.Morfar rather than the
            // history form; Criar at the end builds the aggregate.
            return FluentFactory<MovimentacaoFactory>.Init()
                .SetarNomeUsuario(nomeUsuario)
                .SetarTipo(Infrastructure.Crosscutting.Enum.TipoMovimentacao.NotaFiscalEletronicaSaida)
                .SetarNumero(movimentacaoDto.Numero)
                .SetarModelo(movimentacaoDto.Modelo.Morfar())
                .SetarSerie(movimentacaoDto.Serie.IsEmptyUseNull())
                .SetarDadosAdicionais(movimentacaoDto.DadosAdicionais)
                .SetarDataHoraEmissao(movimentacaoDto.DataHoraEmissao)
                .SetarDataHoraEntradaSaida(movimentacaoDto.DataHoraEntradaSaida)
                .SetarDataPrevisaoEntrega(movimentacaoDto.DataPrevisaoEntrega)
                .SetarEmpresa(empresa)
                .SetarPessoa(pessoa)
                .SetarOrientacaoDanfe(FluentFactory<OrientacaoDanfeFactory>.Init().Criar(movimentacaoDto.OrientacaoDanfe.Codigo))
                .SetarFinalidadeEmissaoNfe(FluentFactory<FinalidadeEmissaoNFeFactory>.Init().Criar(movimentacaoDto.FinalidadeEmissaoNfe.Codigo))
                .SetarTipoNotaCredito(movimentacaoDto.TipoNotaCredito)
                .SetarTipoNotaDebito(movimentacaoDto.TipoNotaDebito)
                .SetarIndicadorPresencaComprador(FluentFactory<Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor.IndicadorPresencaCompradorFactory>.Init().Criar(movimentacaoDto.IndicadorPresencaComprador.Codigo))
                .SetarNaturezaOperacao(movimentacaoDto.NaturezaOperacao.Morfar())
                .SetarIeSubstitutoTributario(movimentacaoDto.IeSubstitutoTributario)
                .AdicionarCpfCnpjAutorizacaoObterXmlNFe(movimentacaoDto.ListaCpfCnpjAutorizacaoObterXmlNfe)
                .AdicionarDocumentosFiscaisReferenciados(DocumentoFiscalReferenciadoProjection.MorfarCollection(movimentacaoDto.DocumentosFiscaisReferenciados)?.ToArray())
                .AdicionarMovimentacoesReferenciadas(MovimentacaoReferenciadaProjection.MorfarCollection(movimentacaoDto.MovimentacoesReferenciadas).ToArray())
                .SetarObservacao(movimentacaoDto.Observacao)
                .SetarObservacaoDocumentoImportado(movimentacaoDto.ObservacaoDocumentoImportado)
                .SetarPagamentoRecebimento(pagamentoRecebimento)
                .SetarTotalDescontoAplicado(movimentacaoDto.TotalDescontoAplicado)
                .SetarModalidadeFrete(modalidadeFrete)
                .SetarTotalOutrasDespesas(movimentacaoDto.TotalOutrasDespesas)
                .SetarTotalSeguro(movimentacaoDto.TotalSeguro)
                .SetarVeiculo(CadastrosProjection.Pessoas.VeiculoProjection.Morfar(movimentacaoDto.Veiculo))
                .SetarAtivo(movimentacaoDto.Ativo)
                .SetarId(movimentacaoDto.Id)
                .SetarVersao(movimentacaoDto.Versao)
                .AdicionarItens(ItemProjection.MorfarCollection(movimentacaoDto.Itens).ToArray())
                .AdicionarVolumes(VolumeProjection.MorfarCollection(movimentacaoDto.Volumes))
                .SetarTransportadora(movimentacaoDto.Transportadora.MorfarPessoaHistorico())
                .SetarUfSaidaPais(movimentacaoDto.UfSaidaPais.Morfar())
                .SetarLocalEmbarque(movimentacaoDto.LocalEmbarque)
                .SetarLocalDespacho(movimentacaoDto.LocalDespacho)
                .SetarVendedor(movimentacaoDto.VendedorResponsavel.MorfarPessoaHistorico())
                .SetarTecnico(movimentacaoDto.TecnicoResponsavel.MorfarPessoaHistorico())
                .SetarConvenio(movimentacaoDto.Convenio.MorfarPessoaHistorico())
                .SetarTabelaPreco(movimentacaoDto.TabelaPreco.Morfar())
                .SetarIndicadorOperacaoConsumidorFinal(FluentFactory<Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal.IndicadorOperacaoConsumidorFinalFactory>.Init().Criar(movimentacaoDto.IndicadorOperacao.Codigo))
                .SetarObservacaoInteresseFisco(movimentacaoDto.ObservacaoInteresseFisco)
                .SetarSequenciaMovimentacao(movimentacaoDto.SequenciaMovimentacao.Id)
                .SetarMd5(movimentacaoDto.Md5)
                .SetarDataHoraPerdaSngpc(movimentacaoDto.DataHoraPerdaSngpc)
                .SetarDadosEntrega(movimentacaoDto.DadosEntrega.Morfar())
                .SetarAdicionarTotaisPisCofinsObservacaoNFe(configuracao.Saida.AdicionarTotaisPisCofinsObservacaoNFe.Valor)
                .SetarDadosRetirada(movimentacaoDto.DadosRetirada.Morfar())
                .SetarDadosAgropecuario(movimentacaoDto.DadosAgropecuarios.Morfar())
                .SetarOrigemMobile(movimentacaoDto.OrigemMobile)
                .SetarOrigemPedirMenu(movimentacaoDto.OrigemPedirMenu)
                .SetarIdPedidoMercadoLivre(movimentacaoDto.IdPedidoMercadoLivre)
                .SetarIdPedidoShopee(movimentacaoDto.IdPedidoShopee)
                .SetarIntermediadorTransacao(movimentacaoDto.IntermediadorTransacao.Morfar())
                .SetarUtilizouCashback(movimentacaoDto.UtilizouCashback)
                .SetarValorCashbackUtilizado(movimentacaoDto.ValorCashbackUtilizado)
                .SetarAutorizacoes(Core.Projections.AuxiliaresProjection.AutorizacaoProjection.MorfarCollection(movimentacaoDto.Autorizacoes))
                .SetarGerarRegistroAjusteEInformacaoValores(movimentacaoDto.GerarRegistroAjusteEInformacaoValores)
                .SetarVendaOrgaoGovernamental(movimentacaoDto.VendaOrgaoGovernamental)
                .SetarOrgaoGovernamental(movimentacaoDto.OrgaoGovernamental)
                .SetarPercentualReducaoAliquota(movimentacaoDto.PercentualReducaoAliquota)
                .SetarChaveAcessoDocumentoAnteriorGovernamental(movimentacaoDto.ChaveAcessoDocumentoAnteriorGovernamental)
                .SetarTipoOperacaoEnteGovernamental(movimentacaoDto.TipoOperacaoEnteGovernamental)
                .AdicionarDocumentosFiscaisReferenciados(DocumentoFiscalReferenciadoProjection.MorfarCollection(movimentacaoDto.DocumentosFiscaisReferenciados)?.ToArray())
                .SetarIsEmitidaPdv(isEmitidaPdv)
                .SetarTroco(movimentacaoDto.Troco)
                .SetarItensPagamentos(ItemPagamentoProjection.MorfarCollection(
                    movimentacaoDto.ItensPagamentos,
                    CadastrosProjection.Pessoas.PessoaProjection.Morfar(movimentacaoDto.Empresa),
                    nomeUsuario))
                .SetarIndicadorLocalOperacao(movimentacaoDto.IndicadorLocalOperacao?.Morfar())
                .Criar();
        }

        /// <summary>
        /// Removes the company's, the recipient's and the carrier's CpfCnpj from the list of
        /// documents allowed to fetch the NF-e XML, writing the result back to the DTO. Except is
        /// deferred, so the property ends up holding a LINQ query that is evaluated each time it is
        /// enumerated, not a materialised list.
        /// </summary>
        private static void TratarListaCpfCnpjAutorizacaoObterXmlNfe(this MovimentacaoDto movimentacaoDto)
        {            
            // Except also drops duplicates, so for the list {A, B, A, C} with company A the result
            // is {B, C}.
            movimentacaoDto.ListaCpfCnpjAutorizacaoObterXmlNfe = movimentacaoDto.ListaCpfCnpjAutorizacaoObterXmlNfe.Except(new System.Collections.Generic.List<string>() { movimentacaoDto.Empresa.CpfCnpj });
            // Applied to the output of the previous step; if the recipient is C, {B, C} becomes
            // {B}.
            movimentacaoDto.ListaCpfCnpjAutorizacaoObterXmlNfe = movimentacaoDto.ListaCpfCnpjAutorizacaoObterXmlNfe.Except(new System.Collections.Generic.List<string>() { movimentacaoDto.Pessoa.CpfCnpj });
            // The carrier's document is taken out the same way, so none of the three parties stays
            // in the list.
            movimentacaoDto.ListaCpfCnpjAutorizacaoObterXmlNfe = movimentacaoDto.ListaCpfCnpjAutorizacaoObterXmlNfe.Except(new System.Collections.Generic.List<string>() { movimentacaoDto.Transportadora.CpfCnpj });
        }
    }
}
