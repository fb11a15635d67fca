/*
 * Reads and saves the labour settings (MaoObra) of the caller's company, and on reading adds a
 * head count of matching people. Salvar builds the entity from the DTO under the identity's
 * IdEmpresa and updates it. Obter loads the company's record or starts from an empty DTO, then
 * queries IPessoaRepositoryRead to fill NumeroFuncionarios.
 */
namespace MelriRa.Application.Main.IndustriasModulo.Services
{
    using System.Linq;
    using System.Threading.Tasks;
    using Contracts.IndustriasModulo;
    using Domain.Core;
    using Domain.Main.Aggregates.CadastrosAgg.Pessoas;
    using Domain.Main.Aggregates.IndustriasAgg.MaosObra;
    using Infrastructure.Crosscutting.Interfaces;
    using Infrastructure.Crosscutting.Validation;
    using Infrastructure.Data.Core.Interfaces;
    using Application.Core.Projections.IndustriasProjection.MaosObra;
    using Dto.Industrias.MaosObra;

    public class MaoObraAppService : IMaoObraAppService
    {
        private readonly IRepositoryRead<MaoObra> _repositoryRead;
        private readonly IRepositoryBaseWrite<MaoObra> _repositoryWrite;
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;

        public MaoObraAppService(
            IRepositoryRead<MaoObra> repositoryRead,
            IRepositoryBaseWrite<MaoObra> repositoryWrite,
            IPessoaRepositoryRead pessoaRepositoryRead)
        {
            _repositoryRead = repositoryRead;
            _repositoryWrite = repositoryWrite;
            _pessoaRepositoryRead = pessoaRepositoryRead;
        }

        public async Task Salvar(MaoObraDto dto, IUsuarioIdentity usuarioIdentity)
        {
            // A null DTO is rejected here, before it can reach the projection.
            AssertionConcern.AssertArgumentNotNull(dto, "MaoObraDto");

            var maoObra = MaoObraProjection.Morfar(dto, usuarioIdentity.IdEmpresa);

            await _repositoryWrite.UpdateAsync(maoObra);
        }

        public async Task<MaoObraDto> Obter(IUsuarioIdentity usuarioIdentity)
        {
            var maoObra = await _repositoryRead.FindAsync(EntityBaseEmpresaSpecification<MaoObra>.PorEmpresa(usuarioIdentity.IdEmpresa));

            // Only the first stored record is used; when there is none, a blank DTO is created so
            // the head count below can still be set.
            var result = !maoObra.Any()
                ? new MaoObraDto()
                : MaoObraProjection.ProjectedAsDto(maoObra.FirstOrDefault());

            // Each specification wraps the one inside it, starting from PorColaboradorIndustria
            // and wrapped in turn by PorColaboradorProducao, PorAtivo and then
            // PorEmpresaReferencia with the caller's IdEmpresa. This lookup is synchronous, unlike
            // the FindAsync above.
            var colaboradoresProducao = _pessoaRepositoryRead.Find(PessoaSpecifications.PorEmpresaReferencia(
                                                                PessoaSpecifications.PorAtivo(
                                                                PessoaSpecifications.PorColaboradorProducao(
                                                                PessoaSpecifications.PorColaboradorIndustria())), usuarioIdentity.IdEmpresa))
                                                                .ToList();

            // The count always replaces any stored value: with no MaoObra record and 3 matching
            // people, the result is a new DTO with NumeroFuncionarios 3.
            result.NumeroFuncionarios = colaboradoresProducao.Count;

            return result;
        }
    }
}
