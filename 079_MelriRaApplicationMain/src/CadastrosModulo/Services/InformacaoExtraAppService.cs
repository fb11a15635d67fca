/*
 * Application service for InformacaoExtra that reuses the generic CRUD base and maps entities and
 * DTOs through InformacaoExtraProjection. It adds a lookup of several records by string ids. It
 * also adds a duplication that loads one record by its ObjectId and returns a DTO of the copy made
 * by the aggregate's Duplicar.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections.CadastrosProjection.InformacoesExtras;
using MelriRa.Application.Main.Dto.Cadastros.InformacoesExtras;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.InformacoesExtras;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MongoDB.Bson;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class InformacaoExtraAppService : CrudAppService<InformacaoExtra, InformacaoExtraDto>, IInformacaoExtraAppService
    {
        public InformacaoExtraAppService(IRepositoryRead<InformacaoExtra> repositoryRead, IInformacaoExtraRepositoryWrite repositoryWrite)
            : base(repositoryRead, repositoryWrite)
        {
        }

        protected override InformacaoExtra Morfar(InformacaoExtraDto dto)
        {
            return InformacaoExtraProjection.Morfar(dto);
        }

        protected override InformacaoExtraDto Projetar(InformacaoExtra objeto)
        {
            return InformacaoExtraProjection.ProjectedAsDto(objeto);
        }

        protected override IEnumerable<InformacaoExtraDto> Projetar(IEnumerable<InformacaoExtra> lista)
        {
            return InformacaoExtraProjection.ProjectedAsCollectionDto(lista);
        }

        public IEnumerable<InformacaoExtraDto> ObterInformacoesExtrasPorId(IEnumerable<string> ids)
        {
            // Each incoming string is converted by HelperObjectId.TryParseReferencia, so the
            // repository's GetIn receives ids in the form used by the Id field.
            var listaIds = ids.Select(x => HelperObjectId.TryParseReferencia(x));

            // _repositoryRead comes from CrudAppService and matches entities whose Id is in
            // listaIds.
            var lista = _repositoryRead.GetIn(a => a.Id, listaIds);

            return InformacaoExtraProjection.ProjectedAsCollectionDto(lista);
        }

        public async Task<InformacaoExtraDto> DuplicarInformacaoExtra(string idMovimentacao, IUsuarioIdentity usuarioIdentity)
        {
            // ObjectId.Parse throws FormatException for a string that is not a valid ObjectId, so
            // a bad idMovimentacao fails before any lookup.
            var aggregate = _repositoryRead.GetOneBy(a => a.Id, ObjectId.Parse(idMovimentacao));
            // The copy is produced by the aggregate itself, and this method does no repository
            // write, so the duplicate is only returned as a DTO.
            var informacaoExtra = aggregate.Duplicar();

            var dtoAtualizado = InformacaoExtraProjection.ProjectedAsDto(informacaoExtra);

            // The DTO is already computed, and StartNew only wraps it in a task to fit the async
            // signature.
            return await Task.Factory.StartNew(() => dtoAtualizado);
        }
    }
}
