/*
 * Converts restaurant table-account data between the domain model and the DTOs used by the API and
 * the mobile client, as extension methods that run in both directions. The Morfar methods turn
 * DTOs into domain objects through the fluent builders (Criar, then Com… setters, then Build),
 * always taking the company id from the caller. The ProjectedAs methods copy domain fields into
 * new DTOs and turn absent references and strings into empty strings. The collection variants wrap
 * the single-item methods in a deferred Select. Item DTOs for API and mobile clients also pass
 * through a further entity-aware ProjectedAsDto step before they are returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Restaurantes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Impressoras;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    /// <summary>
    /// Stateless extension methods, so callers can map whole sequences or single objects without
    /// any instance or setup.
    /// </summary>
    public static class RestauranteProjection
    {
        /// <summary>
        /// Maps each DTO with Morfar, all tagged with the same idEmpresa. There is no empty-list
        /// step here, and the result is a lazy Select, so the domain items are built only when the
        /// sequence is enumerated, and again on every enumeration.
        /// </summary>
        public static IEnumerable<ItemMesaConta> MorfarCollection(this IEnumerable<ItemMesaContaDto> itens, string idEmpresa)
        {
            return itens.Select((ItemMesaContaDto item) => item.Morfar(idEmpresa));
        }

        public static ItemMesaConta Morfar(this ItemMesaContaDto itemMesaContaDto, string idEmpresa)
        {
            // The builder gets the company from idEmpresa rather than from the DTO, so items are
            // always placed in the caller's company. Adicionais and ComponentesRemovidos are
            // nested DTO collections mapped by their own MorfarCollection overloads. ResumoPedido
            // goes through ToStringEmptyWhenNull before reaching the builder, while the other text
            // fields are passed as they are.
            return ItemMesaConta
                       .Criar()
                       .ComId(itemMesaContaDto.Id)
                       .ComProdutoServicoEmpresaReferencia(itemMesaContaDto.ProdutoServicoEmpresaReferencia)
                       .ComNumeroMesaConta(itemMesaContaDto.NumeroMesaConta)
                       .ComNumeroMesa(itemMesaContaDto.NumeroMesa)
                       .ComGarcomReferencia(itemMesaContaDto.GarcomReferencia)
                       .ComPessoaReferencia(itemMesaContaDto.PessoaId)
                       .ComPessoaCelular(itemMesaContaDto.PessoaCelular)
                       .ComPessoaNome(itemMesaContaDto.PessoaNome)
                       .ComPessoaCpf(itemMesaContaDto.PessoaCpf)
                       .ComPercentualComissao(itemMesaContaDto.PercentualComissao)
                       .ComQuantidade(itemMesaContaDto.Quantidade)
                       .ComObservacoes(itemMesaContaDto.Observacoes)
                       .ComImpresso(itemMesaContaDto.Impresso)
                       .ComCancelado(itemMesaContaDto.Cancelado)
                       .ComDataHora(itemMesaContaDto.DataHora)
                       .ComNumeroMesaContaOrigem(itemMesaContaDto.NumeroMesaContaOrigem)
                       .ComDescricao(itemMesaContaDto.Descricao)
                       .ComImpressoraReferencia(itemMesaContaDto.ImpressoraReferencia)
                       .ComImpressoraProdutoReferencia(itemMesaContaDto.ImpressoraProdutoReferencia)
                       .ComEmpresaReferencia(idEmpresa)
                       .ComCodigo(itemMesaContaDto.Codigo)
                       .ComUnidade(itemMesaContaDto.Unidade)
                       .ComValorUnitario(itemMesaContaDto.ValorUnitario)
                       .ComSituacaoMesaConta(itemMesaContaDto.Situacao)
                       .ComGeradoItemPedido(itemMesaContaDto.GeradoItemPedido)
                       .ComAdicionais(itemMesaContaDto.Adicionais.MorfarCollection())
                       .ComDelivery(itemMesaContaDto.CriadoPeloDelivery)
                       .ComDataHoraEntregaRetirada(itemMesaContaDto.DataHoraEntregaRetirada)
                       .ComComponentesRemovidos(itemMesaContaDto.ComponentesRemovidos.MorfarCollection())
                       .ComDepartamentoReferencia(itemMesaContaDto.DepartamentoReferencia)
                       .ComPessoaTabelaPrecoReferencia(itemMesaContaDto.PessoaTabelaPrecoReferencia)
                       .ComPessoaTabelaPrecoDescricao(itemMesaContaDto.PessoaTabelaPrecoDescricao)
                       .ComTituloAutoAtendimento(itemMesaContaDto.TituloAutoAtendimento)
                       .ComFrete(itemMesaContaDto.Frete)
                       .ComItemBase(itemMesaContaDto.ItemBase)
                       .ComNomeUsuarioAutorizouCancelamento(itemMesaContaDto.NomeUsuarioAutorizouCancelamento)
                       .ComResumoPedido(itemMesaContaDto.ResumoPedido.ToStringEmptyWhenNull())
                       .ComDescontoPedirMenu(itemMesaContaDto.DescontoPedirMenu)
                       .Build();
        }

        /// <summary>
        /// The projection is skipped for an empty list, which returns Enumerable.Empty. Otherwise
        /// the per-item ProjectedAsDto runs lazily as the caller enumerates.
        /// </summary>
        public static IEnumerable<ItemMesaContaDto> ProjectedAsCollectionDto(this IEnumerable<ItemMesaConta> itens)
        {
            // The input is collected into a list once, so the Any check and the later Select work
            // on the same elements and do not enumerate the source twice.
            var itensList = itens.ToListEmptyWhenNull();
            if (!itensList.Any()) return Enumerable.Empty<ItemMesaContaDto>();

            return itensList.Select(item => item.ProjectedAsDto());
        }

        /// <summary>
        /// Projects the full set of fields to an ItemMesaContaDto. The only conversion is reference
        /// and optional text fields to strings. Values such as quantities, prices, flags and the
        /// Situacao enum are copied as they are.
        /// </summary>
        public static ItemMesaContaDto ProjectedAsDto(this ItemMesaConta itemMesaConta)
        {
            // Id-like references use ToStringEmptyWhenDefault and free-text fields use
            // ToStringEmptyWhenNull, so the client receives strings for them instead of nulls.
            // Cer, Coo and NumeroSequencialEcf are copied here, but Morfar does not read them
            // back.
            var itemMesaContasDto = new ItemMesaContaDto
            {
                Descricao = itemMesaConta.Descricao,
                Codigo = itemMesaConta.Codigo,
                DataHora = itemMesaConta.DataHora,
                Observacoes = itemMesaConta.Observacoes.ToListEmptyWhenNull(),
                PessoaId = itemMesaConta.PessoaReferencia.ToStringEmptyWhenDefault(),
                PessoaCelular = itemMesaConta.PessoaCelular.ToStringEmptyWhenNull(),
                PessoaNome = itemMesaConta.PessoaNome.ToStringEmptyWhenNull(),
                PessoaCpf = itemMesaConta.PessoaCpf.ToStringEmptyWhenNull(),
                GarcomReferencia = itemMesaConta.GarcomReferencia.ToStringEmptyWhenDefault(),
                PercentualComissao = itemMesaConta.PercentualComissao,
                ValorComissao = itemMesaConta.ValorComissao,
                Impresso = itemMesaConta.Impresso,
                NumeroMesaConta = itemMesaConta.NumeroMesaConta,
                NumeroMesa = itemMesaConta.NumeroMesa,
                NumeroMesaContaOrigem = itemMesaConta.NumeroMesaContaOrigem,
                ImpressoraReferencia = itemMesaConta.ImpressoraReferencia.ToStringEmptyWhenDefault(),
                ImpressoraProdutoReferencia = itemMesaConta.ImpressoraProdutoReferencia.ToStringEmptyWhenDefault(),
                ProdutoServicoEmpresaReferencia = itemMesaConta.ProdutoServicoEmpresaReferencia.ToStringEmptyWhenDefault(),
                Quantidade = itemMesaConta.Quantidade,
                Unidade = itemMesaConta.Unidade,
                ValorUnitario = itemMesaConta.ValorUnitario,
                Situacao = itemMesaConta.Situacao,
                Cancelado = itemMesaConta.Cancelado,
                Cer = itemMesaConta.Cer,
                Coo = itemMesaConta.Coo,
                NumeroSequencialEcf = itemMesaConta.NumeroSequencialEcf,
                GeradoItemPedido = itemMesaConta.GeradoItemPedido,
                Adicionais = itemMesaConta.Adicionais.ProjectedAsCollectionDto(),
                ComponentesRemovidos = itemMesaConta.ComponentesRemovidos.ProjectedAsCollectionDto(),
                CriadoPeloDelivery = itemMesaConta.Delivery,
                DataHoraEntregaRetirada = itemMesaConta.DataHoraEntregaRetirada,
                DepartamentoReferencia = itemMesaConta.DepartamentoReferencia.ToStringEmptyWhenDefault(),
                PessoaTabelaPrecoReferencia = itemMesaConta.PessoaTabelaPrecoReferencia.ToStringEmptyWhenNull(),
                PessoaTabelaPrecoDescricao = itemMesaConta.PessoaTabelaPrecoDescricao.ToStringEmptyWhenNull(),
                TituloAutoAtendimento = itemMesaConta.TituloAutoAtendimento.ToStringEmptyWhenNull(),
                Frete = itemMesaConta.Frete,
                ItemBase = itemMesaConta.ItemBase,
                NomeUsuarioAutorizouCancelamento = itemMesaConta.NomeUsuarioAutorizouCancelamento.ToStringEmptyWhenNull(),
                ResumoPedido = itemMesaConta.ResumoPedido.ToStringEmptyWhenNull(),
                NumeroMesaContaPedirMenu = itemMesaConta.NumeroMesaContaPedirMenu,
                DescontoPedirMenu = itemMesaConta.DescontoPedirMenu
            };
            // A second ProjectedAsDto overload receives the half-filled DTO together with the
            // entity. The cast applies to that call's result, because member access binds tighter
            // than the cast, so it succeeds only if that call returns an ItemMesaContaDto
            // instance.
            return (ItemMesaContaDto)itemMesaContasDto.ProjectedAsDto(itemMesaConta);
        }

        /// <summary>
        /// Same empty-check-then-lazy-Select pattern as the other collection projections, applied
        /// to RegistroS2 records.
        /// </summary>
        public static IEnumerable<MesaContaAbertaDto> ProjectedAsCollectionDto(this IEnumerable<RegistroS2> itens)
        {
            List<RegistroS2> itensList = itens.ToListEmptyWhenNull();
            if (!itensList.Any()) return Enumerable.Empty<MesaContaAbertaDto>();

            return itensList.Select(item => item.ProjectedAsDto());
        }

        /// <summary>
        /// Builds the open-account summary from a RegistroS2 record. Only the account number,
        /// opening time and total are carried across, each under a different name on the DTO.
        /// </summary>
        public static MesaContaAbertaDto ProjectedAsDto(this RegistroS2 registroS2)
        {
            var mesaContaAberta = new MesaContaAbertaDto
            {
                NumeroMesaConta = registroS2.NumeroMesaContaCliente,
                DataHoraAbertura = registroS2.DataHoraDeAbertura,
                Total = registroS2.ValorTotal
            };
            return mesaContaAberta;
        }

        /// <summary>
        /// Mobile listing of items. Each item is paired with its waiter from garcons, so the
        /// waiter's name can be shown without a further lookup on the client.
        /// </summary>
        public static IEnumerable<ItemMesaContaMobileDto> ProjectedAsCollectionMobileDto(this IEnumerable<ItemMesaConta> itens,
                                                                                         IEnumerable<Impressora> impressoras,
                                                                                         IEnumerable<Pessoa> garcons)
        {
            // Same single collection step as elsewhere: one list, an empty short-circuit, then a
            // deferred Select.
            var itensList = itens.ToListEmptyWhenNull();
            if (!itensList.Any()) return Enumerable.Empty<ItemMesaContaMobileDto>();

            // The waiter is found by a linear FirstOrDefault over garcons for each item, comparing
            // Pessoa.Id with the item's GarcomReferencia. For 20 items and 5 waiters that is up to
            // 100 comparisons. Because the Select is deferred, garcons is enumerated only when the
            // result is. An item without a matching waiter gets null here.
            return itensList.Select(item => item.ProjectedAsMobileDto(impressoras, garcons.FirstOrDefault(garcom => garcom.Id.Equals(item.GarcomReferencia))));
        }

        /// <summary>
        /// Mobile counterpart of ProjectedAsDto. Dates and the situation enum are turned into text,
        /// and the waiter's name is added from the supplied Pessoa.
        /// </summary>
        public static ItemMesaContaMobileDto ProjectedAsMobileDto(this ItemMesaConta item, IEnumerable<Impressora> impressoras, Pessoa garcom)
        {
            // DataHora is formatted as day/month/year with a 24-hour clock and seconds, and
            // MorfarMobile parses it back with HelperDate.TryToDateTime. Situacao is sent as the
            // enum's ToString() text. GarcomNome falls back to string.Empty when garcom or its
            // Nome is null, which covers waiters not found in the lookup above.
            var itemMesaContasDto = new ItemMesaContaMobileDto
            {
                Descricao = item.Descricao,
                Codigo = item.Codigo,
                DataHora = item.DataHora.ToString("dd/MM/yyyy HH:mm:ss"),
                Observacoes = item.Observacoes.ToListEmptyWhenNull(),
                GarcomReferencia = item.GarcomReferencia.ToStringEmptyWhenDefault(),
                GarcomNome = garcom?.Nome ?? string.Empty,
                PercentualComissao = item.PercentualComissao,
                ValorComissao = item.ValorComissao,
                Impresso = item.Impresso,
                NumeroMesaConta = item.NumeroMesaConta,
                NumeroMesa = item.NumeroMesa,
                NumeroMesaContaOrigem = item.NumeroMesaContaOrigem,
                ImpressoraReferencia = item.ImpressoraReferencia.ToStringEmptyWhenDefault(),
                ImpressoraProdutoReferencia = item.ImpressoraProdutoReferencia.ToStringEmptyWhenDefault(),
                ProdutoServicoEmpresaReferencia = item.ProdutoServicoEmpresaReferencia.ToStringEmptyWhenDefault(),
                Quantidade = item.Quantidade,
                Unidade = item.Unidade,
                ValorUnitario = item.ValorUnitario,
                Situacao = item.Situacao.ToString(),
                Cancelado = item.Cancelado,
                Cer = item.Cer,
                Coo = item.Coo,
                NumeroSequencialEcf = item.NumeroSequencialEcf,
                PessoaId = item.PessoaReferencia.ToStringEmptyWhenDefault(),
                PessoaNome = item.PessoaNome.ToStringEmptyWhenNull(),
                PessoaCpf = item.PessoaCpf.ToStringEmptyWhenNull(),
                PessoaCelular = item.PessoaCelular.ToStringEmptyWhenNull(),
                GeradoItemPedido = item.GeradoItemPedido,
                Adicionais = item.Adicionais.ProjectedAsCollectionDto(),
                ComponentesRemovidos = item.ComponentesRemovidos.ProjectedAsCollectionDto(),
                DepartamentoReferencia = item.DepartamentoReferencia.ToStringEmptyWhenDefault(),
                TituloAutoAtendimento = item.TituloAutoAtendimento.ToStringEmptyWhenNull(),
                Frete = item.Frete,
                ItemBase = item.ItemBase,
                NomeUsuarioAutorizouCancelamento = item.NomeUsuarioAutorizouCancelamento.ToStringEmptyWhenNull(),
                ResumoPedido = item.ResumoPedido.ToStringEmptyWhenNull(),
                DescontoPedirMenu = item.DescontoPedirMenu
            };
            // Same entity-aware finishing step as in ProjectedAsDto. The cast requires that step
            // to return an ItemMesaContaMobileDto.
            return (ItemMesaContaMobileDto)itemMesaContasDto.ProjectedAsDto(item);
        }

        /// <summary>
        /// Projects auxiliary-document items into the mobile item shape with the same empty-check
        /// and deferred Select.
        /// </summary>
        public static IEnumerable<ItemMesaContaMobileDto> ProjectedAsCollectionMobileDto(this IEnumerable<ItemDocumentoAuxiliar> itens)
        {
            List<ItemDocumentoAuxiliar> itensList = itens.ToListEmptyWhenNull();
            if (!itensList.Any()) return Enumerable.Empty<ItemMesaContaMobileDto>();

            return itensList.Select(item => item.ProjectedAsMobileDto());
        }

        /// <summary>
        /// Only product, time, quantity, price and cancellation data are filled in. Every other
        /// field keeps its default, and no entity-aware finishing step runs.
        /// </summary>
        public static ItemMesaContaMobileDto ProjectedAsMobileDto(this ItemDocumentoAuxiliar item)
        {
            // ProdutoServico and its UnidadeMedida are dereferenced directly, so both must be
            // non-null or a NullReferenceException is thrown. The DTO's ValorUnitario comes from
            // PrecoUnitario.
            return new ItemMesaContaMobileDto
            {
                Descricao = item.ProdutoServico.Descricao,
                Codigo = item.ProdutoServico.CodigoInterno,
                DataHora = item.DataHora.ToString("dd/MM/yyyy HH:mm:ss"),
                ProdutoServicoEmpresaReferencia = item.ProdutoServicoEmpresaReferencia.ToStringEmptyWhenDefault(),
                Quantidade = item.Quantidade,
                Unidade = item.ProdutoServico.UnidadeMedida.Sigla,
                ValorUnitario = item.PrecoUnitario,
                Cancelado = item.Cancelado
            };
        }

        /// <summary>
        /// Reverse of the mobile projection for a whole sequence. It is lazy like MorfarCollection,
        /// so each enumeration builds new domain items.
        /// </summary>
        public static IEnumerable<ItemMesaConta> MorfarCollectionMobile(this IEnumerable<ItemMesaContaMobileDto> itens, string idEmpresa)
        {
            return itens.Select((ItemMesaContaMobileDto item) => item.MorfarMobile(idEmpresa));
        }

        /// <summary>
        /// Rebuilds an ItemMesaConta from the mobile DTO. Unlike Morfar, this sets
        /// NumeroMesaContaPedirMenu and leaves out DataHoraEntregaRetirada and the price-table
        /// fields.
        /// </summary>
        public static ItemMesaConta MorfarMobile(this ItemMesaContaMobileDto dto, string idEmpresa)
        {
            // The empty strings written by ProjectedAsMobileDto for the person and department go
            // through IsEmptyUseNull before reaching the builder. The date text is parsed with
            // HelperDate.TryToDateTime. Situacao is mapped back to SituacaoMesaConta by
            // description through RetornarValorPelaDescription.
            return ItemMesaConta
                       .Criar()
                       .ComId(dto.Id)
                       .ComProdutoServicoEmpresaReferencia(dto.ProdutoServicoEmpresaReferencia)
                       .ComNumeroMesaConta(dto.NumeroMesaConta)
                       .ComNumeroMesaContaPedirMenu(dto.NumeroMesaContaPedirMenu)
                       .ComNumeroMesa(dto.NumeroMesa)
                       .ComGarcomReferencia(dto.GarcomReferencia)
                       .ComPercentualComissao(dto.PercentualComissao)
                       .ComQuantidade(dto.Quantidade)
                       .ComObservacoes(dto.Observacoes)
                       .ComImpresso(dto.Impresso)
                       .ComCancelado(dto.Cancelado)
                       .ComDataHora(HelperDate.TryToDateTime(dto.DataHora))
                       .ComNumeroMesaContaOrigem(dto.NumeroMesaContaOrigem)
                       .ComDescricao(dto.Descricao)
                       .ComEmpresaReferencia(idEmpresa)
                       .ComCodigo(dto.Codigo)
                       .ComUnidade(dto.Unidade)
                       .ComValorUnitario(dto.ValorUnitario)
                       .ComSituacaoMesaConta(dto.Situacao.RetornarValorPelaDescription<SituacaoMesaConta>())
                       .ComPessoaReferencia(dto.PessoaId.IsEmptyUseNull())
                       .ComPessoaNome(dto.PessoaNome.IsEmptyUseNull())
                       .ComPessoaCpf(dto.PessoaCpf.IsEmptyUseNull())
                       .ComPessoaCelular(dto.PessoaCelular.IsEmptyUseNull())
                       .ComGeradoItemPedido(dto.GeradoItemPedido)
                       .ComAdicionais(dto.Adicionais.MorfarCollection())
                       .ComDelivery(dto.CriadoPeloDelivery)
                       .ComComponentesRemovidos(dto.ComponentesRemovidos.MorfarCollection())
                       .ComImpressoraReferencia(dto.ImpressoraReferencia)
                       .ComImpressoraProdutoReferencia(dto.ImpressoraProdutoReferencia)
                       .ComDepartamentoReferencia(dto.DepartamentoReferencia.IsEmptyUseNull())
                       .ComTituloAutoAtendimento(dto.TituloAutoAtendimento)
                       .ComFrete(dto.Frete)
                       .ComItemBase(dto.ItemBase)
                       .ComNomeUsuarioAutorizouCancelamento(dto.NomeUsuarioAutorizouCancelamento)
                       .ComResumoPedido(dto.ResumoPedido.ToStringEmptyWhenNull())
                       .ComDescontoPedirMenu(dto.DescontoPedirMenu)
                       .Build();
        }

        /// <summary>
        /// Builds a credit, that is a payment entry on a table account, from its DTO. The company
        /// and the user name come from the caller rather than from the DTO.
        /// </summary>
        public static MesaContaCredito Morfar(this MesaContaCreditoDto mesaContaCreditoDto, string idEmpresa, string nomeUsuario)
        {
            // Only the DTO's EspecieRecebimento.Codigo is used. The payment type is looked up
            // again through EspecieRecebimentoValueObjectService, so EspecieRecebimento must be
            // non-null. Each of the five transaction DTOs is converted by its own Morfar overload.
            return MesaContaCredito
                       .Criar()
                       .ComDataHora(mesaContaCreditoDto.DataHora)
                       .ComNumeroMesaConta(mesaContaCreditoDto.NumeroMesaConta)
                       .ComValor(mesaContaCreditoDto.Valor)
                       .ComEspecieRecebimento(EspecieRecebimentoValueObjectService.ObterEspecieRecebimentoPorCodigo(mesaContaCreditoDto.EspecieRecebimento.Codigo))
                       .ComTransacaoTerminalPos(mesaContaCreditoDto.PagamentoTransacaoTerminalPos.Morfar())
                       .ComTransacaoCartaoPos(mesaContaCreditoDto.PagamentoTransacaoCartaoPos.Morfar())
                       .ComTransacaoCarteiraDigital(mesaContaCreditoDto.PagamentoTransacaoCarteiraDigital.Morfar())
                       .ComTransacaoCarteiraDigitalShipay(mesaContaCreditoDto.PagamentoTransacaoCarteiraDigitalShipay.Morfar())
                       .ComTransacaoCartao(mesaContaCreditoDto.PagamentoTransacaoCartao.Morfar())
                       .ComEmpresaReferencia(idEmpresa)
                       .ComId(mesaContaCreditoDto.Id)
                       .ComNomeUsuario(nomeUsuario)
                       .Build();
        }

        /// <summary>
        /// Credits to DTOs with the usual empty check and a deferred Select over ProjectedAsDto.
        /// </summary>
        public static IEnumerable<MesaContaCreditoDto> ProjectedAsCollectionDto(this IEnumerable<MesaContaCredito> itens)
        {
            List<MesaContaCredito> itensList = itens.ToListEmptyWhenNull();
            if (!itensList.Any()) return Enumerable.Empty<MesaContaCreditoDto>();

            return itensList.Select(item => item.ProjectedAsDto());
        }

        /// <summary>
        /// Mirror of the credit Morfar, except that it copies the full payment-type object as well
        /// as each of the five transactions, via their own ProjectedAsDto overloads.
        /// </summary>
        public static MesaContaCreditoDto ProjectedAsDto(this MesaContaCredito mesaContaCredito)
        {
            // The initializer runs first, then the entity-aware ProjectedAsDto is applied to the
            // new DTO. The cast, like the ones for item DTOs, needs that call to return a
            // MesaContaCreditoDto.
            return (MesaContaCreditoDto)new MesaContaCreditoDto
            {
                DataHora = mesaContaCredito.DataHora,
                NumeroMesaConta = mesaContaCredito.NumeroMesaConta,
                Valor = mesaContaCredito.Valor,
                EspecieRecebimento = mesaContaCredito.EspecieRecebimento.ProjectedAsDto(),
                PagamentoTransacaoTerminalPos = mesaContaCredito.PagamentoTransacaoTerminalPos.ProjectedAsDto(),
                PagamentoTransacaoCartaoPos = mesaContaCredito.PagamentoTransacaoCartaoPos.ProjectedAsDto(),
                PagamentoTransacaoCarteiraDigital = mesaContaCredito.PagamentoTransacaoCarteiraDigital.ProjectedAsDto(),
                PagamentoTransacaoCarteiraDigitalShipay = mesaContaCredito.PagamentoTransacaoCarteiraDigitalShipay.ProjectedAsDto(),
                PagamentoTransacaoCartao = mesaContaCredito.PagamentoTransacaoCartao.ProjectedAsDto()
            }.ProjectedAsDto(mesaContaCredito);
        }

        /// <summary>
        /// Produces the rows offered for reversing credits, with the same empty short-circuit and
        /// deferred Select.
        /// </summary>
        public static IEnumerable<ItemEstornarMesaContaCreditoDto> ProjectedAsItemEstornarMesaContaCreditoCollectionDto(this IEnumerable<MesaContaCredito> itens)
        {
            List<MesaContaCredito> itensList = itens.ToListEmptyWhenNull();
            if (!itensList.Any()) return Enumerable.Empty<ItemEstornarMesaContaCreditoDto>();

            return itensList.Select(item => item.ProjectedAsItemEstornarMesaContaCreditoDto());
        }

        /// <summary>
        /// Reduces a credit to the fields a reversal row shows: id as text, user, time, value and
        /// payment-type description.
        /// </summary>
        public static ItemEstornarMesaContaCreditoDto ProjectedAsItemEstornarMesaContaCreditoDto(this MesaContaCredito mesaContaCredito)
        {
            // For Usuario, a null NomeUsuario short-circuits the whole ?. chain and ?? yields
            // string.Empty. Otherwise the name is lowercased first, so ADMIN reaches
            // PrimeiraLetraMaiuscula as admin. EspecieRecebimento is dereferenced directly for
            // Especie and must be non-null.
            return new ItemEstornarMesaContaCreditoDto
            {
                Id = mesaContaCredito.Id.ToString(),
                Usuario = mesaContaCredito.NomeUsuario?.ToLower().PrimeiraLetraMaiuscula().ToStringEmptyWhenNull() ?? string.Empty,
                DataHora = mesaContaCredito.DataHora,
                Valor = mesaContaCredito.Valor,
                Especie = mesaContaCredito.EspecieRecebimento.Descricao.ToStringEmptyWhenNull()
            };
        }
    }
}
