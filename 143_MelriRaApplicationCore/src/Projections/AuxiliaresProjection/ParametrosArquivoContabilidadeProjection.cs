/*
 * Converts the accounting-file parameters entity to its DTO and back, as extension methods.
 * ProjectedAsDto flattens the entity into one DTO per target system (Fortes, CSV, Efph, Dominio,
 * Siescon) and returns a null-object DTO when the entity is null. Morfar reads those sections back
 * into a FluentFactory builder and calls Criar. The null object links the two directions: a null
 * entity projects to ParametrosArquivoContabilidadeDtoNull, and Morfar turns that type back into
 * null. Both directions use private helpers for the CSV property list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.ArquivoCsv.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
    public static class ParametrosArquivoContabilidadeProjection
    {
        /// <summary>
        /// FortesFiscal, ArquivoCsv, Efph, Dominio and Siescon on obj are read without a null
        /// check, so obj must carry all of them or member access throws NullReferenceException.
        /// </summary>
        public static ParametrosArquivoContabilidadeDto ProjectedAsDto(this ParametrosArquivoContabilidade obj)
        {
            if (obj != null)
            {
                // DataInicial and DataFinal are set to DateTime.MinValue instead of coming from
                // obj, and Questor and AlterdataContabil get default-constructed DTOs with nothing
                // copied into them. The finished DTO is then handed, together with obj, to a
                // further ProjectedAsDto overload. Its result is cast with as, so anything other
                // than a ParametrosArquivoContabilidadeDto reaches the caller as null.
                return new ParametrosArquivoContabilidadeDto
                {
                    DataInicial = DateTime.MinValue,
                    DataFinal = DateTime.MinValue,
                    CodigoArquivoContabilidadePosicionado = obj.CodigoArquivoContabilidadePosicionado,
                    Fortes = new FortesFiscalDto()
                    {
                        CodigoEstabelecimento = obj.FortesFiscal.CodigoEstabelecimento.ToStringEmptyWhenNull(),
                        NomeEmpresa = obj.FortesFiscal.NomeEmpresa.ToStringEmptyWhenNull(),
                        EstabelecimentoContribuinteIpi = obj.FortesFiscal.EstabelecimentoContribuinteIpi,
                        RegimeTributacao = obj.FortesFiscal.RegimeTributario,
                        Observacao = obj.FortesFiscal.Observacao.ToStringEmptyWhenNull(),
                        CalculaFecop = obj.FortesFiscal.CalculaFecop,
                        NumeroAIDF = obj.FortesFiscal.NumeroAIDF.ToStringEmptyWhenNull(),
                        TipoArquivo = obj.FortesFiscal.TipoArquivo,
                        RegimeAliquotasEspecificas = obj.FortesFiscal.RegimeAliquotasEspecificas,
                        GerarRegistroOutrosValoresEFormasPagamento = obj.FortesFiscal.GerarRegistroOutrosValoresEFormasPagamento
                    },

                    Questor = new QuestorContabilDto(),

                    ArquivoCsv = new ArquivoCsvDto()
                    {
                        Separador = obj.ArquivoCsv.Separador,
                        PropriedadesSelecionadas = obj.ArquivoCsv.PropriedadesSelecionadas.ProjectedAsCollectionDto(),
                        GerarCabecalho = obj.ArquivoCsv.GerarCabecalho
                    },

                    Efph = new EfphDto()
                    {
                        HistoricoIdentificadorEntrada = obj.Efph.HistoricoIdentificadorEntrada,
                        HistoricoIdentificadorSaida = obj.Efph.HistoricoIdentificadorSaida,
                        TipoArquivo = obj.Efph.TipoArquivo
                    },

                    Dominio = new DominioDto()
                    {
                        TipoContribuicaoPisCofins = obj.Dominio.TipoContribuicaoPisCofins.ToStringEmptyWhenNull(),
                    },

                    AlterdataContabil = new AlterdataContabilDto(),

                    Siescon = new SiesconDto()
                    {
                        CodigoEstabelecimento = obj.Siescon.CodigoEstabelecimento.ToStringEmptyWhenNull(),
                        TipoArquivo = obj.Siescon.TipoArquivo
                    },
                    EmailResposta = obj.EmailResposta.ToStringEmptyWhenNull(),
                    CorpoEmail = obj.CorpoEmail.ToStringEmptyWhenNull()
                }.ProjectedAsDto(obj) as ParametrosArquivoContabilidadeDto;
            }
            // A null entity yields the null-object DTO rather than null. Morfar recognises this
            // type and maps it back to null, so null survives a round trip.
            return new ParametrosArquivoContabilidadeDtoNull();
        }

        static IEnumerable<PropriedadeCsvDto> ProjectedAsCollectionDto(this IEnumerable<PropriedadeCsv> lista)
        {
            // A null list is replaced with an empty one first. Select is deferred, so the DTOs are
            // built each time the result is enumerated, not here.
            return lista.ToListEmptyWhenNull().Select(x => new PropriedadeCsvDto()
            {
                Descricao = x.Descricao.ToStringEmptyWhenNull(),
                Identificador = x.Identificador.ToStringEmptyWhenNull(),
                Posicao = x.Posicao
            });
        }


        /// <summary>
        /// The base fields are set for every DTO that is not the null object. That step
        /// dereferences dto.Fortes, dto.ArquivoCsv and dto.Efph, so they must be non-null
        /// references; a null object counts as non-null.
        /// </summary>
        public static ParametrosArquivoContabilidade Morfar(this ParametrosArquivoContabilidadeDto dto, string empresaReferencia)
        {
            // The null-object DTO that ProjectedAsDto produces for a null entity maps back to null
            // before any builder is created.
            if (dto.Is<ParametrosArquivoContabilidadeDtoNull>()) return null;

            // EmailResposta and CorpoEmail keep null as null; only a non-null value is passed
            // through ToStringEmptyWhenNull.
            var factory = FluentFactory<ParametrosArquivoContabilidadeFactory>.Init()
                .SetarId(dto.Id)
                .SetarDataInicial(dto.DataInicial)
                .SetarDataFinal(dto.DataFinal)

                .SetarEmpresaReferencia(empresaReferencia)

                .SetarCodigoEstabelecimento(dto.Fortes.CodigoEstabelecimento)
                .SetarNomeEmpresa(dto.Fortes.NomeEmpresa)
                .SetarEstabelecimentoContribuinteIpi(dto.Fortes.EstabelecimentoContribuinteIpi)
                .SetarRegimeTributario(dto.Fortes.RegimeTributacao)
                .SetarObservacao(dto.Fortes.Observacao)
                .SetarCalculaFecop(dto.Fortes.CalculaFecop)
                .SetarNumeroAIDF(dto.Fortes.NumeroAIDF)
                .SetarGerarRegistroIiv(dto.Fortes.GerarRegistroIiv)

                .SetarSeparador(dto.ArquivoCsv.Separador)
                .SetarGerarCabecalho(dto.ArquivoCsv.GerarCabecalho)
                .SetarPropriedadesSelecionadas(dto.ArquivoCsv.PropriedadesSelecionadas.MorfarCollection())
                .SetarCodigoArquivoContabilidadePosicionado(dto.CodigoArquivoContabilidadePosicionado)
                .SetarHistoricoIdentificadorEntrada(dto.Efph.HistoricoIdentificadorEntrada)
                .SetarHistoricoIdentificadorSaida(dto.Efph.HistoricoIdentificadorSaida)
                .SetarEmailResposta(dto.EmailResposta == null ? null : dto.EmailResposta.ToStringEmptyWhenNull())
                .SetarCorpoEmail(dto.CorpoEmail == null ? null : dto.CorpoEmail.ToStringEmptyWhenNull());


            // The Fortes inventory fields are set only when the Fortes section is not its null
            // object. The builder is reassigned so that Criar is later called on whatever this
            // chain returns.
            if (dto.Fortes.IsNot<FortesFiscalDtoNull>())
            {
                factory = factory
                          .SetarDataInventario(dto.Fortes.DataInventario)
                          .SetarMotivoInventario(dto.Fortes.MotivoInventario)
                          .SetarTipoArquivoFortes(dto.Fortes.TipoArquivo)
                          .SetarValorEscriturarInventario(dto.Fortes.ValorEscriturarInventario)
                          .SetarRegimeAliquotasEspecificas(dto.Fortes.RegimeAliquotasEspecificas)
                          .SetarGerarRegistroOutrosValoresEFormasPagamento(dto.Fortes.GerarRegistroOutrosValoresEFormasPagamento)
                          .SetarGerarSomenteMovimentacoesCompoeTotalFinanceiro(dto.Fortes.GerarSomenteMovimentacoesCompoeTotalFinanceiro);
            }



            // This block runs after the Fortes block and calls SetarDataInventario,
            // SetarMotivoInventario and SetarValorEscriturarInventario again. When both sections
            // are real DTOs, the Efph values are the last ones passed for those three.
            // MotivoInventario is cast to int here.
            if (dto.Efph.IsNot<EfphDtoNull>())
            {
                factory = factory
                          .SetarGerarInventario(dto.Efph.GerarInventario)
                          .SetarDataInventario(dto.Efph.DataInventario)
                          .SetarMotivoInventario((int)dto.Efph.MotivoInventario)
                          .SetarValorEscriturarInventario(dto.Efph.ValorEscriturarInventario)
                          .SetarTipoArquivoEfph(dto.Efph.TipoArquivo);
            }



            // The Dominio code goes through IsEmptyUseNull instead of being passed as is.
            if (dto.Dominio.IsNot<DominioDtoNull>())
            {
                factory = factory
                          .SetarDominioTipoContribuicaoPisCofins(dto.Dominio.TipoContribuicaoPisCofins.IsEmptyUseNull());
            }



            // SetarCodigoEstabelecimento was already called with the Fortes code. With a real
            // Siescon section it is called again with the Siescon code, which is then the last
            // value passed.
            if (dto.Siescon.IsNot<SiesconDtoNull>())
            {
                factory = factory
                          .SetarCodigoEstabelecimento(dto.Siescon.CodigoEstabelecimento)
                          .SetarTipoArquivoSiescon(dto.Siescon.TipoArquivo);
            }

            return factory.Criar();
        }

        /// <summary>
        /// Unlike ProjectedAsCollectionDto there is no null guard here, so a null list makes
        /// Enumerable.Select throw ArgumentNullException. The result is deferred, so the entities
        /// are created only when the result is enumerated.
        /// </summary>
        static IEnumerable<PropriedadeCsv> MorfarCollection(this IEnumerable<PropriedadeCsvDto> lista)
        {
            return lista.Select(x => new PropriedadeCsv(x.Descricao, x.Identificador, x.Posicao));
        }
    }
}
