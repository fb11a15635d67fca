using System.Linq;
using MelriRa.Application.Core.Projections.MovimentacoesProjection.PessoasHistorico;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Entradas;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    public static partial class MovimentacaoProjection
    {
        public static MovimentacaoDto ProjectedAsDto(this Movimentacao movimentacao)
        {
            // A null input gives a new MovimentacaoDtoNull, so callers always get an object back;
            // none of the later steps, EntityProjection included, run in that case.
            if (HelperObject.IsNull(movimentacao))
                return new MovimentacaoDtoNull();

            // Several DTO members take their values from domain members with other names:
            // TotalDescontoServicos comes from TotalDescontosServicos, and TotalOutrasDespesas
            // comes from TotalOutrasDespesasAplicado. Pessoa, Empresa, Itens, Historicos, Situacao
            // and SituacoesDisponiveis go through their own projection extensions. TemServicos is
            // true if at least one item's ProdutoServico.Tipo is Servico, so items [Produto,
            // Servico] give true and an empty Itens gives false. IsMovimentacaoEfetivacaoSaida
            // needs both Is checks to pass.
            var movimentacaoDto = new MovimentacaoDto
            {
                Tipo = movimentacao.Tipo,
                Numero = movimentacao.Numero,
                DataHoraEmissao = movimentacao.DataHoraEmissao,
                Pessoa = movimentacao.Pessoa.ProjectedPessoaHistoricoAsDto(),
                Empresa = movimentacao.Empresa.ProjectedPessoaHistoricoAsDto(),
                Itens = movimentacao.Itens.ProjectedAsCollectionDto(),
                Historicos = movimentacao.Historicos.ProjectAsCollectionDto(),
                Situacao = movimentacao.Situacao.ProjectedAsDto(),
                TotalProdutos = movimentacao.TotalProdutos,
                TotalLiquidoServicos = movimentacao.TotalLiquidoServicos,
                TotalLiquidoProdutos = movimentacao.TotalLiquidoProdutos,
                TotalDescontoServicos = movimentacao.TotalDescontosServicos,
                TotalDescontoProdutos = movimentacao.TotalDescontosProdutos,
                TotalServicos = movimentacao.TotalServicos,
                TotalOutrasDespesas = movimentacao.TotalOutrasDespesasAplicado,
                TotalDescontoAplicado = movimentacao.TotalDescontoAplicado,
                TotalDescontoAplicadoProporcionalDigitado = movimentacao.TotalDescontoAplicadoProporcionalDigitado,
                Total = movimentacao.Total,
                CalculadoPeloSistema = movimentacao.CalculadoPeloSistema,
                OpcoesSituacao = movimentacao.SituacoesDisponiveis.ProjectedAsCollectionDto(),
                TotalFinanceiro = movimentacao.TotalFinanceiro,
                TemServicos = movimentacao.Itens.Any(x => x.ProdutoServico.Tipo == TipoProdutoServico.Servico),
                TemDecomposicao = movimentacao.Itens.Any(x => x.ProdutoServico.Tipo == TipoProdutoServico.Decomposicao),
                IsMovimentacaoEfetivacaoSaida = movimentacao.Is<IMovimentacaoEfetivacao>() && movimentacao.Is<IMovimentacaoSaida>(),
                OrigemMobile = movimentacao.OrigemMobile,
                OrigemPedirMenu = movimentacao.OrigemPedirMenu
            };
            //Documento Auxiliar
            movimentacao.ToDo<PreVenda>(mv => movimentacaoDto
                .WithValueOf(mv)
                .As<MovimentacaoPreVendaDto, PreVendaProjection>());

            movimentacao.ToDo<DocumentoAuxiliar>(mv => movimentacaoDto
                .WithValueOf(mv)
                .As<MovimentacaoDocumentoAuxiliarDto, DocumentoAuxiliarProjection>());

            movimentacao.ToDo<DocumentoAuxiliarPrevisao>(mv => movimentacaoDto
                .WithValueOf(mv)
                .As<MovimentacaoDocumentoAuxiliarPrevisaoDto, DocumentoAuxiliarPrevisaoProjection>());

            movimentacao.ToDo<IMovimentacaoFormaPagamento>(mv => movimentacaoDto
                .WithValueOf(mv)
                .As<MovimentacaoDocumentoAuxiliarPrazoDto, MovimentacaoDocumentoAuxiliarPrazoProjection>());

            movimentacao.ToDo<Orcamento>(mv => movimentacaoDto
                .WithValueOf(mv)
                .As<MovimentacaoOrcamentoDto, OrcamentoProjection>());

            movimentacao.ToDo<DocumentoAuxiliarVendaBase>(mv => movimentacaoDto
                .WithValueOf(mv)
                .As<MovimentacaoDocumentoAuxiliarVendaBaseDto, DocumentoAuxiliarVendaBaseProjection>());

            movimentacao.ToDo<DocumentoAuxiliarVendaDelivery>(mv => movimentacaoDto
                .WithValueOf(mv)
                .As<MovimentacaoDocumentoAuxiliarVendaDeliveryDto, DocumentoAuxiliarVendaDeliveryProjection>());

            movimentacao.ToDo<DocumentoAuxiliarVendaOrdemServico>(mv => movimentacaoDto
                .WithValueOf(mv)
                .As<MovimentacaoDocumentoAuxiliarVendaOrdemServicoDto, DocumentoAuxiliarVendaOrdemServicoProjection>());

            movimentacao.ToDo<DocumentoFiscal>(mv => movimentacaoDto
                .WithValueOf(mv)
                .As<MovimentacaoDocumentoFiscalDto, DocumentoFiscalProjection>());

            movimentacao.ToDo<IMovimentacaoVolume>(mv => movimentacaoDto
                .WithValueOf(mv)
                .As<MovimentacaoVolumeDto, MovimentacaoVolumeProjection>());

            movimentacao.ToDo<NotaFiscal>(mv => movimentacaoDto
                .WithValueOf(mv)
                .As<MovimentacaoNotaFiscalDto, NotaFiscalProjection>());

            movimentacao.ToDo<NotaFiscalCompra>(mv => movimentacaoDto
                .WithValueOf(mv)
                .As<MovimentacaoNotaFiscalCompraDto, NotaFiscalCompraProjection>());

            movimentacao.ToDo<NotaFiscalEletronicaEntrada>(mv => movimentacaoDto
                .WithValueOf(mv)
                .As<MovimentacaoNotaFiscalEletronicaEntradaDto, NotaFiscalEletronicaEntradaProjection>());

            movimentacao.ToDo<DocumentoFiscalEletronico>(mv => movimentacaoDto
                .WithValueOf(mv)
                .As<MovimentacaoDocumentoFiscalEletronicoDto, DocumentoFiscalEletronicoProjection>());

            movimentacao.ToDo<IMovimentacaoIndicadorOperacaoConsumidorFinal>(mv => movimentacaoDto
                .WithValueOf(mv)
                .As<MovimentacaoIndicadorOperacaoConsumidorFinalDto, MovimentacaoIndicadorOperacaoConsumidorFinalProjection>());

            movimentacao.ToDo<IMovimentacaoIndicadorPresencaComprador>(mv => movimentacaoDto
            .WithValueOf(mv)
            .As<MovimentacaoIndicadorPresencaCompradorDto, MovimentacaoIndicadorPresencaCompradorProjection>());

            movimentacao.ToDo<IMovimentacaoPagamentoRecebimento>(mv => movimentacaoDto
            .WithValueOf(mv)
            .As<MovimentacaoPagamentoRecebimentoDto, MovimentacaoPagamentoRecebimentoProjection>());
                        
            movimentacao.ToDo<NotaFiscalEletronicaSaida>(mv => movimentacaoDto
                .WithValueOf(mv)
                .As<MovimentacaoNotaFiscalEletronicaSaidaDto, NotaFiscalEletronicaSaidaProjection>());

            movimentacao.ToDo<NotaFiscalEletronicaSaidaExportacao>(mv => movimentacaoDto
                .WithValueOf(mv)
                .As<MovimentacaoNotaFiscalEletronicaSaidaExportacaoDto, NotaFiscalEletronicaSaidaExportacaoProjection>());

            movimentacao.ToDo<NotaFiscalServico>(mv => movimentacaoDto
                .WithValueOf(mv)
                .As<MovimentacaoNotaFiscalServicoDto, NotaFiscalServicoProjection>());

            movimentacao.ToDo<CupomFiscalEletronico>(mv => movimentacaoDto
                .WithValueOf(mv)
                .As<CupomFiscalEletronicoDto, CupomFiscalEletronicoProjection>());

            movimentacao.ToDo<NotaFiscalManual>(mv => movimentacaoDto
                .WithValueOf(mv)
                .As<MovimentacaoNotaFiscalManualDto, NotaFiscalManualProjection>());

            movimentacao.ToDo<RegistroVenda>(mv => movimentacaoDto
                .WithValueOf(mv)
                .As<RegistroVendaDto, RegistroVendaProjection>());

            // IMovimentacaoEfetivacao is also one of the two types tested for
            // IsMovimentacaoEfetivacaoSaida in the initializer above, so a change to that
            // interface touches both places.
            movimentacao.ToDo<IMovimentacaoEfetivacao>(mv => movimentacaoDto
                .WithValueOf(mv)
                .As<MovimentacaoEfetivacaoDto, MovimentacaoEfetivacaoProjection>());

            movimentacao.ToDo<DocumentoAuxiliarVenda>(mv => movimentacaoDto
                .WithValueOf(mv)
                .As<MovimentacaoDocumentoAuxiliarVendaDto, DocumentoAuxiliarVendaProjection>());

            movimentacao.ToDo<IMovimentacaoPedidoMobile>(mv => movimentacaoDto
                .WithValueOf(mv)
                .As<MovimentacaoPedidoMobileDto, MovimentacaoPedidoMobileProjection>());

            movimentacao.ToDo<NotaFiscalConsumidorEletronica>(mv => movimentacaoDto
                .WithValueOf(mv)
                .As<MovimentacaoNotaFiscalConsumidorEletronicaDto, MovimentacaoNotaFiscalConsumidorEletronicaProjection>());

            movimentacao.ToDo<IMovimentacaoPagamento>(mv => movimentacaoDto
                .WithValueOf(mv)
                .As<MovimentacaoPagamentoDto, MovimentacaoPagamentoProjection>());

            movimentacao.ToDo<NotaFiscalEletronica>(mv => movimentacaoDto
                .WithValueOf(mv)
                .As<MovimentacaoNotaFiscalEletronicaDto, MovimentacaoNotaFiscalEletronicaProjection>());

            movimentacao.ToDo<IMovimentacaoItensPagamentos>(mv => movimentacaoDto
                .WithValueOf(mv)
                .As<MovimentacaoItensPagamentosDto, MovimentacaoItensPagamentosProjection>());

            // The explicit cast throws InvalidCastException at run time if
            // EntityProjection.ProjectedAsDto returns an object that is not a MovimentacaoDto.
            return (MovimentacaoDto)EntityProjection.ProjectedAsDto(movimentacaoDto, movimentacao);
        }

        /// <summary>
        /// Maps each element through ProjectedAsDto. When the list from ToListEmptyWhenNull has no
        /// items, it returns a new List of MovimentacaoDtoNull, which the
        /// IEnumerable&lt;MovimentacaoDto&gt; return type accepts through covariance.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<MovimentacaoDto> ProjectedAsCollectionDto(this System.Collections.Generic.IEnumerable<Movimentacao> movimentacoes)
        {
            var movimentacoesLista = movimentacoes.ToListEmptyWhenNull();
            // The non-empty branch returns a deferred Select, so ProjectedAsDto runs again each
            // time the result is enumerated; only the source list is built up front.
            return movimentacoesLista.Any()
                ? movimentacoesLista.Select(ProjectedAsDto)
                : new System.Collections.Generic.List<MovimentacaoDtoNull>();
        }

        /// <summary>
        /// Builds a short DTO with only Id, Tipo, Numero, the person's name, emission date and
        /// Total. No EntityProjection step runs, unlike the full mapping.
        /// </summary>
        public static ResumoMovimentacaoDto ProjectedAsResumoDto(this Movimentacao movimentacao)
        {
            if (HelperObject.IsNull(movimentacao))
                return new ResumoMovimentacaoDtoNull();

            // Id is read through a cast to EntityBase and converted with ToStringEmptyWhenDefault.
            // NomePessoa is read through Pessoa.Nome and passed through ToStringEmptyWhenNull.
            var resumoMovimentacaoDto = new ResumoMovimentacaoDto
            {
                Id = ((EntityBase)movimentacao).Id.ToStringEmptyWhenDefault(),
                Tipo = movimentacao.Tipo,
                Numero = movimentacao.Numero,
                NomePessoa = movimentacao.Pessoa.Nome.ToStringEmptyWhenNull(),
                DataHoraEmissao = movimentacao.DataHoraEmissao,
                Total = movimentacao.Total
            };

            return resumoMovimentacaoDto;
        }

        /// <summary>
        /// Works the same way as ProjectedAsCollectionDto but maps each element through
        /// ProjectedAsResumoDto. It falls back to an empty List of ResumoMovimentacaoDtoNull, and
        /// the Select is again deferred.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<ResumoMovimentacaoDto> ProjectedAsResumoCollectionDto(this System.Collections.Generic.IEnumerable<Movimentacao> movimentacoes)
        {
            var movimentacoesLista = movimentacoes.ToListEmptyWhenNull();
            return movimentacoesLista.Any()
                ? movimentacoesLista.Select(ProjectedAsResumoDto)
                : new System.Collections.Generic.List<ResumoMovimentacaoDtoNull>();
        }

        /// <summary>
        /// Follows the same list-then-Any pattern with ProjectedAsGestaoEmpresarialDto as the
        /// mapping. Unlike the other two collection methods, its empty result is a List of the base
        /// MovimentacaoGestaoEmpresarialDto type, not of a "Null" subtype.
        /// </summary>
        public static System.Collections.Generic.IEnumerable<MovimentacaoGestaoEmpresarialDto> ProjectedAsGestaoEmpresarialCollectionDto(this System.Collections.Generic.IEnumerable<Movimentacao> movimentacoes)
        {
            var movimentacoesLista = movimentacoes.ToListEmptyWhenNull();
            return movimentacoesLista.Any()
                ? movimentacoesLista.Select(ProjectedAsGestaoEmpresarialDto)
                : new System.Collections.Generic.List<MovimentacaoGestaoEmpresarialDto>();
        }
    }
}
