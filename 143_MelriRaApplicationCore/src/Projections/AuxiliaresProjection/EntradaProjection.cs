/*
 * Converts the Entrada configuration group between its domain form and EntradaDto, field by field.
 * ProjectedAsDto builds the DTO by calling each domain property's own ProjectedAsDto extension.
 * Morfar goes the other way: it passes each DTO property through its own Morfar extension into a
 * setter of the GrupoConfiguracaoFactory fluent builder and finishes with Criar<Entrada>. The two
 * methods must be kept in step, because a setting present in only one direction is lost on a round
 * trip.
 */
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes.Entradas;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    /// <summary>
    /// Holds both directions as extension methods, so callers write entrada.ProjectedAsDto() or
    /// entradaDto.Morfar(). Neither method keeps state, and every value passes straight from source
    /// to target. Some members are named differently on each side, so rename with care. The domain
    /// AtualizarNcmCestImportarXml becomes the DTO AtualizarCestNcmImportarXml, and the domain
    /// UsarCodigoFornecedorImportarXml becomes the DTO UsarCodigoFornecedorImportacaoXml.
    /// </summary>
    public static class EntradaProjection
    {
        /// <summary>
        /// Reads every Entrada property once and hands it to that property's ProjectedAsDto
        /// extension. Those extensions, not this method, decide how each value, nested model or
        /// code is shaped in the DTO. Unlike EmailModeloProjection, there is no null check on
        /// entrada here. A null argument throws NullReferenceException on the first property read
        /// instead of yielding a null-object DTO.
        /// </summary>
        public static EntradaDto ProjectedAsDto(this Entrada entrada)
        {
            // The object initializer evaluates and assigns the properties in the order written. A
            // DTO property left out here keeps whatever default EntradaDto gives it, and that
            // default is then what a later Morfar would pass back to the factory.
            return new EntradaDto
            {
                SequenciaMovimentacaoNFe = entrada.SequenciaMovimentacaoNFe.ProjectedAsDto(),
                ModeloEmailPedidoCompra = entrada.ModeloEmailPedidoCompra.ProjectedAsDto(),
                SequenciaMovimentacaoPedidoCompra = entrada.SequenciaMovimentacaoPedidoCompra.ProjectedAsDto(),
                OrientacaoDanfe = entrada.OrientacaoDanfe.ProjectedAsDto(),
                CfopPadraoEntradaAjusteMercadoria = entrada.CfopPadraoEntradaAjusteMercadoria.ProjectedAsDto(),
                CfopPadraoEntrada = entrada.CfopPadraoEntrada.ProjectedAsDto(),
                AdicionarObservacaoProdutoServicoNaObservacaoDoItemEntrada = entrada.AdicionarObservacaoProdutoServicoNaObservacaoDoItemEntrada.ProjectedAsDto(),
                NaturezaOperacaoPadraoEntrada = entrada.NaturezaOperacaoPadraoEntrada.ProjectedAsDto(),
                NaturezaOperacaoPadraoCompra = entrada.NaturezaOperacaoPadraoCompra.ProjectedAsDto(),
                ModalidadeFretePadrao = entrada.ModalidadeFretePadrao.ProjectedAsDto(),
                AdicionarTotaisPisCofinsObservacaoNFe = entrada.AdicionarTotaisPisCofinsObservacaoNFe.ProjectedAsDto(),
                AtualizarCestNcmImportarXml = entrada.AtualizarNcmCestImportarXml.ProjectedAsDto(),
                ValidarDestinatarioImportarXml = entrada.ValidarDestinatarioImportarXml.ProjectedAsDto(),
                AtualizarCodigoBarrasImportarXml = entrada.AtualizarCodigoBarrasImportarXml.ProjectedAsDto(),
                UsarCodigoFornecedorImportacaoXml = entrada.UsarCodigoFornecedorImportarXml.ProjectedAsDto(),
                TributacaoFederalPadrao = entrada.TributacaoFederalPadrao.ProjectedAsDto(),
                TributacaoEstadualPadrao = entrada.TributacaoEstadualPadrao.ProjectedAsDto(),
                TributacaoIbsCbsPadrao = entrada.TributacaoIbsCbsPadrao.ProjectedAsDto(),
                UsarPrecoCustoComoPrecoVendaImportacaoXml = entrada.UsarPrecoCustoComoPrecoVendaImportacaoXml.ProjectedAsDto(),
                ObservacaoPadrao = entrada.ObservacaoPadrao.ProjectedAsDto(),
                UtilizarDataEntradaSaidaDoXml = entrada.UtilizarDataEntradaSaidaDoXml.ProjectedAsDto(),
                ModeloMensagemPedidoCompra = entrada.ModeloMensagemPedidoCompra.ProjectedAsDto(),
                UtilizarRelacaoPisCofins = entrada.UtilizarRelacaoPisCofins.ProjectedAsDto(),
                ContaPadrao = entrada.ContaPadrao.ProjectedAsDto(),
                CustoBaseFormacaoPrecoVenda = entrada.CustoBaseFormacaoPrecoVenda.ProjectedAsDto(),
                SequenciaMovimentacaoCotacao = entrada.SequenciaMovimentacaoCotacao.ProjectedAsDto(),
                ModeloEmailCotacao = entrada.ModeloEmailCotacao.ProjectedAsDto(),
                ModeloMensagemCotacao = entrada.ModeloMensagemCotacao.ProjectedAsDto(),
                DiasValidadePadraoCotacao = entrada.DiasValidadePadraoCotacao.ProjectedAsDto(),
                ConsiderarFreteNaApuracaoCotacao = entrada.ConsiderarFreteNaApuracaoCotacao.ProjectedAsDto(),
                ConsiderarOutrosCustosNaApuracaoCotacao = entrada.ConsiderarOutrosCustosNaApuracaoCotacao.ProjectedAsDto(),
                ConsiderarPrazoPagamentoNaApuracaoCotacao = entrada.ConsiderarPrazoPagamentoNaApuracaoCotacao.ProjectedAsDto(),
                TaxaJurosMensalApuracaoCotacao = entrada.TaxaJurosMensalApuracaoCotacao.ProjectedAsDto(),
                PercentualToleranciaEmpateCotacao = entrada.PercentualToleranciaEmpateCotacao.ProjectedAsDto(),
                PrimeiroCriterioDesempateCotacao = entrada.PrimeiroCriterioDesempateCotacao.ProjectedAsDto(),
                SegundoCriterioDesempateCotacao = entrada.SegundoCriterioDesempateCotacao.ProjectedAsDto(),
                TerceiroCriterioDesempateCotacao = entrada.TerceiroCriterioDesempateCotacao.ProjectedAsDto()
            };
        }

        /// <summary>
        /// Rebuilds the domain Entrada from a DTO. Each DTO property is converted by its own Morfar
        /// extension and passed to the matching factory setter. As in ProjectedAsDto, entradaDto is
        /// dereferenced without a check, so a null DTO throws NullReferenceException. Setter names
        /// do not always mirror the property: OrientacaoDanfe feeds SetarOrientacaoDanfeEntrada,
        /// ModalidadeFretePadrao feeds SetarModalidadeFretePadraoEntrada, and ContaPadrao feeds
        /// SetarContaEntradaPadrao.
        /// </summary>
        public static Entrada Morfar(this EntradaDto entradaDto)
        {
            // Init() starts the builder, each Setar call returns the object the next call is made
            // on, and Criar<Entrada>() ends the chain. Its generic argument names the
            // configuration type to produce. The chain has 37 setters, one for each of the 37 DTO
            // properties assigned in ProjectedAsDto. Adding a setting therefore means adding a
            // property line there and a setter here.
            return FluentFactory<GrupoConfiguracaoFactory>.Init()
                .SetarSequenciaMovimentacaoNFeEntrada(entradaDto.SequenciaMovimentacaoNFe.Morfar())
                .SetarModeloEmailPedidoCompra(entradaDto.ModeloEmailPedidoCompra.Morfar())
                .SetarSequenciaMovimentacaoPedidoCompra(entradaDto.SequenciaMovimentacaoPedidoCompra.Morfar())
                .SetarOrientacaoDanfeEntrada(entradaDto.OrientacaoDanfe.Morfar())
                .SetarCfopPadraoEntradaAjusteMercadoria(entradaDto.CfopPadraoEntradaAjusteMercadoria.Morfar())
                .SetarCfopPadraoEntrada(entradaDto.CfopPadraoEntrada.Morfar())
                .SetarAdicionarObservacaoProdutoServicoNaObservacaoDoItemEntrada(entradaDto.AdicionarObservacaoProdutoServicoNaObservacaoDoItemEntrada.Morfar())
                .SetarNaturezaOperacaoPadraoEntrada(entradaDto.NaturezaOperacaoPadraoEntrada.Morfar())
                .SetarNaturezaOperacaoPadraoCompra(entradaDto.NaturezaOperacaoPadraoCompra.Morfar())
                .SetarModalidadeFretePadraoEntrada(entradaDto.ModalidadeFretePadrao.Morfar())
                .SetarAdicionarTotaisPisCofinsObservacaoNFe(entradaDto.AdicionarTotaisPisCofinsObservacaoNFe.Morfar())
                .SetarAtualizarCestNcmImportarXml(entradaDto.AtualizarCestNcmImportarXml.Morfar())
                .SetarValidarDestinarioImportarXml(entradaDto.ValidarDestinatarioImportarXml.Morfar())
                .SetarAtualizarCodigoBarrasImportarXml(entradaDto.AtualizarCodigoBarrasImportarXml.Morfar())
                .SetarUsarCodigoFornecedorImportarXml(entradaDto.UsarCodigoFornecedorImportacaoXml.Morfar())
                .SetarTributacaoFederalPadrao(entradaDto.TributacaoFederalPadrao.Morfar())
                .SetarTributacaoEstadualPadrao(entradaDto.TributacaoEstadualPadrao.Morfar())
                .SetarTributacaoIbsCbsPadrao(entradaDto.TributacaoIbsCbsPadrao.Morfar())
                .SetarUsarPrecoCustoComoPrecoVendaImportacaoXml(entradaDto.UsarPrecoCustoComoPrecoVendaImportacaoXml.Morfar())
                .SetarObservacaoPadraoEntrada(entradaDto.ObservacaoPadrao.Morfar())
                .SetarUtilizarDataEntradaSaidaDoXml(entradaDto.UtilizarDataEntradaSaidaDoXml.Morfar())
                .SetarModeloMensagemPedidoCompra(entradaDto.ModeloMensagemPedidoCompra.Morfar())
                .SetarUtilizarRelacaoPisCofins(entradaDto.UtilizarRelacaoPisCofins.Morfar())
                .SetarContaEntradaPadrao(entradaDto.ContaPadrao.Morfar())
                .SetarCustoBaseFormacaoPrecoVenda(entradaDto.CustoBaseFormacaoPrecoVenda.Morfar())
                .SetarSequenciaMovimentacaoCotacao(entradaDto.SequenciaMovimentacaoCotacao.Morfar())
                .SetarModeloEmailCotacao(entradaDto.ModeloEmailCotacao.Morfar())
                .SetarModeloMensagemCotacao(entradaDto.ModeloMensagemCotacao.Morfar())
                .SetarDiasValidadePadraoCotacao(entradaDto.DiasValidadePadraoCotacao.Morfar())
                .SetarConsiderarFreteNaApuracaoCotacao(entradaDto.ConsiderarFreteNaApuracaoCotacao.Morfar())
                .SetarConsiderarOutrosCustosNaApuracaoCotacao(entradaDto.ConsiderarOutrosCustosNaApuracaoCotacao.Morfar())
                .SetarConsiderarPrazoPagamentoNaApuracaoCotacao(entradaDto.ConsiderarPrazoPagamentoNaApuracaoCotacao.Morfar())
                .SetarTaxaJurosMensalApuracaoCotacao(entradaDto.TaxaJurosMensalApuracaoCotacao.Morfar())
                .SetarPercentualToleranciaEmpateCotacao(entradaDto.PercentualToleranciaEmpateCotacao.Morfar())
                .SetarPrimeiroCriterioDesempateCotacao(entradaDto.PrimeiroCriterioDesempateCotacao.Morfar())
                .SetarSegundoCriterioDesempateCotacao(entradaDto.SegundoCriterioDesempateCotacao.Morfar())
                .SetarTerceiroCriterioDesempateCotacao(entradaDto.TerceiroCriterioDesempateCotacao.Morfar())
                .Criar<Entrada>();
        }
    }
}
