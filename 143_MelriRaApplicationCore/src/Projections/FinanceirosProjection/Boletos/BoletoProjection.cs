/*
 * Converts Boleto entities to and from DTOs in both directions. ProjectedAsDto builds the full
 * DTO. ProjectedAsBoletoVisualizacaoDto builds a flat view that takes most of its fields from the
 * linked ParcelaRecebimento and its Pessoa. Morfar rebuilds an entity from a BoletoDto through
 * BoletoFactory. A null entity becomes a BoletoDtoNull or BoletoVisualizacaoDtoNull object instead
 * of null, and Morfar turns a BoletoDtoNull back into null, so the null marker survives a round
 * trip. The collection methods apply the single-item methods to each element.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Projections.FinanceirosProjection.PagamentosRecebimentos;
using MelriRa.Application.Main.Dto.Financeiros.Boleto;
using MelriRa.Domain.Main.Aggregates;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Boletos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Application.Core.Projections.FinanceirosProjection.Boletos
{
    public static class BoletoProjection
    {
        public static BoletoDto ProjectedAsDto(this Boleto boleto)
        {
            if (boleto.IsNull())
                return new BoletoDtoNull();

            // EntityProjection.ProjectedAsDto gets the DTO together with the entity, so anything
            // it sets from the entity comes on top of the Boleto fields listed here. It returns
            // the base type, which is why the result is cast back to BoletoDto.
            return (BoletoDto)EntityProjection.ProjectedAsDto(new BoletoDto
            {
                DataProcessamento = boleto.DataProcessamento,
                DataRemessa = boleto.DataRemessa,
                NossoNumero = boleto.NossoNumero.ToStringEmptyWhenNull(),
                ParcelaRecebimento = boleto.ParcelaRecebimento.ProjectedAsRecebimentoBoletoDto(),
                SituacaoBoleto = boleto.Situacao,
                NumeroSequencialArquivoRemessaDiaria = boleto.NumeroSequencialArquivoRemessaDiaria,
                NumeroSequencialArquivo = boleto.NumeroSequencialArquivo,
                NossoNumeroFormatado = boleto.NossoNumeroFormatado.ToStringEmptyWhenNull(),
                Documento = boleto.Documento.ToStringEmptyWhenNull(),
                SolicitacaoDeBaixa = boleto.SolicitacaoDeBaixa,
                AlteracaoVencimento = boleto.AlteracaoVencimento,
                Antecipado = boleto.Antecipado,
                DataAntecipacao = boleto.DataAntecipacao,
                ParcelaPagamentoAntecipacaoReferencia = boleto.ParcelaPagamentoAntecipacaoReferencia.ToStringEmptyWhenNull(),
            }, boleto);
        }

        public static IEnumerable<BoletoDto> ProjectedAsCollectionDto(
            this IEnumerable<Boleto> boletos)
        {
            // The list is built only to test for emptiness. The Select runs over the original
            // sequence, so a non-empty input is enumerated again, lazily. A null or empty input
            // gives an empty sequence typed as BoletoDtoNull, which IEnumerable covariance lets
            // stand in for IEnumerable<BoletoDto>.
            return !boletos.ToListEmptyWhenNull().Any()
                ? Enumerable.Empty<BoletoDtoNull>()
                : boletos.Select(ProjectedAsDto);
        }

        public static BoletoVisualizacaoDto ProjectedAsBoletoVisualizacaoDto(this Boleto boleto)
        {
            if (boleto.IsNull())
                return new BoletoVisualizacaoDtoNull();

            // Unlike ProjectedAsDto, this view is built directly, without EntityProjection. It
            // reads ParcelaRecebimento and its Pessoa with no null checks, so the boleto must
            // arrive with both loaded.
            return new BoletoVisualizacaoDto
            {
                NossoNumeroFormatado = boleto.NossoNumeroFormatado.ToStringEmptyWhenNull(),
                Documento = boleto.ParcelaRecebimento.Documento.ToStringEmptyWhenNull(),
                Ordem = boleto.ParcelaRecebimento.Ordem,
                Nome = boleto.ParcelaRecebimento.Pessoa.Nome.ToStringEmptyWhenNull(),
                Fantasia = boleto.ParcelaRecebimento.Pessoa.IsJuridica
                    ? boleto.ParcelaRecebimento.Pessoa.To<Juridica>().NomeFantasia.ToStringEmptyWhenNull()
                    : string.Empty,
                CpfCnpj = boleto.ParcelaRecebimento.Pessoa.CpfCnpjFormatado.ToStringEmptyWhenNull(),
                Valor = boleto.ParcelaRecebimento.Valor,
                Descricao = boleto.ParcelaRecebimento.Descricao.ToStringEmptyWhenNull(),
                DataEmissao = boleto.ParcelaRecebimento.DataEmissao,
                DataVencimento = boleto.ParcelaRecebimento.Vencimento,
                NomeUsuario = boleto.ParcelaRecebimento.NomeUsuario?.ToLower().PrimeiraLetraMaiuscula().ToStringEmptyWhenNull() ?? string.Empty,
                DataProcessamento = boleto.DataProcessamento,
                DataRemessa = boleto.DataRemessa,
                Antecipado = boleto.Antecipado,
                DataAntecipacao = boleto.DataAntecipacao,
                DataQuitacao = boleto.ParcelaRecebimento.DataQuitacao,
            };
        }

        public static IEnumerable<BoletoVisualizacaoDto> ProjectedAsCollectionBoletoVisualizacaoDto(
            this IEnumerable<Boleto> boletos)
        {
            return !boletos.ToListEmptyWhenNull().Any()
                ? Enumerable.Empty<BoletoVisualizacaoDtoNull>()
                : boletos.Select(ProjectedAsBoletoVisualizacaoDto);
        }

        /// <summary>
        /// Reverses ProjectedAsDto: a BoletoDtoNull gives null, and anything else goes through the
        /// BoletoFactory builder and is finished by Criar. The caller supplies empresaReferencia
        /// because the DTO does not carry it.
        /// </summary>
        public static Boleto Morfar(this BoletoDto boleto, ObjectId empresaReferencia)
        {
            if (boleto.Is<BoletoDtoNull>())
                return null;

            return BoletoFactory
                .Init()
                .SetarSituacao(boleto.SituacaoBoleto)
                .SetarDataProcessamento(boleto.DataProcessamento)
                .SetarDataRemessa(boleto.DataRemessa)
                .SetarEmpresaReferencia(empresaReferencia)
                .SetarNossoNumero(boleto.NossoNumero)
                .SetarParcelaReceberReferencia(ObjectId.Parse(boleto.ParcelaRecebimento.Id))
                .SetarAtivo(boleto.Ativo)
                .SetarId(boleto.Id)
                .SetarVersao(boleto.Versao)
                .SetarNumeroSequencialArquivoRemessa(boleto.NumeroSequencialArquivoRemessaDiaria)
                .SetarNumeroSequencialArquivo(boleto.NumeroSequencialArquivo)
                .SetarContaReferencia(ObjectId.Parse(boleto.ParcelaRecebimento.Conta.Id))
                .SetarNossoNumeroFormatado(boleto.NossoNumeroFormatado)
                .SetarDocumento(boleto.Documento)
                .SetarSolicitacaoDeBaixa(boleto.SolicitacaoDeBaixa)
                .SetarAlteracaoVencimento(boleto.AlteracaoVencimento)
                .SetarAntecipado(boleto.Antecipado)
                .SetarDataAntecipacao(boleto.DataAntecipacao)
                .SetarParcelaPagamentoAntecipacaoReferencia(boleto.ParcelaPagamentoAntecipacaoReferencia)
                .Criar();
        }

        public static IEnumerable<Boleto> MorfarCollection(
            this IEnumerable<BoletoDto> boletos,
            ObjectId empresaReferencia)
        {
            // A sequence that passes Is<IEnumerable<BoletoDtoNull>>, such as the empty one
            // ProjectedAsCollectionDto returns, maps to null rather than to an empty sequence. Any
            // other sequence is mapped lazily through Morfar, and each BoletoDtoNull element
            // inside it becomes a null entry.
            return !boletos.Is<IEnumerable<BoletoDtoNull>>()
                ? boletos.Select(boleto => boleto.Morfar(empresaReferencia))
                : null;
        }
    }
}
