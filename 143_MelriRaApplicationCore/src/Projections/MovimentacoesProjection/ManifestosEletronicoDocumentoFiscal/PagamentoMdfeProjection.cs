/*
 * Maps PagamentoMdfe payment data between the domain entity and PagamentoMdfeDto. ProjectedAsDto
 * and Morfar mirror each other field by field. Parcelas and Componentes are handed to the
 * ProjectedAsCollectionDto and MorfarCollection overloads of their own projections. A missing
 * payment travels as a PagamentoMdfeDtoNull instance, which Morfar recognizes and turns back into
 * null, so a null entity comes back as null after a round trip. The collection methods return
 * empty sequences for empty input and project lazily.
 */
using MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.MovimentacoesProjection.ManifestosEletronicoDocumentoFiscal
{
    public static class PagamentoMdfeProjection
    {
        public static PagamentoMdfeDto ProjectedAsDto(this PagamentoMdfe obj)
        {
            // String fields go through ToStringEmptyWhenNull. Value fields such as AVista,
            // CodigoBanco and ValorContrato are copied as they are.
            if (!obj.IsNull())
                return new PagamentoMdfeDto
                {
                    Parcelas = obj.Parcelas.ProjectedAsCollectionDto(),
                    Documento = obj.Documento.ToStringEmptyWhenNull(),
                    Componentes = obj.Componentes.ProjectedAsCollectionDto(),
                    AVista = obj.AVista,
                    Agencia = obj.Agencia.ToStringEmptyWhenNull(),
                    Responsavel = obj.Responsavel.ToStringEmptyWhenNull(),
                    CodigoBanco = obj.CodigoBanco,
                    CnpjIPEF = obj.CnpjIPEF.ToStringEmptyWhenNull(),
                    ValorContrato = obj.ValorContrato,
                    Estrangeiro = obj.Estrangeiro,
                    QuantidadeViagens = obj.QuantidadeViagens,
                    NumeroReferenciaViagem = obj.NumeroReferenciaViagem,
                    IsEvento = obj.IsEvento,
                    IdentificadorMeioPagamento = obj.IdentificadorMeioPagamento.ToStringEmptyWhenNull(),
                    ChavePix = obj.ChavePix.ToStringEmptyWhenNull(),
                    IdentificadorPix = obj.IdentificadorPix.ToStringEmptyWhenNull()
                };

            // The null-object subclass lets callers read a PagamentoMdfeDto without a null check,
            // while still marking the payment as absent for Morfar.
            return new PagamentoMdfeDtoNull();
        }

        public static IEnumerable<PagamentoMdfeDto> ProjectedAsCollectionDto(this IEnumerable<PagamentoMdfe> objs)
        {
            var list = objs.ToListEmptyWhenNull();
            if (!list.Any())
                return Enumerable.Empty<PagamentoMdfeDto>();

            return list.Select(ProjectedAsDto);
        }

        public static PagamentoMdfe Morfar(this PagamentoMdfeDto dto)
        {
            // Only the PagamentoMdfeDtoNull type is tested here. String fields go to the builder
            // as they are, without the IsEmptyUseNull step used in the product projections.
            if (!dto.Is<PagamentoMdfeDtoNull>())
                return PagamentoMdfe.Criar()
                    .ComAVista(dto.AVista)
                    .ComResponsavel(dto.Responsavel)
                    .ComDocumento(dto.Documento)
                    .ComEstrangeiro(dto.Estrangeiro)
                    .ComValorContrato(dto.ValorContrato)
                    .ComParcelas(dto.Parcelas.MorfarCollection())
                    .ComComponentes(dto.Componentes.MorfarCollection())
                    .ComCodigoBanco(dto.CodigoBanco)
                    .ComAgencia(dto.Agencia)
                    .ComCnpjIPEF(dto.CnpjIPEF)
                    .ComQuantidadeViagens(dto.QuantidadeViagens)
                    .ComNumeroReferenciaViagem(dto.NumeroReferenciaViagem)
                    .ComEvento(dto.IsEvento)
                    .ComIdentificadorMeioPagamento(dto.IdentificadorMeioPagamento)
                    .ComChavePix(dto.ChavePix)
                    .ComIdentificadorPix(dto.IdentificadorPix);

            return null;
        }

        public static IEnumerable<PagamentoMdfe>
            MorfarCollection(this IEnumerable<PagamentoMdfeDto> dtos)
        {
            var list = dtos.ToListEmptyWhenNull();
            if (!list.Any())
                return Enumerable.Empty<PagamentoMdfe>();

            // Select is deferred, so each enumeration calls Morfar again and builds new entities.
            return list.Select(Morfar);
        }
    }
}
