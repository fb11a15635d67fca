using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Application.Main.Dto.Cadastros.Mobile;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Mobiles;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Mobile
{
    /// <summary>
    /// Stateless mapping helpers with no shared fields, so the methods can be called in any order.
    /// </summary>
    public static class DocumentoFiscalEletronicoMobileProjection
    {
        /// <summary>
        /// Builds the fiscal-document summary, deriving status booleans from Situacao. For example,
        /// a DocumentoAuxiliarVendaBase still in Aguardando counts as Autorizada just like any
        /// Concluido movement. Rejeitada covers both Rejeitado and Denegado, and Cancelada covers
        /// Cancelado and Inutilizado. The matching Motivo field takes the Observacao of the last
        /// history entry in that situation, or an empty string if there is none. When the movement
        /// is not a DocumentoFiscalEletronico, DataHoraEntradaSaida becomes DateTime.MinValue
        /// formatted as "01/01/0001 00:00" rather than empty.
        /// </summary>
        public static DadosMovimentacaoMobileDto ProjectedAsMobileDto(this Movimentacao movimentacao)
        {
            var dadosDocumentoFiscal = new DadosMovimentacaoMobileDto()
            {
                Origem = (int)movimentacao.Tipo,
                Id = movimentacao.Id.ToStringEmptyWhenDefault(),
                EmpresaReferencia = movimentacao.EmpresaReferencia.ToStringEmptyWhenDefault(),
                Numero = movimentacao.Numero.ToString(),
                ChaveAcesso = movimentacao.ObterChaveAcesso().ToStringEmptyWhenNull(),
                DataHoraEmissao = movimentacao.DataHoraEmissao.ToString("dd/MM/yyyy HH:mm"),
                DataHoraEntradaSaida = movimentacao.To<DocumentoFiscalEletronico>()?.DataHoraEntradaSaida.ToString("dd/MM/yyyy HH:mm") ?? DateTime.MinValue.ToString("dd/MM/yyyy HH:mm"),
                PessoaReferencia = movimentacao.Pessoa.PessoaReferencia.ToStringEmptyWhenDefault(),
                PessoaNome = movimentacao.Pessoa.Nome,
                PessoaEmail = movimentacao.Pessoa.EmailPrincipal.ToStringEmptyWhenNull(),
                Total = movimentacao.Total,
                Autorizada = movimentacao.Situacao.Is<Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Concluido>() || (movimentacao.Is<Domain.Main.Aggregates.MovimentacoesAgg.Saidas.DocumentoAuxiliarVendaBase>() && movimentacao.Situacao.Is<Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Aguardando>()),
                Contingencia = movimentacao.Situacao.Is<Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Contingencia>(),
                Rejeitada = movimentacao.Situacao.Is<Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Rejeitado>() || movimentacao.Situacao.Is<Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Denegado>(),
                Cancelada = movimentacao.Situacao.Is<Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Cancelado>() || movimentacao.Situacao.Is<Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Inutilizado>(),
                MotivoRejeicao = movimentacao.Historicos.LastOrDefault(historico => historico.SituacaoMovimentacao.Is<Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Rejeitado>() || historico.SituacaoMovimentacao.Is<Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Denegado>())?.Observacao ?? string.Empty,
                MotivoCancelamento = movimentacao.Historicos.LastOrDefault(historico => historico.SituacaoMovimentacao.Is<Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Cancelado>() || historico.SituacaoMovimentacao.Is<Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Inutilizado>())?.Observacao ?? string.Empty,
                Concluido = movimentacao.Situacao.Is<Infrastructure.Crosscutting.Model.SituacoesMovimentacao.Concluido>()
            };

            movimentacao.ToDo<DocumentoAuxiliarVenda>(dav =>
            {
                dadosDocumentoFiscal.ConsumidorFinal = dav.IndicadorOperacaoConsumidorFinal.Is<Infrastructure.Crosscutting.Model.IndicadoresOperacaoConsumidorFinal.ConsumidorFinal>();
            });

            movimentacao.ToDo<IMovimentacaoPagamentoRecebimento>(mov =>
            {
                // Parcelas is a deferred LINQ query, not a list, so the projection and the sort by
                // Ordem run each time the DTO's Parcelas is enumerated.
                dadosDocumentoFiscal.Parcelas = mov.PagamentoRecebimento.Parcelas.Select(x => x.ProjectedAsMobileDto()).OrderBy(parcela => parcela.Ordem);
            });

            movimentacao.ToDo<DocumentoFiscal>(documentoFiscal =>
            {
                // Modelo is read one level down, from the Modelo object's own Modelo value, and
                // converted to an empty string when null.
                dadosDocumentoFiscal.Modelo = documentoFiscal.Modelo.Modelo.ToStringEmptyWhenNull();
                dadosDocumentoFiscal.Serie = documentoFiscal.Serie.ToStringEmptyWhenNull();
            });

            return dadosDocumentoFiscal;
        }

        /// <summary>
        /// Lightweight row for list screens. NomeUsuario comes from the first history entry, with
        /// an empty string when Historicos is null or empty.
        /// </summary>
        public static MovimentacaoSimplificadaMobileDto ProjectedAsMovimentacaoSimplificadaMobileDto(this Movimentacao movimentacao)
        {
            // A null movement yields an empty DTO instead of throwing, so collection projections
            // tolerate null elements.
            if (movimentacao.IsNull()) return new MovimentacaoSimplificadaMobileDto();
            var mobileDto = new MovimentacaoSimplificadaMobileDto()
            {
                Id = movimentacao.Id.ToString(),
                Tipo = movimentacao.Tipo.RetornarDescricao(),
                EmpresaReferencia = movimentacao.EmpresaReferencia.ToString(),
                Numero = movimentacao.Numero.ToString(),
                DataHoraEmissao = movimentacao.DataHoraEmissao.ToString("dd/MM/yyyy HH:mm"),
                PessoaNome = movimentacao.Pessoa.Nome,
                Total = movimentacao.Total,
                Situacao = movimentacao.Situacao.Descricao.ToStringEmptyWhenNull(),
                NomeUsuario = movimentacao.Historicos?.FirstOrDefault()?.NomeUsuario ?? string.Empty

            };
            return mobileDto;
        }

        /// <summary>
        /// Converts a null sequence to an empty list before projecting. The returned Select is
        /// deferred and is re-evaluated on each enumeration.
        /// </summary>
        public static IEnumerable<MovimentacaoSimplificadaMobileDto> ProjectedAsCollectionMovimentacaoSimplificadaMobileDto(this IEnumerable<Movimentacao> movimentacoes)
        {
            var listMovimentacoesMobileDto = movimentacoes.ToListEmptyWhenNull();
            return listMovimentacoesMobileDto.Any() ? listMovimentacoesMobileDto.Select(ProjectedAsMovimentacaoSimplificadaMobileDto) : Enumerable.Empty<MovimentacaoSimplificadaMobileDto>();
        }

        /// <summary>
        /// Full detail view used for editing on mobile. Each optional capability is probed with
        /// To&lt;T&gt;() and falls back to an empty string, zero or a new empty DTO. Because of the
        /// fallbacks, a movement lacking an interface still produces a complete object.
        /// </summary>
        public static MovimentacaoCompletaMobileDto ProjectedAsMovimentacaoCompletaMobileDto(this Movimentacao movimentacao)
        {
            // A null movement returns a default DTO and skips every lookup below.
            if (movimentacao.IsNull()) return new MovimentacaoCompletaMobileDto();
            // Defaults worth noting: ConsumidorFinal is true only when the indicator Codigo equals
            // 1, so a missing indicator gives false. ContaReferencia and EspeciePagamentoCodigo
            // are read from the first parcel only, and EspeciePagamentoCodigo becomes 1 when there
            // is no parcel. ModalidadeFreteCodigo becomes 0 and Frete becomes zero outside
            // DocumentoAuxiliar. Only the first Objeto and first Animal of an order-service
            // document are projected.
            var mobileDto = new MovimentacaoCompletaMobileDto()
            {
                Id = movimentacao.Id.ToStringEmptyWhenDefault(),
                Numero = movimentacao.Numero.ToStringOrEmpty(),
                VendedorReferencia = movimentacao.To<IMovimentacaoVendedor>()?.Vendedor?.PessoaReferencia.ToStringEmptyWhenDefault() ?? string.Empty,
                TecnicoReferencia = movimentacao.To<IMovimentacaoTecnico>()?.Tecnico?.PessoaReferencia.ToStringEmptyWhenDefault() ?? string.Empty,
                PessoaReferencia = movimentacao.Pessoa.PessoaReferencia.ToStringEmptyWhenDefault(),
                PessoaNome = movimentacao.Pessoa.Nome.ToStringEmptyWhenNull(),
                PessoaDocumento = movimentacao.Pessoa.Documento.ToStringEmptyWhenNull(),
                Observacao = movimentacao.To<IMovimentacaoObservacao>()?.Observacao.ToStringEmptyWhenNull() ?? string.Empty,
                Situcao = movimentacao.Situacao.Descricao.ToStringOrEmpty(),
                Itens = movimentacao.Itens.ProjectedAsCollectionDto(),
                Pagamentos = movimentacao.To<IMovimentacaoPagamentoRecebimento>()?.PagamentoRecebimento?.Parcelas.ProjectedAsItemPagamentoMobileCollectionDto() ?? Enumerable.Empty<ItemPagamentoDto>(),
                OutrasDespesas = movimentacao.TotalOutrasDespesas,
                ConsumidorFinal = movimentacao.To<IMovimentacaoIndicadorOperacaoConsumidorFinal>()?.IndicadorOperacaoConsumidorFinal?.Codigo == 1,
                DataEmissao = movimentacao.DataHoraEmissao.ToString("dd/MM/yyyy HH:mm"),
                DataValidade = movimentacao.To<DocumentoAuxiliarPrevisao>()?.DataHoraPrevisao.ToString("dd/MM/yyyy HH:mm") ?? string.Empty,
                TabelaPrecoReferencia = movimentacao.To<IMovimentacaoTabelaPreco>()?.TabelaPreco?.Id.ToStringEmptyWhenDefault() ?? string.Empty,
                FormaPagamentoReferencia = movimentacao.To<IMovimentacaoFormaPagamento>()?.FormaPagamento?.Id.ToStringEmptyWhenDefault() ?? string.Empty,
                ContaReferencia = movimentacao.To<IMovimentacaoPagamentoRecebimento>()?.PagamentoRecebimento?.Parcelas?.FirstOrDefault()?.ContaReferencia.ToStringEmptyWhenDefault() ?? string.Empty,
                EspeciePagamentoCodigo = movimentacao.To<IMovimentacaoPagamentoRecebimento>()?.PagamentoRecebimento?.Parcelas?.FirstOrDefault()?.EspeciePagamento?.Codigo ?? 1,
                ModalidadeFreteCodigo = movimentacao.To<DocumentoAuxiliar>()?.ModalidadeFrete?.Codigo ?? 0,
                TransportadoraReferencia = movimentacao.To<IMovimentacaoTranportadora>()?.Transportadora?.PessoaReferencia.ToStringEmptyWhenDefault() ?? string.Empty,
                Frete = movimentacao.To<DocumentoAuxiliar>()?.TotalFrete ?? decimal.Zero,
                ObjetoMovimentacao = movimentacao.To<DocumentoAuxiliarVendaOrdemServico>()?.Objetos?.FirstOrDefault()?.ProjectedAsDto() ?? new ObjetoMovimentacaoDto(),
                AnimalMovimentacao = movimentacao.To<DocumentoAuxiliarVendaOrdemServico>()?.Animais?.FirstOrDefault()?.ProjectedAsDto() ?? new AnimalMovimentacaoDto(),
            };
            return mobileDto;
        }
        /// <summary>
        /// Returns only id and situation description per movement. Unlike the other collection
        /// projections, it materialises the result with ToList, and a null input gives a new empty
        /// list.
        /// </summary>
        public static List<MovimentacaoStatusMobileDto> ProjectedAsMovimentacaoStatusMobileDto(this List<Movimentacao> movimentacao)
        {
            if (movimentacao.IsNull()) return new List<MovimentacaoStatusMobileDto>();
            return movimentacao.Select(m => new MovimentacaoStatusMobileDto
            {
                Id = m.Id.ToStringEmptyWhenDefault(),
                Situcao = m.Situacao.Descricao.ToStringOrEmpty(),
            }).ToList();
        }

        /// <summary>
        /// Same null-to-empty handling and deferred Select as the simplified collection, but each
        /// element goes through the full projection.
        /// </summary>
        public static IEnumerable<MovimentacaoCompletaMobileDto> ProjectedAsCollectionMovimentacaoCompletaMobileDto(this IEnumerable<Movimentacao> movimentacoes)
        {
            var listMovimentacoesMobileDto = movimentacoes.ToListEmptyWhenNull();
            return listMovimentacoesMobileDto.Any() ? listMovimentacoesMobileDto.Select(ProjectedAsMovimentacaoCompletaMobileDto)
                                                    : Enumerable.Empty<MovimentacaoCompletaMobileDto>();
        }

        /// <summary>
        /// Maps one movement item. A null item gives an empty DTO, which lets the collection
        /// projection pass null entries through safely.
        /// </summary>
        public static ItemMovimentacaoDto ProjectedAsDto(this IItem item)
        {
            if (item.IsNull())
                return new ItemMovimentacaoDto();

            // EstoqueString always holds JSON: the stock projection for product items, otherwise a
            // serialized EstoqueMobileDtoNull. TabelaPreco, Departamento and Tecnico references
            // are empty when the item lacks the matching interface or base type.
            // VendedorReferencia uses plain ToString, so a default value is written out as text
            // rather than emptied. PercentualComissao is zero when the item has no ProdutoServico.
            var dto = new ItemMovimentacaoDto()
            {
                Numero = item.Numero,
                ProdutoServicoEmpresaReferencia = item.ProdutoServicoEmpresaReferencia.ToStringEmptyWhenDefault(),
                EstoqueString = JsonConvert.SerializeObject(item.To<IItemProduto>()?.EstoqueMovimentacao.ProjectedAsMobileDto() ?? new EstoqueMobileDtoNull()),
                TabelaPrecoReferencia = item.To<IItemSaidaProduto>()?.TabelaPreco?.Id.ToStringEmptyWhenDefault() ?? string.Empty,
                DepartamentoReferencia = item.To<IItemSaidaDepartamento>()?.DepartamentoReferencia.ToStringEmptyWhenDefault() ?? string.Empty,
                Observacao = item.ObservacaoDigitada.ToStringEmptyWhenNull() ?? string.Empty,
                PrecoVenda = item.PrecoUnitario,
                Quantidade = item.Quantidade,
                DescontoDigitado = item.DescontoDigitado,
                DescontoCalculado = item.DescontoProporcional,
                AcrescimoDigitado = item.OutrasDespesasDigitado,
                AcrescimoCalculado = item.OutrasDespesasProporcional,
                Cancelado = item.Cancelado,
                VendedorReferencia = item.VendedorReferencia.ToString(),
                TecnicoReferencia = item.To<ItemBase>()?.TecnicoReferencia.ToString() ?? string.Empty,
                PercentualComissao = item.ProdutoServico?.PercentualComissao ?? decimal.Zero
            };

            return dto;
        }

        /// <summary>
        /// Null or empty item sequences become Enumerable.Empty. Otherwise each item is projected
        /// lazily through ProjectedAsDto.
        /// </summary>
        public static IEnumerable<ItemMovimentacaoDto> ProjectedAsCollectionDto(this IEnumerable<IItem> itens)
        {
            var itensToList = itens.ToListEmptyWhenNull();
            return itensToList.Any() ? itensToList.Select(ProjectedAsDto) : Enumerable.Empty<ItemMovimentacaoDto>();
        }

        /// <summary>
        /// Projects an order-service object, or returns an empty DTO for null. DataGarantia is
        /// formatted from DataFinalGarantia even when PossuiGarantia is false, so callers should
        /// check ComGarantia before relying on the date.
        /// </summary>
        public static ObjetoMovimentacaoDto ProjectedAsDto(this ObjetoMovimentacao objetoMovimentacao)
        {
            return !objetoMovimentacao.IsNull()
                ? new ObjetoMovimentacaoDto
                {
                    Defeito = objetoMovimentacao.Defeito.ToStringEmptyWhenNull(),
                    Diagnostico = objetoMovimentacao.Diagnostico.ToStringEmptyWhenNull(),
                    DataGarantia = objetoMovimentacao.DataFinalGarantia.ToString("dd/MM/yyyy HH:mm"),
                    ComGarantia = objetoMovimentacao.PossuiGarantia,
                    ObjetoReferencia = objetoMovimentacao.Objeto.Id.ToStringEmptyWhenDefault(),
                    ObjetoDescricao = objetoMovimentacao.Objeto.Descricao.ToStringEmptyWhenNull(),
                }
                : new ObjetoMovimentacaoDto();
        }

        /// <summary>
        /// Projects the animal attached to a movement, turning null text fields into empty strings.
        /// A null input returns an empty DTO.
        /// </summary>
        public static AnimalMovimentacaoDto ProjectedAsDto(this AnimalMovimentacao animalMovimentacao)
        {
            return !animalMovimentacao.IsNull()
                ? new AnimalMovimentacaoDto
                {
                    AnimalReferencia = animalMovimentacao.AnimalReferencia.ToStringEmptyWhenNull(),
                    AnimalNome = animalMovimentacao.AnimalNome.ToStringEmptyWhenNull(),
                    Atendimento = animalMovimentacao.Atendimento.ToStringEmptyWhenNull(),
                }
                : new AnimalMovimentacaoDto();
        }
    }
}
