/*
 * Application service for a tree of chart-of-accounts entries (PlanoConta), reading through a tree
 * read repository and writing through a tree write repository. New entries are either saved as
 * roots or inserted under an ancestor looked up by unique code. Updates load the existing entry by
 * code and merge the incoming data into it. Searches expand every stored entry with Obter, order
 * by code length and filter on Ativo and description. Every result is mapped to DTOs through
 * PlanoContaProjection.
 */
using MelriRa.Application.Core.Contracts.FinanceirosModulo;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Application.Core.Projections.FinanceirosProjection;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Threading.Tasks;
using System;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PlanosConta;
using MelriRa.Application.Main.Dto.Financeiros.PlanosConta;

namespace MelriRa.Application.Main.FinanceirosModulo.Services
{
    public class PlanoContaAppService : IPlanoContaAppService
    {
        /// <summary>
        /// Read side, used for lookups by unique code, full listings and field filters; writes go
        /// through the separate tree write repository.
        /// </summary>
        private readonly IRepositoryTreeRead<PlanoConta> _planoContaRepositoryRead;
        private readonly IRepositoryTreeWrite<PlanoConta> _planoContaRepositoryWrite;

        public PlanoContaAppService(IRepositoryTreeRead<PlanoConta> planoContaRepositoryRead, IRepositoryTreeWrite<PlanoConta> planoContaRepositoryWrite)
        {
            _planoContaRepositoryRead = planoContaRepositoryRead;
            _planoContaRepositoryWrite = planoContaRepositoryWrite;
        }

        public async Task<PlanoContaDto> Adicionar(PlanoContaDto planoContaDto)
        {
            AssertionConcern.AssertArgumentNotNull(planoContaDto, "planoContaDto");

            var planoConta = PlanoContaProjection.Morfar(planoContaDto);
            // Principal entries are saved directly as roots; any other entry needs an existing
            // ancestor.
            if (planoContaDto.IsPrincipal)
            {
                _planoContaRepositoryWrite.Add(planoConta);
            }
            else
            {
                // The ancestor must exist, or the assertion in ObterPlanoConta stops the insert.
                var planoContaInsert = ObterPlanoConta(planoContaDto.CodigoUnicoAntecessor);
                // The child inherits the ancestor's Tipo before being attached.
                planoConta.AtualizarTipo(planoContaInsert.Tipo);
                // The node returned by the ancestor replaces the mapped instance, so later steps
                // and the returned DTO use that node.
                planoConta = planoContaInsert.Adicionar(planoConta);
                // The ancestor, not the new child, is passed to Update.
                _planoContaRepositoryWrite.Update(planoContaInsert);
            }
            planoConta.Adicionar();

            return await Task.Factory.StartNew(() => PlanoContaProjection.ProjectedAsDto(planoConta));
        }

        private PlanoConta ObterPlanoConta(string codigoUnico)
        {
            var planoConta = _planoContaRepositoryRead.GetByCodigoUnico(codigoUnico);
            // The message given here is the text reported when no entry has that code.
            AssertionConcern.AssertArgumentNotNull(planoConta, "Plano de conta não localizado!");
            return planoConta;
        }

        public async Task<PlanoContaDto> Atualizar(PlanoContaDto planoContaDto)
        {
            AssertionConcern.AssertArgumentNotNull(planoContaDto, "planoContaDto");

            var planoContaAtualizar = ObterPlanoConta(planoContaDto.CodigoUnico);
            // Atualizar on the stored entry returns the node that the DTO reflects, while the
            // stored entry is what gets saved.
            var planoContaAtualizado = planoContaAtualizar.Atualizar(PlanoContaProjection.Morfar(planoContaDto));

            _planoContaRepositoryWrite.Update(planoContaAtualizar);
            planoContaAtualizado.Atualizar();

            return await Task.Factory.StartNew(() => PlanoContaProjection.ProjectedAsDto(planoContaAtualizado));
        }

        public async Task<PlanoContaDto> ObterPorCodigoUnico(string codigoUnico)
        {
            // The code is looked up first, and Obter with the same code then selects the matching
            // node from the result.
            var planoConta = _planoContaRepositoryRead.GetByCodigoUnico(codigoUnico).Obter(codigoUnico);
            return await Task.Factory.StartNew(() => PlanoContaProjection.ProjectedAsDto(planoConta));
        }

        public async Task<IEnumerable<PlanoContaDto>> PesquisarAtivos(string informacao)
        {
            var resultado = Pesquisar();
            var list = await Task.Factory.StartNew(() =>
            {
                if (!string.IsNullOrEmpty(informacao))
                    return resultado.Where(a => a.Ativo && (a.Descricao.ToLower().Contains(informacao.ToLower()))).ToList();
                return resultado.Where(a => a.Ativo).ToList();
            });
            return list;
        }

        private IEnumerable<PlanoContaDto> Pesquisar()
        {
            // Sorting by code length puts shorter codes first, so "1" comes before "1.01".
            return PlanoContaProjection.ProjectedAsCollectionDto((_planoContaRepositoryRead.GetAll()?.SelectMany(x => x.Obter())).OrderBy(a => a.CodigoUnico.Length.ToInt()));
        }

        public async Task<IEnumerable<PlanoContaDto>> PesquisarInativos(string informacao)
        {
            var resultado = Pesquisar();
            var list = await Task.Factory.StartNew(() =>
            {
                if (!string.IsNullOrEmpty(informacao))
                    return resultado.Where(a => !a.Ativo && (a.Descricao.ToLower().Contains(informacao.ToLower())));
                return resultado.Where(a => !a.Ativo);
            });
            return list;
        }

        public IEnumerable<PlanoContaDto> ObterPlanosConta()
        {
            // Filters on Ativo in the repository query, without expanding entries through Obter.
            return PlanoContaProjection.ProjectedAsCollectionDto(_planoContaRepositoryRead.GetByFields(x => x.Ativo));
        }
    }
}
