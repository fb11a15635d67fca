/*
 * Provides CRUD for nutritional information records, mapping entities and DTOs through
 * InformacaoNutricionalProjection. It also offers a batch lookup by a list of string ids and a
 * duplicate operation that returns the copied record as a DTO.
 */
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.InformacoesNutricionais;
using MelriRa.Application.Main.Dto.Cadastros.InformacoesNutricionais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.InformacoesNutricionais;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Data.Core.Specification;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Interfaces;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class InformacaoNutricionalAppService : CrudAppService<InformacaoNutricional, InformacaoNutricionalDto>, IInformacaoNutricionalAppService
    {
        public InformacaoNutricionalAppService(IRepositoryRead<InformacaoNutricional> repositoryRead,
                                               IInformacaoNutricionalRepositoryWrite repositoryWrite) : base(repositoryRead, repositoryWrite)
        { }

        protected override InformacaoNutricional Morfar(InformacaoNutricionalDto dto)
            => InformacaoNutricionalProjection.Morfar(dto);

        protected override InformacaoNutricionalDto Projetar(InformacaoNutricional objeto)
            => InformacaoNutricionalProjection.ProjectedAsDto(objeto);
        protected override IEnumerable<InformacaoNutricionalDto> Projetar(IEnumerable<InformacaoNutricional> lista)
            => InformacaoNutricionalProjection.ProjectedAsCollectionDto(lista);

        /// <summary>
        /// Each string id is converted with TryParseReferencia, and the results are matched against
        /// Id in a single GetIn query.
        /// </summary>
        public IEnumerable<InformacaoNutricionalDto> ObterInformacoesNutricionaisPorId(IEnumerable<string> ids)
            => InformacaoNutricionalProjection.ProjectedAsCollectionDto(_repositoryRead.GetIn(x => x.Id, ids.Select(x => x.TryParseReferencia())));

        /// <summary>
        /// The idMovimentacao argument is parsed as the record's own Id, and ObjectId.Parse throws
        /// on a malformed value. The duplicate is only projected and returned, with no write call
        /// made here. The usuarioIdentity argument is not used.
        /// </summary>
        public async Task<InformacaoNutricionalDto> DuplicarInformacaoNutricional(string idMovimentacao, IUsuarioIdentity usuarioIdentity)
        {
            var informacaoNutricionalDuplicada = _repositoryRead.GetOneBy(x => x.Id, ObjectId.Parse(idMovimentacao)).Duplicar();
            var dtoAtualizado = InformacaoNutricionalProjection.ProjectedAsDto(informacaoNutricionalDuplicada);

            // Wraps the already computed DTO in a task; no further work happens inside it.
            var dto = await Task.Factory.StartNew(() => dtoAtualizado);
            return dto;
        }
    }
}
