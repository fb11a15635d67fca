/*
 * Turns room-grouping DTOs into AgrupamentoQuarto entities and back through
 * AgrupamentoQuartoProjection, and stores them with a write repository. Before an entity is built,
 * the products and services named by the DTO's items are loaded from a product repository. Add and
 * update both rebuild the entity from the DTO and return a projection of that in-memory entity.
 * The query methods read a company's active groupings, the grouping that holds a given room
 * number, or a grouping by its id.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Services;
using MelriRa.Application.Main.Dto.Cadastros.AgrupamentoQuarto;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Core.Projections.CadastrosProjection.AgrupamentoQuartos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AgrupamentoQuartos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FichaClientes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class AgrupamentoQuartoAppService : CrudEmpresaAppService<AgrupamentoQuarto, AgrupamentoQuartoDto>, IAgrupamentoQuartoAppService
    {
        /// <summary>
        /// These references are passed to the base class and also kept here, because the overrides
        /// and queries below call them directly.
        /// </summary>
        private readonly IAgrupamentoQuartoRepositoryRead _agrupamentoQuartoRepositoryRead;
        private readonly IRepositoryWrite<AgrupamentoQuarto> _agrupamentoQuartoRepositoryWrite;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoRepositoryRead;

        public AgrupamentoQuartoAppService(
            IAgrupamentoQuartoRepositoryRead agrupamentoQuartoRepositoryRead,
            IRepositoryWrite<AgrupamentoQuarto> agrupamentoQuartoRepositoryWrite,
            IProdutoServicoEmpresaRepositoryRead produtoServicoRepositoryRead)
            : base(agrupamentoQuartoRepositoryRead, agrupamentoQuartoRepositoryWrite)
        {
            this._agrupamentoQuartoRepositoryRead = agrupamentoQuartoRepositoryRead;
            this._agrupamentoQuartoRepositoryWrite = agrupamentoQuartoRepositoryWrite;
            this._produtoServicoRepositoryRead = produtoServicoRepositoryRead;
        }

        protected override AgrupamentoQuarto Morfar(AgrupamentoQuartoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // Each item id is converted with TryParseReferencia, and the matching products and
            // services are fetched in a single GetIn query on Id. The projection then builds the
            // entity using the caller's company id.
            var produtosServicos = this._produtoServicoRepositoryRead.GetIn(y => y.Id, dto.Itens.Select(x => HelperObjectId.TryParseReferencia(x.Id)));
            return AgrupamentoQuartoProjection.Morfar(dto, usuarioIdentity.IdEmpresa, produtosServicos);
        }

        protected override AgrupamentoQuartoDto Projetar(AgrupamentoQuarto objeto)
        {
            return AgrupamentoQuartoProjection.ProjectedAsDto(objeto);
        }

        protected override IEnumerable<AgrupamentoQuartoDto> Projetar(IEnumerable<AgrupamentoQuarto> lista)
        {
            return AgrupamentoQuartoProjection.ProjectedAsCollectionDto(lista);
        }

        public override async Task<AgrupamentoQuartoDto> Adicionar(AgrupamentoQuartoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // The write happens before the task starts, so the returned DTO is projected from the
            // built entity and is not read back from the store.
            var objeto = Morfar(dto, usuarioIdentity);
            this._agrupamentoQuartoRepositoryWrite.Add(objeto);
            return await Task.Factory.StartNew(() => Projetar(objeto));
        }

        public override async Task<AgrupamentoQuartoDto> Atualizar(AgrupamentoQuartoDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // The entity is rebuilt entirely from the DTO instead of being loaded and edited, so
            // Update receives only what the DTO and the projection supply.
            var objeto = Morfar(dto, usuarioIdentity);
            this._agrupamentoQuartoRepositoryWrite.Update(objeto);
            return await Task.Factory.StartNew(() => Projetar(objeto));
        }

        public async Task<AgrupamentoQuartoDto> ObterDto()
        {
            // Gives a blank DTO with no data loaded.
            return await Task.Factory.StartNew(() => new AgrupamentoQuartoDto());
        }

        public async Task<AgrupamentoQuartoDto> PreencherDto(AgrupamentoQuartoDto dto)
        {
            // Gives back the same DTO unchanged.
            return await Task.Factory.StartNew(() => dto);
        }

        public IEnumerable<AgrupamentoQuartoDto> ObterAgrupamentosAtivos(string idEmpresa)
        {
            // Synchronous counterpart of the company's active-grouping query.
            return AgrupamentoQuartoProjection.ProjectedAsCollectionDto(this._agrupamentoQuartoRepositoryRead.Find(EntityEmpresaSpecification<AgrupamentoQuarto>.AtivoPorEmpresa(idEmpresa)));
        }

        public async Task<AgrupamentoQuartoDto> ObterAgrupamentoQuartoEspecifico(string idEmpresa, int numeroQuarto)
        {
            // Every active grouping of the company is loaded and projected, and only then filtered
            // in memory.
            var agrupamentosQuartos =  AgrupamentoQuartoProjection.ProjectedAsCollectionDto(await this._agrupamentoQuartoRepositoryRead.FindAsync(EntityEmpresaSpecification<AgrupamentoQuarto>.AtivoPorEmpresa(idEmpresa)));

            // Returns the first grouping whose QuartosVinculados contains the room, or null if
            // none does. For example, with groupings [101,102] and [201], room 201 gives the
            // second one. A room listed in two groupings resolves by repository order.
            return (from a in agrupamentosQuartos
                    where a.QuartosVinculados.Contains(numeroQuarto)
                    select a).FirstOrDefault();
        }

        public AgrupamentoQuartoDto ObterAgrupamentosReferencia(string agrupamentoReferencia)
        {
            // ObjectId.Parse throws if the reference is not a valid ObjectId string.
            return AgrupamentoQuartoProjection.ProjectedAsDto(this._agrupamentoQuartoRepositoryRead.FindOne(EntitySpecification<AgrupamentoQuarto>.PorId(ObjectId.Parse(agrupamentoReferencia))));
        }

        public async Task<IEnumerable<AgrupamentoQuartoDto>> ObterAgrupamentosRelatorio(string idEmpresa, string agrupamentoReferencia)
        {
            var agrupamentoQuartos = new List<AgrupamentoQuarto>();

            // With no reference, all of the company's active groupings are used. Otherwise only
            // the grouping with that id is used, and the lookup does not filter by company or
            // active status.
            if (HelperIEnumerable.IsEmpty(agrupamentoReferencia))
                agrupamentoQuartos.AddRange(await this._agrupamentoQuartoRepositoryRead.FindAsync(EntityEmpresaSpecification<AgrupamentoQuarto>.AtivoPorEmpresa(idEmpresa)));
            else
            {
                var agrupamentoQuarto = this._agrupamentoQuartoRepositoryRead.FindOne(EntitySpecification<AgrupamentoQuarto>.PorId(ObjectId.Parse(agrupamentoReferencia)));
                agrupamentoQuartos.Add(agrupamentoQuarto);
            }
            return AgrupamentoQuartoProjection.ProjectedAsCollectionDto(agrupamentoQuartos);
        }
    }
}
