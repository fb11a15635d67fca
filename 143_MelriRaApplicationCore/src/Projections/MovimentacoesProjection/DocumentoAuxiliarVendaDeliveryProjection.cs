/*
 * Converts delivery data between DTOs and domain objects in both directions. The Morfar methods
 * build domain delivery items, deliveries and a delivery-type Movimentacao through fluent
 * factories: Init, a chain of setters, then Criar. The ProjectedAsDto methods copy domain
 * deliveries and items back into DTOs. Absent input is handled asymmetrically: the Morfar side
 * returns null for a null item or a DtoNull delivery or movement, while the projection side turns
 * a null domain object into a DtoNull instance. The collection variants wrap the single-object
 * methods in LINQ Select, so each element is converted only when the result is enumerated.
 */
using MelriRa.Application.Core.Projections.AuxiliaresProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.CadastrosProjection.TabelasPreco;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.Prioridades;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesEntrega;
using System.Collections.Generic;
using System.Linq;
using Factory = MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ItemEntregaDeliveryFactory>;
using FactoryEntregaDelivery = MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.DeliveryFactory>;
using FactoryMovimentacao = MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.MovimentacaoFactory>;
using FactoryModalidadeFrete = MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete.ModalidadeFreteFactory>;
using FactoryPagamentoRecebimento = MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.PagamentoRecebimentoFactory>;
using FactoryPrioridade = MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Infrastructure.Crosscutting.Model.Prioridades.PrioridadeFactory>;
using IModalidadeFrete = MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete.ModalidadeFrete;
using ModalidadesFrete = MelriRa.Infrastructure.Crosscutting.Model.ModalidadesFrete.ModalidadesFrete;
using IndicadoresPresencaComprador = MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.IndicadoresPresencaConsumidor.IndicadorPresencaCompradorFactory>;
using IndicadoresOperacaoConsumidorFinal = MelriRa.Infrastructure.Crosscutting.FluentFactory<MelriRa.Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal.IndicadorOperacaoConsumidorFinalFactory>;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection
{
    using static PessoasHistorico.PessoaHistoricoProjection;
    using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Configuracoes;

    public static class DocumentoAuxiliarVendaDeliveryProjection
    {
        #region ItemEntrega

        /// <summary>
        /// Maps a delivery item DTO onto a domain item through the item factory, one setter per DTO
        /// field. Adicionais are converted by ItemMesaContaAdicionalProjection before being
        /// attached. A null DTO yields null rather than an empty item.
        /// </summary>
        public static ItemEntregaDelivery Morfar(this ItemEntregaDeliveryDto itemDto)
        {
            if (itemDto == null)
                return null;

            var item = Factory.Init()
                .SetarObservacao(itemDto.Observacao)
                .SetarCodigoInterno(itemDto.CodigoInterno)
                .SetarDescricao(itemDto.Descricao)
                .SetarPreco(itemDto.Preco)
                .SetarQuantidade(itemDto.Quantidade)
                .SetarTotal(itemDto.Total)
                .SetarTotalDescontoItem(itemDto.TotalDescontoItem)
                .SetarTotalOutrasDespesasItem(itemDto.TotalOutrasDespesasItem)
                .SetarCancelado(itemDto.Cancelado)
                .ComAdicionais(ItemMesaContaAdicionalProjection.MorfarCollection(itemDto.Adicionais))
                .ComImpressoraReferencia(itemDto.ImpressoraReferencia)
                .Criar();

            return item;
        }

        /// <summary>
        /// Select is deferred, so Morfar runs for each element only when the result is enumerated.
        /// A null element that reaches Morfar becomes a null item.
        /// </summary>
        public static IEnumerable<ItemEntregaDelivery> MorfarCollection(this IEnumerable<ItemEntregaDeliveryDto> itensDto)
        {
            var itensDtoTmp = itensDto.ToListEmptyWhenNull();

            return itensDtoTmp?.Select(Morfar);
        }

        #endregion

        #region EntregaDelivery

        /// <summary>
        /// Builds a domain EntregaDelivery from its DTO. The owning company comes from the
        /// empresaReferencia argument, not from a DTO field. A DTO of the null-object type
        /// EntregaDeliveryDtoNull yields null.
        /// </summary>
        public static EntregaDelivery Morfar(this EntregaDeliveryDto entregaDeliveryDto, string empresaReferencia)
        {
            if (entregaDeliveryDto.Is<EntregaDeliveryDtoNull>())
                return null;

            return FactoryEntregaDelivery.Init()
                   .SetarMovimentacaoReferencia(entregaDeliveryDto.MovimentacaoReferencia)
                   .SetarNumero(entregaDeliveryDto.Numero)
                   .SetarDataHoraEmissao(entregaDeliveryDto.DataHoraEmissao)
                   .SetarDataHoraEntrega(entregaDeliveryDto.DataHoraEntrega)
                   .SetarDataHoraSaida(entregaDeliveryDto.DataHoraSaida)
                   .SetarNome(entregaDeliveryDto.Nome)
                   .SetarEndereco(entregaDeliveryDto.Endereco.Morfar(false))
                   .SetarTelefone(entregaDeliveryDto.Telefone)
                   .SetarEntregador(entregaDeliveryDto.Entregador.IsExactlyObject<Application.Main.Dto.Cadastros.Pessoas.PessoaDtoNull>() ? null : entregaDeliveryDto.Entregador.Morfar(false))
                   .SetarObservacao(entregaDeliveryDto.Observacao)
                   .SetarPrioridade(FactoryPrioridade.Init().Criar(entregaDeliveryDto.Prioridade.Codigo))
                   .SetarSituacaoEntrega(entregaDeliveryDto.SituacaoEntrega.Codigo)
                   .SetarTotal(entregaDeliveryDto.Total)
                   .SetarTotalDesconto(entregaDeliveryDto.TotalDesconto)
                   .SetarTotalOutrasDespesas(entregaDeliveryDto.TotalOutrasDespesas)
                   .SetarTotalAdicionais(entregaDeliveryDto.TotalAdicionais)
                   .SetarTotalFrete(entregaDeliveryDto.TotalFrete)
                   .SetarValorParaCalculoTroco(entregaDeliveryDto.ValorParaCalculoTroco)
                   .SetarDescricaoTipoPagamentoDelivery(entregaDeliveryDto.DescricaoTipoPagamentoDelivery)
                   .SetarVendedor(entregaDeliveryDto.VendedorResponsavel.Morfar(false))
                   .SetarMesaContaReferencia(entregaDeliveryDto.MesaContaReferencia)
                   .SetarItens(MorfarCollection(entregaDeliveryDto.ItensDelivery))
                   .SetarEmpresaReferencia(empresaReferencia)
                   .SetarDataHoraEntregaRetirada(entregaDeliveryDto.DataHoraEntregaRetirada)
                   .SetarAtivo(true)
                   .SetarId(entregaDeliveryDto.Id)
                   .SetarVersao(entregaDeliveryDto.Versao)
                   .Criar();
        }

        #endregion

        #region ProjectedAsDto

        #region Itens

        /// <summary>
        /// Unlike Morfar, a null item gives an ItemEntregaDeliveryDtoNull instance, so callers
        /// receive a null object instead of null.
        /// </summary>
        public static ItemEntregaDeliveryDto ProjectedAsDto(this ItemEntregaDelivery itemEntrega)
        {
            if (itemEntrega == null)
                return new ItemEntregaDeliveryDtoNull();

            return new ItemEntregaDeliveryDto
            {
                Total = itemEntrega.Total,
                TotalDescontoItem = itemEntrega.TotalDescontoItem,
                TotalOutrasDespesasItem = itemEntrega.TotalOutrasDespesasItem,
                Preco = itemEntrega.Preco,
                Observacao = itemEntrega.Observacao,
                Quantidade = itemEntrega.Quantidade,
                CodigoInterno = itemEntrega.CodigoInterno,
                Descricao = itemEntrega.Descricao,
                Cancelado = itemEntrega.Cancelado,
                Adicionais = ItemMesaContaAdicionalProjection.ProjectedAsCollectionDto(itemEntrega.Adicionais),
                ImpressoraReferencia = itemEntrega.ImpressoraReferencia.ToStringEmptyWhenNull()
            };
        }

        public static IEnumerable<ItemEntregaDeliveryDto> ProjectedAsCollectionDto(this IEnumerable<ItemEntregaDelivery> itens)
        {
            // A null source gives a new empty list. Otherwise each item is projected lazily, and
            // null elements become ItemEntregaDeliveryDtoNull through ProjectedAsDto.
            return itens?.Select(ProjectedAsDto) ?? new List<ItemEntregaDeliveryDto>();
        }

        #endregion

        #region EntregaDelivery

        /// <summary>
        /// Copies a domain delivery into its DTO, partly in the initializer and partly through
        /// later assignments. A null delivery gives an EntregaDeliveryDtoNull instance. Address,
        /// priority, deliverer, seller and items are projected by their own ProjectedAsDto methods.
        /// </summary>
        public static EntregaDeliveryDto ProjectedAsDto(this Domain.Main.Aggregates.MovimentacoesAgg.Saidas.EntregaDelivery entrega)
        {
            if (entrega == null)
                return new EntregaDeliveryDtoNull();

            var dtoEntrega = new EntregaDeliveryDto()
            {
                Nome = entrega.NomeCliente,
                Endereco = entrega.Endereco.ProjectedAsDto(),
                Telefone = entrega.Telefone,
                Prioridade = entrega.Prioridade.ProjectedAsDto(),
                Entregador = entrega.Entregador.ProjectedAsDto(),
                DataHoraEmissao = entrega.DataHoraEmissao,
                DataHoraEntrega = entrega.DataHoraEntrega,
                DataInclusao = entrega.DataInclusao
            };

            // The domain keeps the situation only as a code, so the matching situation object is
            // looked up in SituacoesEntrega.Dados. If no entry has that code, AguardandoEntregaDto
            // is used; for example, a code absent from Dados is reported as AguardandoEntregaDto
            // instead of null.
            var situacaoEntregaTmp =
                SituacoesEntrega.Dados.FirstOrDefault(x => x.Codigo == entrega.SituacaoEntrega) ??
                new AguardandoEntregaDto();

            dtoEntrega.SituacaoEntrega = situacaoEntregaTmp;

            dtoEntrega.DataHoraSaida = entrega.DataHoraSaida;
            dtoEntrega.Numero = entrega.Numero;
            dtoEntrega.Observacao = entrega.Observacao;
            dtoEntrega.Versao = entrega.Versao;
            // The domain Id is turned into a string for the DTO; Morfar passes the DTO Id straight
            // back to SetarId.
            dtoEntrega.Id = entrega.Id.ToString();
            dtoEntrega.ItensDelivery = entrega.ItensDelivery.ProjectedAsCollectionDto();
            dtoEntrega.VendedorResponsavel = entrega.VendedorResponsavel.ProjectedAsDto();
            dtoEntrega.Total = entrega.Total;
            dtoEntrega.TotalDesconto = entrega.TotalDesconto;
            dtoEntrega.TotalOutrasDespesas = entrega.TotalOutrasDespesas;
            dtoEntrega.TotalAdicionais = entrega.TotalAdicionais;
            dtoEntrega.TotalFrete = entrega.TotalFrete;
            dtoEntrega.MesaContaReferencia = entrega.MesaContaReferencia;
            dtoEntrega.ValorParaCalculoTroco = entrega.ValorParaCalculoTroco;
            // ToStringEmptyWhenNull gives empty text here in place of null. MotivoCancelamento and
            // DataHoraCancelamento are only projected outward; Morfar has no setter call for them.
            dtoEntrega.DescricaoTipoPagamentoDelivery = entrega.DescricaoTipoPagamentoDelivery.ToStringEmptyWhenNull();
            dtoEntrega.MotivoCancelamento = entrega.MotivoCancelamento.ToStringEmptyWhenNull();
            dtoEntrega.DataHoraCancelamento = entrega.DataHoraCancelamento;
            dtoEntrega.DataHoraEntregaRetirada = entrega.DataHoraEntregaRetirada;

            return dtoEntrega;
        }

        public static IEnumerable<EntregaDeliveryDto> ProjectedAsCollectionDto(this IEnumerable<Domain.Main.Aggregates.MovimentacoesAgg.Saidas.EntregaDelivery> entregas)
        {
            // Follows the same contract as the item collection: null gives an empty list,
            // otherwise a deferred Select.
            return entregas?.Select(ProjectedAsDto) ?? new List<EntregaDeliveryDto>();
        }

        #endregion

        #endregion

        #region DocumentoAuxiliaVendaDelivery

        /// <summary>
        /// Builds a delivery-type Movimentacao from a general movement DTO for the user
        /// nomeUsuario. A MovimentacaoDtoNull returns null before configuracao is touched. Any
        /// other input reads configuracao.Financeiro, so configuracao must be non-null in that
        /// case.
        /// </summary>
        public static Movimentacao MorfarDocumentoAuxiliarVendaDelivery(this MovimentacaoDto movimentacaoDto, string nomeUsuario, Configuracao configuracao)
        {
            if (movimentacaoDto.Is<MovimentacaoDtoNull>())
                return null;

            // Installments come first, built from the DTO's payment entries with the emission
            // date, person, company, user name and financial settings. They are then wrapped into
            // a single PagamentoRecebimento below.
            var parcelasRecebimento = movimentacaoDto.PagamentosRecebimentos.MorfarParcelaRecebimentoAguardandoCollection(movimentacaoDto.DataHoraEmissao, movimentacaoDto.Pessoa, movimentacaoDto.Empresa, nomeUsuario, configuracao.Financeiro);

            //PessoaHistorico
            var pessoaHistorico = movimentacaoDto.Pessoa.MorfarPessoaHistorico();

            //EmpresaHistorico
            var empresaHistorico = movimentacaoDto.Empresa.MorfarPessoaHistorico();

            var pagamentoRecebimento = FactoryPagamentoRecebimento.Init().SetarParcelas(parcelasRecebimento)
                                                                  .Criar();

            // The freight mode is created from the DTO's mode code and carries TotalFrete as its
            // value.
            var modalidadeFrete = FactoryModalidadeFrete.Init()
                                                        .SetarValor(movimentacaoDto.TotalFrete)
                                                        .Criar(movimentacaoDto.ModalidadeFrete.Codigo);

            // Tipo is fixed to EntregaDelivery whatever the DTO holds, while Ativo, Id and Versao
            // are copied from the DTO.
            return FactoryMovimentacao.Init()
                                      .SetarNomeUsuario(nomeUsuario)
                                      .SetarTipo(TipoMovimentacao.EntregaDelivery)
                                      .SetarEntregador(movimentacaoDto.Entregador.MorfarPessoaHistorico())
                                      .SetarSituacaoEntrega(movimentacaoDto.SituacaoEntrega.Codigo)
                                      .SetarNumero(movimentacaoDto.Numero)
                                      .SetarDadosAdicionais(movimentacaoDto.DadosAdicionais)
                                      .SetarDataHoraEmissao(movimentacaoDto.DataHoraEmissao)
                                      .SetarDataHoraPrevisao(movimentacaoDto.DataHoraPrevisao)
                                      .SetarEmpresa(empresaHistorico)
                                      .SetarPrioridade(FactoryPrioridade.Init().Criar(movimentacaoDto.Prioridade.Codigo))
                                      .SetarPessoa(pessoaHistorico)
                                      .SetarObservacao(movimentacaoDto.Observacao)
                                      .SetarPagamentoRecebimento(pagamentoRecebimento)
                                      .SetarTotalDescontoAplicado(movimentacaoDto.TotalDescontoAplicado)
                                      .SetarModalidadeFrete(modalidadeFrete)
                                      .SetarTotalOutrasDespesas(movimentacaoDto.TotalOutrasDespesas)
                                      .SetarTotalSeguro(movimentacaoDto.TotalSeguro)
                                      .SetarAtivo(movimentacaoDto.Ativo)
                                      .SetarId(movimentacaoDto.Id)
                                      .SetarVersao(movimentacaoDto.Versao)
                                      .SetarDataHoraEntradaSaida(movimentacaoDto.DataHoraEntradaSaida)
                                      .SetarDataPrevisaoEntrega(movimentacaoDto.DataPrevisaoEntrega)
                                      .SetarDataHoraEntrega(movimentacaoDto.DataHoraEntrega)
                                      .AdicionarItens(ItemProjection.MorfarCollection(movimentacaoDto.Itens).ToArray())
                                      .SetarTransportadora(movimentacaoDto.Transportadora.MorfarPessoaHistorico())
                                      .SetarVendedor(movimentacaoDto.VendedorResponsavel.MorfarPessoaHistorico())
                                      .SetarTabelaPreco(movimentacaoDto.TabelaPreco.Morfar(null))
                                      .SetarValorParaCalculoTroco(movimentacaoDto.ValorParaCalculoTroco)
                                      .SetarDescricaoTipoPagamentoDelivery(movimentacaoDto.DescricaoTipoPagamentoDelivery)
                                      .SetarAutorizacoes(movimentacaoDto.Autorizacoes.MorfarCollection())
                                      .SetarIndicadorPresencaComprador(IndicadoresPresencaComprador.Init()
                                                                                .Criar(movimentacaoDto.IndicadorPresencaComprador.Codigo))
                                      .SetarIndicadorOperacaoConsumidorFinal(IndicadoresOperacaoConsumidorFinal.Init()
                                                                                        .Criar(movimentacaoDto.IndicadorOperacao.Codigo))
                                      .Criar();
        }

        #endregion

        #region ItemDelivery

        /// <summary>
        /// Converts a general movement item into a delivery item. Code and description are read
        /// from the nested ProdutoServico, which must be non-null on any non-null DTO.
        /// PrecoUnitario maps to Preco and TotalDesconto to TotalDescontoItem. Other expenses,
        /// additions and printer reference are not set, unlike Morfar for ItemEntregaDeliveryDto.
        /// </summary>
        public static ItemEntregaDelivery MorfarItemDelivery(this ItemDto itemDto)
        {
            if (itemDto == null)
                return null;

            var item = Factory.Init()
                              .SetarObservacao(itemDto.Observacao)
                              .SetarCodigoInterno(itemDto.ProdutoServico.CodigoInterno)
                              .SetarDescricao(itemDto.ProdutoServico.Descricao)
                              .SetarPreco(itemDto.PrecoUnitario)
                              .SetarQuantidade(itemDto.Quantidade)
                              .SetarTotal(itemDto.Total)
                              .SetarTotalDescontoItem(itemDto.TotalDesconto)
                              .SetarCancelado(itemDto.Cancelado)
                              .Criar();

            return item;
        }

        public static IEnumerable<ItemEntregaDelivery> MorfarItemDeliveryCollection(this IEnumerable<ItemDto> itensDto)
        {
            var itensDtoTmp = itensDto.ToListEmptyWhenNull();

            // An empty list returns Enumerable.Empty at once. Otherwise items are converted lazily
            // by MorfarItemDelivery.
            if (!itensDtoTmp.Any()) return Enumerable.Empty<ItemEntregaDelivery>();

            return itensDtoTmp.Select(MorfarItemDelivery);
        }

        #endregion
    }
}
