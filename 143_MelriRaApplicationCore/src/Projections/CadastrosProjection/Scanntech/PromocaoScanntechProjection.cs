/*
 * Converts Scanntech promotions between three shapes: domain aggregates, DTOs, and the records
 * returned by the Scanntech API. The ProjectedAsDto and ProjectedAsCollectionDto overloads walk
 * the aggregate top-down: promotion, then detail (condition and benefit), then items, products,
 * payment methods and author. The Morfar overloads go the other way, from a DTO or API record,
 * through PromocaoScanntechFactory and the Criar/Com builders. The class holds no state, so these
 * extension methods can be called in any order.
 */
using MelriRa.Application.Main.Dto.Cadastros.Scanntech;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Scanntech;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Domain.Core;
using System.Collections.Generic;
using System.Linq;
using ApiScanntech = MelriRa.Infrastructure.Crosscutting.Service.ApiScanntech.Classes;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Scanntech
{
    public static class PromocaoScanntechProjection
    {
        /// <summary>
        /// A null promotion gives a PromocaoScanntechDtoNull instead of null. Otherwise every field
        /// is copied, and the new DTO is passed together with its source to another ProjectedAsDto
        /// overload.
        /// </summary>
        public static PromocaoScanntechDto ProjectedAsDto(this PromocaoScanntech promocaoScanntech)
        {
            var obj = 
                HelperObject.IsNull(promocaoScanntech) ? new PromocaoScanntechDtoNull() : 
                new PromocaoScanntechDto()
                    {
                        IdPromocao = HelperString.ToStringEmptyWhenNull(promocaoScanntech.IdPromocao),
                        Titulo = HelperString.ToStringEmptyWhenNull(promocaoScanntech.Titulo),
                        Descricao = HelperString.ToStringEmptyWhenNull(promocaoScanntech.Descricao),
                        Tipo = promocaoScanntech.Tipo, 
                        Detalhe = ProjectedAsDto(promocaoScanntech.Detalhe),
                        Autor = ProjectedAsDto(promocaoScanntech.Autor),
                        DataVigenciaInicial = promocaoScanntech.DataVigenciaInicial,
                        DataVigenciaFinal = promocaoScanntech.DataVigenciaFinal,
                        Limite =  promocaoScanntech.Limite,
                        DataVigenciaInicialToText = promocaoScanntech.DataVigenciaInicial.ToString("dd/MM/yyyy HH:mm"),
                        DataVigenciaFinalToText = promocaoScanntech.DataVigenciaFinal.ToString("dd/MM/yyyy HH:mm"),
                        SomentePessoaCadastrada = promocaoScanntech.SomentePessoaCadastrada,
                        AtivadaSomenteNaLeituraDeTicket = promocaoScanntech.AtivadaSomenteNaLeituraDeTicket
                    }.ProjectedAsDto(promocaoScanntech);

            // The cast gives the caller the PromocaoScanntechDto type in both branches. The
            // null-object subtype is one of those.
            return (PromocaoScanntechDto) obj;
        }

        /// <summary>
        /// Condicao and Beneficio must be non-null. Preco, Desconto and Paga are copied unchanged.
        /// </summary>
        public static DetalheDto ProjectedAsDto(this Detalhe detalhe)
         {
             return new DetalheDto()
             {
                    Condicao = ProjectedAsDto(detalhe.Condicao),
                    Beneficio = ProjectedAsDto(detalhe.Beneficio),
                    Preco = detalhe.Preco,
                    Desconto = detalhe.Desconto,
                    Paga = detalhe.Paga
             };
         }

        public static CondicaoDto ProjectedAsDto(this Condicao condicao)
         {
             return new CondicaoDto()
             {
                Itens = ProjectedAsCollectionDto(condicao.Itens),
                FormasPagamento = ProjectedAsCollectionDto(condicao.FormasPagamento)
             };
         }

        /// <summary>
        /// Select is deferred, so every product of an item is projected again each time the result
        /// is enumerated.
        /// </summary>
        public static IEnumerable<ItemDto> ProjectedAsCollectionDto(this IEnumerable<Item> itens)
         {
             return HelperIEnumerable.ToListEmptyWhenNull(itens)
                 .Select(ProjectedAsDto);
         }

        /// <summary>
        /// Produtos goes through the product collection overload, so the item's products are
        /// projected lazily, one by one.
        /// </summary>
        public static ItemDto ProjectedAsDto(this Item item)
         {
             return new ItemDto()
             {
                 Quantidade = item.Quantidade,
                 Produtos = ProjectedAsCollectionDto(item.Produtos)
             };
         }

        public static IEnumerable<ProdutoDto> ProjectedAsCollectionDto(this IEnumerable<Produto> produtos)
         {
             return HelperIEnumerable.ToListEmptyWhenNull(produtos)
                 .Select(ProjectedAsDto);
         }

        /// <summary>
        /// CodigoBarras and Descricao both go through HelperString.ToStringEmptyWhenNull before
        /// being set on the DTO.
        /// </summary>
        public static ProdutoDto ProjectedAsDto(this Produto produto)
         {
             return new ProdutoDto()
             {
                 CodigoBarras = HelperString.ToStringEmptyWhenNull(produto.CodigoBarras),
                 Descricao = HelperString.ToStringEmptyWhenNull(produto.Descricao)
             };
         }

        public static IEnumerable<FormaPagamentoDto> ProjectedAsCollectionDto(this IEnumerable<FormaPagamento> formasPagamento)
         {
             return HelperIEnumerable.ToListEmptyWhenNull(formasPagamento)
                 .Select(ProjectedAsDto);
         }

        public static FormaPagamentoDto ProjectedAsDto(this FormaPagamento formaPagamento)
         {
             return new FormaPagamentoDto()
             {
                  Descricao = HelperString.ToStringEmptyWhenNull(formaPagamento.Descricao),
                  CodigoTipoPagamento = HelperString.ToStringEmptyWhenNull(formaPagamento.CodigoTipoPagamento),
                  CodigoCartao = HelperString.ToStringEmptyWhenNull(formaPagamento.CodigoCartao),
                  CodigoMoeda = HelperString.ToStringEmptyWhenNull(formaPagamento.CodigoMoeda),
                  Bins = HelperIEnumerable.ToListEmptyWhenNull(formaPagamento.Bins)
             };
         }

        public static BeneficioDto ProjectedAsDto(this Beneficio beneficio)
         {
             return new BeneficioDto()
             {
                Itens = ProjectedAsCollectionDto(beneficio.Itens)
             };
         }

        public static AutorDto ProjectedAsDto(this Autor autor)
         {
             return new AutorDto()
             {
                 Descricao = HelperString.ToStringEmptyWhenNull(autor.Descricao)
             };
         }

        /// <summary>
        /// For an empty input, the result is an empty List&lt;PromocaoScanntechDtoNull&gt;. This is
        /// allowed because IEnumerable&lt;T&gt; is covariant. For a non-empty input, the result is
        /// a lazy Select that reprojects on each enumeration.
        /// </summary>
        public static IEnumerable<PromocaoScanntechDto> ProjectedAsCollectionDto(this IEnumerable<PromocaoScanntech> promocoesScanntech)
        {
            var lista = HelperIEnumerable.ToListEmptyWhenNull(promocoesScanntech);

            IEnumerable<PromocaoScanntechDto> promocaoTicketsDto = lista.Any() ? lista
                .Select(ProjectedAsDto) : new List<PromocaoScanntechDtoNull>();

            return promocaoTicketsDto;
        }

        /// <summary>
        /// This is the inverse of ProjectedAsDto. A null-object DTO maps back to null, so a round
        /// trip keeps "no promotion" as null.
        /// </summary>
        public static PromocaoScanntech Morfar(this PromocaoScanntechDto promocaoScanntechDto, string empresaReferencia)
        {
            // The type check comes first, so a null-object DTO never reaches the factory or its
            // nested Morfar calls.
            return HelperObject.Is<PromocaoScanntechDtoNull>(promocaoScanntechDto) ? null : FluentFactory<PromocaoScanntechFactory>
                .Init()
                .SetarEmpresaReferencia(HelperObjectId.TryParseReferencia(empresaReferencia))
                .SetarId(promocaoScanntechDto.Id)
                .SetarIdScanntech(promocaoScanntechDto.IdPromocao)
                .SetarTitulo(promocaoScanntechDto.Titulo)
                .SetarDescricao(promocaoScanntechDto.Descricao)
                .SetarTipo(promocaoScanntechDto.Tipo)
                .SetarDetalhe(promocaoScanntechDto.Detalhe.Morfar())
                .SetarAutor(promocaoScanntechDto.Autor.Morfar())
                .SetarDataVigenciaInicial(HelperDate.TryToDateTime(promocaoScanntechDto.DataVigenciaInicial))
                .SetarDataVigenciaFinal(HelperDate.TryToDateTime(promocaoScanntechDto.DataVigenciaFinal))
                .SetarLimite(promocaoScanntechDto.Limite)
                .SetarAtivo(promocaoScanntechDto.Ativo)
                .SetarSomentePessoaCadastrada(promocaoScanntechDto.SomentePessoaCadastrada)
                .SetarAtivadaSomenteNaLeituraDeTicket(promocaoScanntechDto.AtivadaSomenteNaLeituraDeTicket)
                .SetarVersao(promocaoScanntechDto.Versao).Criar();   
        }

        /// <summary>
        /// Each nested level uses ?. on the way down. A missing Condicao, Itens, Produtos or
        /// FormasPagamento therefore passes null to the matching Com method instead of throwing.
        /// </summary>
        public static Detalhe Morfar(this DetalheDto detalheDto)
        {
            return Detalhe
                .Criar()
                .ComCondicao(Condicao.Criar().ComItens(detalheDto.Condicao?.Itens?.Select(x => 
                                Item.Criar().ComQuantidade(x.Quantidade)
                                .ComProdutos(x.Produtos?.Select(y => Produto.Criar().ComCodigoBarras(y.CodigoBarras).ComDescricao(y.Descricao)))))
                                .ComFormasPagamento(detalheDto.Condicao?.FormasPagamento?.Select(x => FormaPagamento.Criar()
                                .ComDescricao(x.Descricao).ComCodigoTipoPagamento(x.CodigoTipoPagamento).ComCodigoCartao(x.CodigoCartao).ComCodigoMoeda(x.CodigoMoeda).ComBins(x.Bins))))
                    .ComBeneficio(Beneficio.Criar().ComItens(detalheDto.Beneficio?.Itens?.Select(x => 
                                Item.Criar().ComQuantidade(x.Quantidade)
                                .ComProdutos(x.Produtos?.Select(y => Produto.Criar().ComCodigoBarras(y.CodigoBarras).ComDescricao(y.Descricao))))))
                    .ComPreco(detalheDto.Preco)
                    .ComDesconto(detalheDto.Desconto)
                    .ComValorAPagar(detalheDto.Paga);
        }

        /// <summary>
        /// autorDto must be non-null. Descricao is passed on as is, without the empty-string helper
        /// used in projection.
        /// </summary>
        public static Autor Morfar(this AutorDto autorDto)
        {
            return Autor.Criar().ComDescricao(autorDto.Descricao);
        }

        /// <summary>
        /// This builds a new aggregate from an API record, setting only the Scanntech id and no
        /// local Id. The Spanish API fields map to domain names: descripcion to Descricao,
        /// vigenciaDesde and vigenciaHasta to the validity dates, and limitePromocionesPorTicket to
        /// Limite.
        /// </summary>
        public static PromocaoScanntech Morfar(this ApiScanntech.Promocao promocao, string empresaReferencia)
        {
            return FluentFactory<PromocaoScanntechFactory>
                .Init()
                .SetarEmpresaReferencia(HelperObjectId.TryParseReferencia(empresaReferencia))
                .SetarIdScanntech(promocao.id)
                .SetarTitulo(promocao.titulo)
                .SetarDescricao(promocao.descripcion)
                .SetarTipo(promocao.tipo)
                .SetarDetalhe(promocao.detalles.Morfar())
                .SetarAutor(promocao.autor.Morfar())
                .SetarDataVigenciaInicial(HelperDate.TryToDateTime(promocao.vigenciaDesde))
                .SetarDataVigenciaFinal(HelperDate.TryToDateTime(promocao.vigenciaHasta))
                .SetarLimite(promocao.limitePromocionesPorTicket)
                .SetarSomentePessoaCadastrada(false)
                .SetarAtivadaSomenteNaLeituraDeTicket(false)
                .Criar();   
        }

        /// <summary>
        /// The same null-tolerant shape as the DTO overload, with the API's field names. For
        /// example, cantidad becomes Quantidade, articulos becomes Produtos, nombre becomes the
        /// product Descricao, bines becomes Bins, and paga becomes the value to pay.
        /// </summary>
        public static Detalhe Morfar(this ApiScanntech.Detalhe detalhe)
        {
            return Detalhe
                .Criar()
                .ComCondicao(Condicao.Criar().ComItens(detalhe.condiciones?.items?.Select(x => 
                                Item.Criar().ComQuantidade(x.cantidad)
                                .ComProdutos(x.articulos?.Select(y => Produto.Criar().ComCodigoBarras(y.codigoBarras).ComDescricao(y.nombre)))))
                                .ComFormasPagamento(detalhe.condiciones?.formasPago?.Select(x => FormaPagamento.Criar()
                                .ComDescricao(x.descripcion).ComCodigoTipoPagamento(x.codigoTipoPago).ComCodigoCartao(x.codigoTarjeta).ComCodigoMoeda(x.codigoMoneda).ComBins(x.bines))))
                    .ComBeneficio(Beneficio.Criar().ComItens(detalhe.beneficios?.items?.Select(x => 
                                Item.Criar().ComQuantidade(x.cantidad)
                                .ComProdutos(x.articulos?.Select(y => Produto.Criar().ComCodigoBarras(y.codigoBarras).ComDescricao(y.nombre))))))
                    .ComPreco(detalhe.precio)
                    .ComDesconto(detalhe.descuento)
                    .ComValorAPagar(detalhe.paga);
        }

        /// <summary>
        /// The author's descripcion becomes Descricao. A null autor record would throw here, so the
        /// API must always send one.
        /// </summary>
        public static Autor Morfar(this ApiScanntech.Autor autor)
        {
            return Autor.Criar().ComDescricao(autor.descripcion);
        }
    }
}
