/*
 * Records credit-service query results for a person and lists them back. Salvar builds the entity
 * with a fluent builder, taking the user name from the caller's identity instead of the DTO, and
 * awaits the write repository's AddAsync. Obter filters the read repository by the parsed person
 * reference and maps each match to a DTO, newest first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class ConsultaServicoCreditoAppService : IConsultaServicoCreditoAppService
    {
        private readonly IRepositoryBaseWrite<ConsultaServicoCredito> _consultaServicoCreditoRepositoryBaseWrite;
        private readonly IRepositoryRead<ConsultaServicoCredito> _consultaServicoCreditoRepositoryRead;
        
        public ConsultaServicoCreditoAppService(
            IRepositoryBaseWrite<ConsultaServicoCredito> consultaServicoCreditoRepositoryBaseWrite,
            IRepositoryRead<ConsultaServicoCredito> consultaServicoCreditoRepositoryRead)
        {
            _consultaServicoCreditoRepositoryBaseWrite = consultaServicoCreditoRepositoryBaseWrite;
            _consultaServicoCreditoRepositoryRead = consultaServicoCreditoRepositoryRead;
        }

        public async Task Salvar(ConsultaServicoCreditoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // Only the person reference, the two return fields and the identity's user name go
            // into the builder, so the DTO's own NomeUsuario is never copied.
            var consulta = ConsultaServicoCredito.Criar()
                .ComPessoaReferencia(dto.PessoaReferencia)
                .ComNomeUsuario(usuarioIdentity.NomeUsuario)
                .ComRetornoConsulta(dto.RetornoConsulta)
                .ComRetornoConsultaHtml(dto.RetornoConsultaHtml)
                .Build();

            await _consultaServicoCreditoRepositoryBaseWrite.AddAsync(consulta);
        }

        public Task<IEnumerable<ConsultaServicoCreditoDto>> Obter(string pessoaReferencia)
        {
            // GetByFields takes an array of predicates; this one holds a single match on the
            // person reference, which is parsed from the string inside the expression.
            Expression<Func<ConsultaServicoCredito, bool>>[] queryPredicates = {
                x => x.PessoaReferencia.Equals(HelperObjectId.TryParseReferencia(pessoaReferencia)),
            };

            var listaConsultaOutrasInf = _consultaServicoCreditoRepositoryRead.GetByFields(queryPredicates);

            // OrderByDescending and Select are deferred, so sorting and mapping run only when the
            // caller enumerates the result; the as cast yields null for any item whose projection
            // is not a ConsultaServicoCreditoDto.
            IEnumerable<ConsultaServicoCreditoDto> lista = listaConsultaOutrasInf
                .OrderByDescending(x => x.DataInclusao)
                .Select(
                    x =>
                        EntityProjection.ProjectedAsDto(new ConsultaServicoCreditoDto
                        {
                            PessoaReferencia = HelperObjectId.ToStringEmptyWhenDefault(x.PessoaReferencia),
                            NomeUsuario = HelperString.ToStringEmptyWhenNull(x.NomeUsuario),
                            RetornoConsultaHtml = HelperString.ToStringEmptyWhenNull(x.RetornoConsultaHtml),
                            RetornoConsulta = x.RetornoConsulta
                        }, x) as ConsultaServicoCreditoDto);

            // The task only returns the sequence built above, so no extra work is moved onto it.
            return Task.Factory.StartNew(() => lista);
        }
    }
}
