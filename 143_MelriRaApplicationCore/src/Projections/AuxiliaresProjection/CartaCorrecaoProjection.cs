/*
 * Maps generic correction letters (CartaCorrecao) and their history entries between domain
 * entities and DTOs. Null entities become null-object DTOs, and null collections become empty
 * ones. The letter projection first uses the NF-e access key, then switches to the CT-e key when
 * the entity is a CartaCorrecaoCTe. Processed history entries add status code and protocol. Morfar
 * builds the entity through CartaCorrecaoFactory using company data from the Emitente.
 */
using MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.CartasCorrecao;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class CartaCorrecaoProjection
    {
        public static CartaCorrecaoDto ProjectedAsDto(this CartaCorrecao cartaCorrecao)
        {
            if (cartaCorrecao.IsNull())
            {
                return new CartaCorrecaoDtoNull();
            }

            // ChaveAcessoDocumentoFiscal starts as the NF-e key. The CT-e branch below may replace
            // it.
            var cartaCorrecaoDto = new CartaCorrecaoDto()
            {
                Descricao = cartaCorrecao.MensagemCorrecao.ToStringEmptyWhenNull(),
                Sequencia = cartaCorrecao.Sequencia,
                Situacao = cartaCorrecao.Situacao.RetornarDescricao(),
                MovimentacaoReferencia = cartaCorrecao.MovimentacaoReferencia.ToStringOrEmpty(),
                Motivo = cartaCorrecao.Historico.Motivo.ToStringEmptyWhenNull(),
                DataHora = cartaCorrecao.Historico.DataHora,
                Efetivado = cartaCorrecao.Situacao == SituacaoCartaCorrecao.Processado,
                Historicos = cartaCorrecao.Historicos.ProjectedAsCollectionDto(),
                ChaveAcessoDocumentoFiscal = cartaCorrecao.ChaveAcessoNFe.ToStringEmptyWhenNull()
            };

            // When the letter is a CartaCorrecaoCTe, the CT-e access key overwrites the NF-e key,
            // so the DTO exposes whichever document the letter refers to.
            cartaCorrecao.ToDo<CartaCorrecaoCTe>(cartaCorrecaoCte =>
            {
                cartaCorrecaoDto.ChaveAcessoDocumentoFiscal = cartaCorrecaoCte.ChaveAcessoCTe.ToStringEmptyWhenNull();
            });

            // Status code and protocol exist only on processed history entries. Other entries
            // leave these DTO fields unset.
            cartaCorrecao.Historico.ToDo<HistoricoCartaCorrecaoProcessada>(x =>
            {
                cartaCorrecaoDto.CodigoStatus = x.CodigoStatus;
                cartaCorrecaoDto.Protocolo = x.Protocolo.ToStringEmptyWhenNull();
            });

            return (CartaCorrecaoDto)cartaCorrecaoDto.ProjectedAsDto(cartaCorrecao);
        }

        public static HistoricoCartaCorrecaoDto ProjectedAsDto(this HistoricoCartaCorrecao historico)
        {
            if (historico.IsNull())
            {
                return new HistoricoCartaCorrecaoDtoNull();
            }

            var historicoDto = new HistoricoCartaCorrecaoDto()
            {
                Situacao = historico.Situacao.RetornarDescricao(),
                NomeUsuario = historico.NomeUsuario?.ToLower().PrimeiraLetraMaiuscula().ToStringEmptyWhenNull() ?? string.Empty,
                DataHora = historico.DataHora,
                Observacao = historico.Motivo.ToStringEmptyWhenNull()
            };

            // For a processed entry, the plain Motivo in Observacao is replaced by status, motivo
            // and protocol joined with single spaces. For example, status 100, motivo "ok" and
            // protocol "9" give "100 ok 9". Null parts leave empty gaps.
            historico.ToDo<HistoricoCartaCorrecaoProcessada>(x =>
            {
                historicoDto.Observacao = $"{x.CodigoStatus} {x.Motivo.ToStringEmptyWhenNull()} {x.Protocolo.ToStringEmptyWhenNull()}";
            });

            return historicoDto;
        }

        public static IEnumerable<CartaCorrecaoDto> ProjectedAsCollectionDto(this IEnumerable<CartaCorrecao> cartasCorrecao)
        {
            var cartasCorrecaoDto = cartasCorrecao.ToListEmptyWhenNull();

            if (cartasCorrecaoDto.Any())
            {
                return cartasCorrecaoDto.Select(ProjectedAsDto);
            }
            
            // Empty input gives an empty list typed to the null-object DTO, which is valid through
            // IEnumerable covariance.
            return new List<CartaCorrecaoDtoNull>();
        }

        public static IEnumerable<HistoricoCartaCorrecaoDto> ProjectedAsCollectionDto(this IEnumerable<HistoricoCartaCorrecao> historicos)
        {
            var historicosDto = historicos.ToListEmptyWhenNull();

            if (historicosDto.Any())
            {
                // The projection is deferred, so each history entry is mapped when the result is
                // enumerated.
                return historicosDto.Select(ProjectedAsDto);
            }

            return new List<HistoricoCartaCorrecaoDtoNull>();
        }

        public static CartaCorrecao Morfar(this CartaCorrecaoDto cartaCorrecaoDto, string nomeUsuario, Emitente empresa, string chaveAcessoNfe)
        {
            // Only a real DTO builds an entity. The CPF/CNPJ and the UF IBGE code are read from
            // the company's main national address, and the NF-e key and user come from the caller.
            if (cartaCorrecaoDto.Is<CartaCorrecaoDtoNull>().IsFalse())
            {
                return CartaCorrecaoFactory.Init()
                     .SetarCpfCnpj(empresa.CpfCnpj)
                     .SetarCodigoIbgeUf(empresa.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge)
                     .SetarDescricao(cartaCorrecaoDto.Descricao)
                     .SetarSequencia(cartaCorrecaoDto.Sequencia)
                     .SetarMovimentacaoReferencia(cartaCorrecaoDto.MovimentacaoReferencia)
                     .SetarNomeUsuario(nomeUsuario)
                     .SetarChaveAcessoNFe(chaveAcessoNfe)
                     .SetarAtivo(cartaCorrecaoDto.Ativo)
                     .SetarVersao(cartaCorrecaoDto.Versao)
                     .SetarId(cartaCorrecaoDto.Id)
                     .Criar();
            }
            // A CartaCorrecaoDtoNull yields null.
            return default;
        }
    }

}
