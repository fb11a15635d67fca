/*
 * Converts purchase-quote domain objects (statuses, items with their grade rows, suppliers, access
 * tokens and cost parcels) into DTOs with the ProjectedAsDto and ProjectedAsCollectionDto
 * extension methods, and rebuilds domain objects from DTOs with the Morfar overloads. Item mapping
 * calls the grade mappers in both directions, so an item and its grades convert together. Ids
 * travel in DTOs as strings and are parsed back through ObterObjectId. The class is stateless, and
 * the methods can be called in any order. A null source yields an empty DTO when projecting, but
 * null when morphing.
 */
using MelriRa.Application.Main.Dto.Compras.Cotacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.RegimesTributario;
using MelriRa.Domain.Main.Aggregates.ComprasAgg.Cotacoes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.Model.SituacoesCotacao;
using MongoDB.Bson;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.ComprasProjection.Cotacoes
{
    public static class CotacaoItensProjection
    {
        public static SituacaoCotacaoDto ProjectedAsDto(this SituacaoCotacao situacao)
        {
            // A null status gives a new, empty DTO instead of null, so callers can read its fields
            // without checking.
            if (!HelperObject.IsNull(situacao))
                return new SituacaoCotacaoDto()
                {
                    Codigo = situacao.Codigo,
                    Descricao = situacao.Descricao,
                    Cor = situacao.Cor,
                    DescricaoComando = situacao.DescricaoComando,
                };

            return new SituacaoCotacaoDto();
        }

        public static IEnumerable<SituacaoCotacaoDto> ProjectedAsCollectionDto(this IEnumerable<SituacaoCotacao> situacoes)
        {
            var situacoesList = situacoes.ToListEmptyWhenNull<SituacaoCotacao>();
            // Unlike the other collection mappers, this one returns the deferred Select without
            // ToList, so each enumeration of the result projects the statuses again.
            if (!situacoesList.Any())
                return Enumerable.Empty<SituacaoCotacaoDto>();

            return situacoesList
                .Select(x =>
                {
                    return ProjectedAsDto(x);
                });
        }

        public static SituacaoCotacao Morfar(this SituacaoCotacaoDto situacaoDto)
        {
            // Only Codigo is used. The status is looked up by its code, so the DTO's Descricao,
            // Cor and DescricaoComando are ignored, and a null DTO or a code of zero or below
            // yields null.
            if (!HelperObject.IsNull(situacaoDto) && situacaoDto.Codigo > 0)
                return SituacoesCotacao.ObterPorCodigo(situacaoDto.Codigo);

            return null;
        }

        public static GradeItemCotacaoDto ProjectedAsDto(this GradeItemCotacao grade)
        {
            if (!HelperObject.IsNull(grade))
                return new GradeItemCotacaoDto()
                {
                    EstoqueReferencia = grade.EstoqueReferencia.ToStringEmptyWhenDefault(),
                    Linha = grade.Linha.ToStringEmptyWhenNull(),
                    Coluna = grade.Coluna.ToStringEmptyWhenNull(),
                    Quantidade = grade.Quantidade,
                    CodigoBarras = grade.CodigoBarras.ToStringEmptyWhenNull()
                };

            return new GradeItemCotacaoDto();
        }

        public static IEnumerable<GradeItemCotacaoDto> ProjectedAsCollectionDto(this IEnumerable<GradeItemCotacao> grades)
        {
            var gradesList = grades.ToListEmptyWhenNull<GradeItemCotacao>();

            if (!gradesList.Any())
                return new List<GradeItemCotacaoDto>();

            return gradesList
                .Select(x =>
                {
                    return ProjectedAsDto(x);
                }).ToList();
        }

        public static GradeItemCotacao Morfar(this GradeItemCotacaoDto gradeDto)
        {
            if (HelperObject.IsNull(gradeDto))
                return null;

            // The string fields pass through unchanged here. The projection replaced nulls with
            // strings, but this direction does not, so nulls reach the constructor.
            return new GradeItemCotacao(
                estoqueReferencia: ObterObjectId(gradeDto.EstoqueReferencia),
                linha: gradeDto.Linha,
                coluna: gradeDto.Coluna,
                quantidade: gradeDto.Quantidade,
                codigoBarras: gradeDto.CodigoBarras);
        }

        public static IEnumerable<GradeItemCotacao> Morfar(this IEnumerable<GradeItemCotacaoDto> gradesDto)
        {
            var gradesDtoList = gradesDto.ToListEmptyWhenNull<GradeItemCotacaoDto>();

            if (!gradesDtoList.Any())
                return new List<GradeItemCotacao>();

            // A null element in the source list comes out as a null element, because the
            // single-DTO Morfar returns null for it.
            return gradesDtoList
                .Select(x => Morfar(x)).ToList();
        }

        public static ItemCotacaoDto ProjectedAsDto(this ItemCotacao item)
        {
            if (!HelperObject.IsNull(item))
                return new ItemCotacaoDto()
                {
                    Id = item.Id.ToStringEmptyWhenDefault(),
                    Descricao = item.Descricao.ToStringEmptyWhenNull(),
                    Quantidade = item.Quantidade,
                    ProdutoServicoEmpresaReferencia = item.ProdutoServicoEmpresaReferencia.ToStringEmptyWhenDefault(),
                    CodigoInterno = item.CodigoInterno.ToStringEmptyWhenNull(),
                    CodigoBarras = item.CodigoBarras.ToStringEmptyWhenNull(),
                    Marca = item.Marca.ToStringEmptyWhenNull(),
                    UnidadeMedida = item.UnidadeMedida.ToStringEmptyWhenNull(),
                    Observacao = item.Observacao.ToStringEmptyWhenNull(),
                    IsItemLivre = item.IsItemLivre,
                    Grades = ProjectedAsCollectionDto((IEnumerable<GradeItemCotacao>)item.Grades)
                };

            return new ItemCotacaoDto();
        }

        public static IEnumerable<ItemCotacaoDto> ProjectedAsCollectionDto(this IEnumerable<ItemCotacao> itens)
        {
            var itensList = itens.ToListEmptyWhenNull<ItemCotacao>();
            if (!itensList.Any())
                return new List<ItemCotacaoDto>();

            return itensList
                .Select(x =>
                {
                    return ProjectedAsDto(x);
                }).ToList();
        }

        public static ItemCotacao Morfar(this ItemCotacaoDto itemDto)
        {
            if (HelperObject.IsNull(itemDto))
                return null;

            // The arguments are positional, so their order must match the ItemCotacao constructor.
            // The DTO's Id is parsed and passed last. IsItemLivre is not among the arguments, so
            // its value on the rebuilt item is decided by the constructor.
            return new ItemCotacao(
                itemDto.Descricao,
                itemDto.Quantidade,
                ObterObjectId(itemDto.ProdutoServicoEmpresaReferencia),
                itemDto.CodigoInterno,
                itemDto.CodigoBarras,
                itemDto.Marca,
                itemDto.UnidadeMedida,
                itemDto.Observacao,
                itemDto.Grades.Morfar(),
                ObterObjectId(itemDto.Id));
        }

        public static IEnumerable<ItemCotacao> Morfar(this IEnumerable<ItemCotacaoDto> itensDto)
        {
            var itensList = itensDto.ToListEmptyWhenNull<ItemCotacaoDto>();
            if (!itensList.Any())
                return new List<ItemCotacao>();

            return itensList
                .Select(x => Morfar(x)).ToList();
        }

        public static FornecedorCotacaoDto ProjectedAsDto(this FornecedorCotacao fornecedor)
        {
            if (!HelperObject.IsNull(fornecedor))
                return new FornecedorCotacaoDto()
                {
                    PessoaReferencia = fornecedor.PessoaReferencia.ToStringEmptyWhenDefault(),
                    Nome = fornecedor.Nome.ToStringEmptyWhenNull(),
                    Documento = fornecedor.Documento.ToStringEmptyWhenNull(),
                    Email = fornecedor.Email.ToStringEmptyWhenNull(),
                    Telefone = fornecedor.Telefone.ToStringEmptyWhenNull(),
                    SiglaUf = fornecedor.SiglaUf.ToStringEmptyWhenNull(),
                    CodigoRegimeTributario = HelperObject.IsNull(fornecedor.RegimeTributario) ? 0 : fornecedor.RegimeTributario.Codigo,
                    DataUltimaCompra = fornecedor.DataUltimaCompra
                };

            return new FornecedorCotacaoDto();
        }

        public static FornecedorCotacao Morfar(this FornecedorCotacaoDto fornecedorDto)
        {
            if (HelperObject.IsNull(fornecedorDto))
                return null;

            // Named arguments keep each value on its parameter whatever the constructor's order.
            // For example, telefone is passed last here.
            return new FornecedorCotacao(
                pessoaReferencia: ObterObjectId(fornecedorDto.PessoaReferencia),
                nome: fornecedorDto.Nome,
                documento: fornecedorDto.Documento,
                email: fornecedorDto.Email,
                siglaUf: fornecedorDto.SiglaUf,
                regimeTributario: ObterRegimeTributario(fornecedorDto.CodigoRegimeTributario),
                dataUltimaCompra: fornecedorDto.DataUltimaCompra,
                telefone: fornecedorDto.Telefone);
        }

        public static TokenAcessoCotacaoDto ProjectedAsDto(this TokenAcessoCotacao token)
        {
            // EstaExpirado is copied as the token reports it at the time of projection, so the DTO
            // value can go stale as time passes.
            if (!HelperObject.IsNull(token))
                return new TokenAcessoCotacaoDto()
                {
                    Valor = token.Valor.ToStringEmptyWhenNull(),
                    DataExpiracao = token.DataExpiracao,
                    EstaExpirado = token.EstaExpirado
                };

            return new TokenAcessoCotacaoDto();
        }

        public static TokenAcessoCotacao Morfar(this TokenAcessoCotacaoDto tokenDto)
        {
            // A token whose Valor is null, empty or whitespace is treated as absent and yields
            // null. Otherwise only Valor and DataExpiracao are used to rebuild it, and
            // EstaExpirado from the DTO is not read.
            if (!HelperObject.IsNull(tokenDto) && !string.IsNullOrWhiteSpace(tokenDto.Valor))
                return new TokenAcessoCotacao(tokenDto.Valor, tokenDto.DataExpiracao);

            return null;
        }

        public static ParcelaCustoApuracaoDto ProjectedAsDto(this ParcelaCustoApuracao parcela)
        {
            if (!HelperObject.IsNull(parcela))
                return new ParcelaCustoApuracaoDto()
                {
                    Descricao = parcela.Descricao.ToStringEmptyWhenNull(),
                    Valor = parcela.Valor
                };

            return new ParcelaCustoApuracaoDto();
        }

        public static IEnumerable<ParcelaCustoApuracaoDto> ProjectedAsCollectionDto(this IEnumerable<ParcelaCustoApuracao> parcelas)
        {
            var parcelasList = parcelas.ToListEmptyWhenNull<ParcelaCustoApuracao>();
            if (!parcelasList.Any())
                return new List<ParcelaCustoApuracaoDto>();

            return parcelasList
                .Select(x =>
                {
                    return ProjectedAsDto(x);
                }).ToList();
        }

        public static ParcelaCustoApuracao Morfar(this ParcelaCustoApuracaoDto parcelaDto)
        {
            // A null DTO yields null rather than a parcel, and the collection overload below keeps
            // that null as an element.
            if (!HelperObject.IsNull(parcelaDto))
                return new ParcelaCustoApuracao(parcelaDto.Descricao, parcelaDto.Valor);

            return null;
        }

        public static IEnumerable<ParcelaCustoApuracao> Morfar(this IEnumerable<ParcelaCustoApuracaoDto> parcelasDto)
        {
            var parceleasdDtoList = parcelasDto.ToListEmptyWhenNull<ParcelaCustoApuracaoDto>();
            if (!parceleasdDtoList.Any())
                return new List<ParcelaCustoApuracao>();

            return parceleasdDtoList
                .Select(x => Morfar(x)).ToList();
        }

        /// <summary>
        /// Public, so other mappers can share the same string-to-id rule. An input such as "abc",
        /// an empty string or null fails TryParse and gives default(ObjectId) instead of throwing.
        /// </summary>
        public static ObjectId ObterObjectId(string valor)
        {
            return ObjectId.TryParse(valor, out var id) ? id : default(ObjectId);
        }

        private static RegimeTributario ObterRegimeTributario(int codigo)
        {
            // A positive code creates the regime through a new factory on each call. A code of
            // zero or below yields null, matching the 0 that the projection sends for a missing
            // regime.
            return codigo > 0 ? new RegimeTributarioFactory().Criar(codigo) : null;
        }
    }
}
