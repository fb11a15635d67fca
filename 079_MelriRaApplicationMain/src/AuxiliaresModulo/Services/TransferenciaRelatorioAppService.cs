/*
 * Builds the transfer report list. It composes a query specification from the company scope, the
 * source and destination accounts, the competence date range and the status, then runs it against
 * the transfer read repository and turns each result into a DTO. Issuer persons are fetched once
 * up front and matched in memory to each transfer's company reference, so each DTO carries its
 * company data.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Application.Core.Contracts.AuxiliaresModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.FinanceirosProjection.Transferencias;
using MelriRa.Application.Main.Dto.Financeiros.Transferencias;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Transferencias;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Application.Main.AuxiliaresModulo.Services
{
    public class TransferenciaRelatorioAppService : ITransferenciaRelatorioAppService
    {
        private readonly ITransferenciaRepositoryRead _transferenciaRepositoryRead;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        public TransferenciaRelatorioAppService(ITransferenciaRepositoryRead transferenciaRepositoryRead, IPessoaRepositoryRead pessoaRepositoryRead)
        {
            _transferenciaRepositoryRead = transferenciaRepositoryRead;
            _pessoaRepositoryRead = pessoaRepositoryRead;
        }

        public IEnumerable<TransferenciaDto> ObterListaDeTransferencias(DateTime dataInicial, DateTime dataFinal, int situacao, string contaOrigem, string contaDestino, IUsuarioIdentity usuarioIdentity, bool consolidado)
        {
            // When consolidado is false the chain starts from the logged user's company, otherwise
            // from all transfers; both then narrow by source account and then by destination
            // account.
            var specFilter =  (!consolidado) ? TransferenciaSpecification.PorContaDestino(TransferenciaSpecification.PorContaOrigem(TransferenciaSpecification.PorEmpresa(usuarioIdentity.IdEmpresa), contaOrigem), contaDestino)
                                                                : TransferenciaSpecification.PorContaDestino(TransferenciaSpecification.PorContaOrigem(TransferenciaSpecification.All(), contaOrigem), contaDestino);
            // A status of 99 keeps only the date range and a status equal to incluido adds the
            // included filter; any other number falls through to the reversed filter, so it still
            // returns reversed transfers.
            var spec = situacao.Equals(99) ? TransferenciaSpecification.PorDataHoraCompetencia(specFilter, dataInicial, dataFinal) 
                                  : situacao.Equals((int)SituacoesTransferencias.Situacoes.incluido) ? TransferenciaSpecification.PorIncluida(TransferenciaSpecification.PorDataHoraCompetencia(specFilter, dataInicial, dataFinal))
                                  : TransferenciaSpecification.PorEstornada(TransferenciaSpecification.PorDataHoraCompetencia(specFilter, dataInicial, dataFinal));

            var pessoaEmitente = PessoaSpecifications.PorEmitente();
            // Loaded once before the loop, so each transfer searches this in-memory set instead of
            // querying per transfer.
            var empresas = _pessoaRepositoryRead.Find(pessoaEmitente);

            var transferencias = _transferenciaRepositoryRead.Find(spec);
            var projection = new List<TransferenciaDto>();
            foreach (var transferencia in transferencias)
            {
                var transferenciaListar = TransferenciaProjection.ProjectedAsDto(transferencia);
                // If no issuer has an Id equal to the transfer's EmpresaReferencia, FirstOrDefault
                // yields null and that null is what gets projected.
                transferenciaListar.Empresa = PessoaProjection.ProjectedAsDto(empresas.FirstOrDefault(a => a.Id.Equals(transferencia.EmpresaReferencia)));
                projection.Add(transferenciaListar);
            }
            return projection;
        }
    }
}
