/*
 * Converts veterinary consultations between the domain Consulta and ConsultaDto, one at a time or
 * as sequences. A null consulta becomes a ConsultaDtoNull placeholder, and Morfar turns that
 * placeholder back into null. Item lists go through the item projections imported from the
 * movements namespace.
 */
using MelriRa.Application.Core.Projections.MovimentacoesProjection;
using MelriRa.Application.Main.Dto.Cadastros.Animais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Animais;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Application.Core.Projections.CadastrosProjection.Animais
{
    public static class ConsultaProjection
    {
        public static ConsultaDto ProjectedAsDto(this Consulta consulta)
        {
            // A null consulta yields the ConsultaDtoNull sentinel rather than null, and Morfar
            // recognises that sentinel on the way back.
            if (consulta.IsNull())
            {
                return new ConsultaDtoNull();
            }

            if (!consulta.IsNull())
            {
                // VeterinarioReferencia and Observacao go through ToStringOrEmpty, so a null
                // arrives as text, while the other text fields are copied as they are; DavOsGerado
                // returns through SetarFaturado in Morfar.
                return new ConsultaDto
                {
                    VeterinarioReferencia = consulta.VeterinarioReferencia.ToStringOrEmpty(),
                    Anamnese = consulta.Anamnese,
                    SuspeitaClinica = consulta.SuspeitaClinica,
                    SinaisClinicos = consulta.SinaisClinicos,
                    Diagnostico = consulta.Diagnostico,
                    Tratamento = consulta.Tratamento,
                    ExamesSolicitados = consulta.ExamesSolicitados,
                    Observacao = consulta.Observacao.ToStringOrEmpty(),
                    DataConsulta = consulta.DataConsulta,
                    Agendado = consulta.Agendado,
                    Itens = consulta.Itens.ProjectedAsCollectionDto(),
                    DavOsGerado = consulta.DavOsGerado
                };
            }

            return new ConsultaDtoNull();
        }

        public static Consulta Morfar(this ConsultaDto consultaDto)
        {
            if (!consultaDto.Is<ConsultaDtoNull>())
            {
                // The setters run in chain order before Criar builds the Consulta; items are
                // converted first and typed as an IItem array for AdicionarItens.
                return FluentFactory<ConsultaFactory>
                    .Init()
                    .SetarVeterinarioReferencia(consultaDto.VeterinarioReferencia)
                    .SetarAnamnese(consultaDto.Anamnese)
                    .SetarSuspeitaClinica(consultaDto.SuspeitaClinica)
                    .SetarSinaisClinicos(consultaDto.SinaisClinicos)
                    .SetarDiagnostico(consultaDto.Diagnostico)
                    .SetarTratamento(consultaDto.Tratamento)
                    .SetarExamesSolicitados(consultaDto.ExamesSolicitados)
                    .SetarObservacao(consultaDto.Observacao)
                    .SetarDataConsulta(consultaDto.DataConsulta)
                    .SetarAgendado(consultaDto.Agendado)
                    .AdicionarItens(consultaDto.Itens.MorfarCollection().ToArray<IItem>())
                    .SetarFaturado(consultaDto.DavOsGerado)
                    .Criar();
            }

            return null;
        }

        /// <summary>
        /// Any is tested on the ToListEmptyWhenNull result, but Select runs lazily on the original
        /// sequence, so Morfar reruns on each enumeration and a ConsultaDtoNull element gives a
        /// null entry.
        /// </summary>
        public static IEnumerable<Consulta> MorfarCollection(this IEnumerable<ConsultaDto> consultasDto)
        {
            if (consultasDto.ToListEmptyWhenNull().Any())
            {
                return consultasDto.Select(Morfar);
            }

            return Enumerable.Empty<Consulta>();
        }

        /// <summary>
        /// Unlike MorfarCollection, this materialises with ToList, so each consulta is projected
        /// once.
        /// </summary>
        public static IEnumerable<ConsultaDto> ProjectedAsCollectionDto(this IEnumerable<Consulta> consultas)
        {
            var list = consultas.ToListEmptyWhenNull();
            if (list.Any())
            {
                var projections = list.Select(ProjectedAsDto).ToList();
                return projections;
            }

            return Enumerable.Empty<ConsultaDto>();
        }
    }
}
