/*
 * Application service that manages IBS/CBS taxation records for the company of the logged-in user,
 * looking up that company's Emitente from usuarioIdentity.IdEmpresa. Adicionar and Atualizar turn
 * the DTO into the domain entity through TributacaoIbsCbsProjection.Morfar with the Emitente, hand
 * it to the write repository, and project it back to a DTO. Atualizar also compares a key built
 * from the non-contributor percentage for the emitente's UF against the key that AtualizarDto
 * stored in the DTO. When the key changes, it touches the linked company products. The two
 * searches share one paged query filtered by the emitente's UF, and AtualizarDto fills the DTO
 * with emitente data and full fiscal operation DTOs through the extension class at the end.
 */
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Application.Main.Dto.Cadastros;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;
using MelriRa.Infrastructure.Crosscutting.Enum;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System;
using System.Reactive;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Resources;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesReformaTributaria;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Core;
using MelriRa.Application.Core.Projections;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Projection;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class TributacaoIbsCbsAppService : ITributacaoIbsCbsAppService
    {
        /// <summary>
        /// Read repository for TributacaoIbsCbs entities, used by the paged search and by
        /// AtualizarDto to reload a record by Id.
        /// </summary>
        private readonly IRepositoryRead<TributacaoIbsCbs> _tributacaoReformaTributariaRepositoryRead;
        private readonly IRepositoryWrite<TributacaoIbsCbs> _tributacaoReformaTributariaRepositoryWrite;
        private readonly IRepositoryRead<MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal.OperacaoFiscal> _operacaoFiscalRepositoryRead;
        private readonly IRepositoryRead<Emitente> _emitenteRepositoryRead;
        /// <summary>
        /// Product/company repositories are used only by Atualizar, to find products linked to a
        /// taxation and update their change date.
        /// </summary>
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryWrite _produtoServicoEmpresaRepositoryWrite;

        public TributacaoIbsCbsAppService(IRepositoryRead<TributacaoIbsCbs> tributacaoIbsCbsRepositoryRead,
            IRepositoryWrite<TributacaoIbsCbs> tributacaoIbsCbsRepositoryWrite,
            IRepositoryRead<MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal.OperacaoFiscal> operacaoFiscalRepositoryRead,
            IRepositoryRead<Emitente> emitenteRepositoryRead,
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            IProdutoServicoEmpresaRepositoryWrite produtoServicoEmpresaRepositoryWrite)
        {
            _tributacaoReformaTributariaRepositoryRead = tributacaoIbsCbsRepositoryRead;
            _tributacaoReformaTributariaRepositoryWrite = tributacaoIbsCbsRepositoryWrite;
            _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
            _emitenteRepositoryRead = emitenteRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _produtoServicoEmpresaRepositoryWrite = produtoServicoEmpresaRepositoryWrite;
        }

        public async Task<TributacaoIbsCbsDto> Adicionar(TributacaoIbsCbsDto tributacaoIbsCbsDto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(tributacaoIbsCbsDto, "TributacaoIbsCbs");
            // A new record is required: IsTransient() must be true, otherwise the assertion
            // rejects the call.
            AssertionConcern.AssertArgumentTrue(tributacaoIbsCbsDto.IsTransient(), string.Format(Messages.exception_Invalido, "tributacaoIbsCbsDto"));

            // The entity is built from the DTO plus the Emitente of the user's company.
            var tributacaoReformaTributaria = TributacaoIbsCbsProjection.Morfar(tributacaoIbsCbsDto, ObterEmitente(usuarioIdentity));

            _tributacaoReformaTributariaRepositoryWrite.Add(tributacaoReformaTributaria);

            // The projection runs on a separate task only to give the method an awaitable result;
            // it maps the same entity instance that was passed to Add.
            var dto = await Task.Factory.StartNew(() =>
            {
                return TributacaoIbsCbsProjection.ProjectedAsDto(tributacaoReformaTributaria);
            });

            return dto;
        }

        public async Task<TributacaoIbsCbsDto> Atualizar(TributacaoIbsCbsDto tributacaoIbsCbsDto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(tributacaoIbsCbsDto, "TributacaoIbsCbs");
            // Only existing records may be updated, so IsTransient() must be false here.
            AssertionConcern.AssertArgumentFalse(tributacaoIbsCbsDto.IsTransient(), string.Format(Messages.exception_Invalido, "TributacaoIbsCbs"));

            var emitente = ObterEmitente(usuarioIdentity);
            // An UfTributacoes entry for the emitente's UF must exist. Without one, FirstOrDefault
            // returns null and reading NaoContribuinte throws.
            var percentualDto = tributacaoIbsCbsDto.UfTributacoes.FirstOrDefault(x => x.UF.CodigoIbge.Equals(emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge)).NaoContribuinte;
            // The key is the concatenation of code, base percentage and rate with no separators.
            // For example, code "200", base 100 and rate 10 give "20010010". Numbers are formatted
            // with the current culture.
            var chaveTributacaoIbsCbs = string.Format("{0}", percentualDto.SituacaoTributaria.Codigo) + string.Format("{0}", percentualDto.PercentualBaseCalculo) + string.Format("{0}", percentualDto.Percentual); ;

            // The DTO's key was set by AtualizarDto when the record was loaded, so a difference
            // means the non-contributor taxation for the emitente's UF was edited.
            if (tributacaoIbsCbsDto.ChaveTributacaoIbsCbs != chaveTributacaoIbsCbs)
            {
                // Finds the products of the user's company whose taxation is this record's Id.
                var ProdutoServicoEmpresa = _produtoServicoEmpresaRepositoryRead.Find(
                        ProdutoServicoEmpresaSpecifications.PorTributacaoIbsCbs(
                                EntityBaseEmpresaSpecification<ProdutoServicoEmpresa>.PorEmpresa(usuarioIdentity.IdEmpresa),
                                tributacaoIbsCbsDto.Id),
                        usuarioIdentity);

                // Only the Ids of the matched products are passed on, so their last
                // taxation-change date reflects the new values.
                _produtoServicoEmpresaRepositoryWrite.AtualizarDataUltimaAlteracaoTributacaoIbsCbs(ProdutoServicoEmpresa.Select(x => x.Id));
            }

            // The entity is rebuilt from the incoming DTO and replaces the stored one through
            // Update.
            var tributacaoReformaTributaria = TributacaoIbsCbsProjection.Morfar(tributacaoIbsCbsDto, ObterEmitente(usuarioIdentity));
            _tributacaoReformaTributariaRepositoryWrite.Update(tributacaoReformaTributaria);

            var dto = await Task.Factory.StartNew(() =>
            {
                return TributacaoIbsCbsProjection.ProjectedAsDto(tributacaoReformaTributaria);
            });

            return dto;
        }

        public async Task<PaginaEntityDto> PesquisarAtivos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(EntitySpecification<TributacaoIbsCbs>.Ativo(), usuarioIdentity, informacao, pagina, tamanho);
        }

        private async Task<PaginaEntityDto> Pesquisar(ISpecification<TributacaoIbsCbs> specification, IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30)
        {
            // ObjectId.Parse throws a FormatException when IdEmpresa is not a valid ObjectId
            // string.
            var emitente = _emitenteRepositoryRead.GetById(MongoDB.Bson.ObjectId.Parse(usuarioIdentity.IdEmpresa));

            // The active/inactive specification is combined with a filter on the emitente's UF.
            // The text in informacao and the page number and size go to the repository, with
            // results sorted ascending.
            var pages = await _tributacaoReformaTributariaRepositoryRead.Find(
                                    TributacaoReformaTributariaSpecifications.PorUf(specification, emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf),
                                    informacao,
                                    pagina,
                                    tamanho,
                                    SortType.Asc);

            // Page metadata from the repository result is combined with the projected DTO list.
            return PaginaProjection.ProjectedAsDto(pages, TributacaoIbsCbsProjection.ProjectedAsCollectionDto(pages.Lista));
        }

        public async Task<PaginaEntityDto> PesquisarInativos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(EntitySpecification<TributacaoIbsCbs>.Inativo(), usuarioIdentity, informacao, pagina, tamanho);
        }

        /// <summary>
        /// An empty DTO has no Id, so AtualizarDto skips the reload and only adds emitente data and
        /// the key.
        /// </summary>
        public async Task<TributacaoIbsCbsDto> ObterDto(IUsuarioIdentity usuarioIdentity)
        {
            return await AtualizarDto(usuarioIdentity, new TributacaoIbsCbsDto());
        }

        public async Task<TributacaoIbsCbsDto> AtualizarDto(IUsuarioIdentity usuarioIdentity, TributacaoIbsCbsDto dto)
        {
            var emitente = ObterEmitente(usuarioIdentity);

            // When an Id is present, the DTO is replaced by a fresh projection of the stored
            // entity, so any unsaved values in the incoming DTO are discarded.
            if (!string.IsNullOrEmpty(dto.Id))
            {
                var tributacaoReformaTributaria = _tributacaoReformaTributariaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(dto.Id));
                dto = TributacaoIbsCbsProjection.ProjectedAsDto(tributacaoReformaTributaria);
            }

            dto.RegimeTributarioEmitente = RegimeTributarioProjection.ProjectedAsDto(HelperObject.To<Emitente>(emitente).RegimeTributario);
            // The emitente's UF is exposed so the client can tell which UF entry drives the change
            // key.
            dto.UFEmitente = UFProjection.ProjectedAsDto(emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf);

            // All fiscal operations are loaded once and reused for every percentage lookup below.
            var tributacaoOperacaoFiscal = _operacaoFiscalRepositoryRead.Find(EntitySpecification<MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal.OperacaoFiscal>.All());

            // Each UF entry has eight recipient categories, and each one gets its fiscal operation
            // reference replaced by the full DTO.
            foreach (var ufTributacaoReformaTributaria in dto.UfTributacoes)
            {
                tributacaoOperacaoFiscal.PreencherOperacaoFiscal(ufTributacaoReformaTributaria.Contribuinte);
                tributacaoOperacaoFiscal.PreencherOperacaoFiscal(ufTributacaoReformaTributaria.ContribuinteSimplesNacional);
                tributacaoOperacaoFiscal.PreencherOperacaoFiscal(ufTributacaoReformaTributaria.Industria);
                tributacaoOperacaoFiscal.PreencherOperacaoFiscal(ufTributacaoReformaTributaria.IndustriaSimplesNacional);
                tributacaoOperacaoFiscal.PreencherOperacaoFiscal(ufTributacaoReformaTributaria.NaoContribuinte);
                tributacaoOperacaoFiscal.PreencherOperacaoFiscal(ufTributacaoReformaTributaria.Publico);
                tributacaoOperacaoFiscal.PreencherOperacaoFiscal(ufTributacaoReformaTributaria.ProdutorRuralPessoaFisica);
                tributacaoOperacaoFiscal.PreencherOperacaoFiscal(ufTributacaoReformaTributaria.ProdutorRuralPessoaJuridica);
            }

            // Unlike Atualizar, this lookup is null-safe, so a missing UF entry yields an empty
            // key. The key Atualizar rebuilds from the same values is then compared against an
            // empty string.
            var percentualDto = dto.UfTributacoes.FirstOrDefault(x => x.UF.CodigoIbge.Equals(emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge))?.NaoContribuinte;
            dto.ChaveTributacaoIbsCbs = HelperObject.IsNull(percentualDto) ? string.Empty : string.Format("{0}", percentualDto.SituacaoTributaria.Codigo) + string.Format("{0}", percentualDto.PercentualBaseCalculo) + string.Format("{0}", percentualDto.Percentual);
            // The DTO is already complete; the task only wraps it as an awaitable result.
            var dtoAtualizado = await Task.Factory.StartNew(() =>
            {
                return dto;
            });

            return dtoAtualizado;
        }

        /// <summary>
        /// Resolves the Emitente whose Id equals the user's IdEmpresa, parsed as an ObjectId.
        /// </summary>
        private Emitente ObterEmitente(IUsuarioIdentity usuarioIdentity)
        {
            return _emitenteRepositoryRead.GetById(MongoDB.Bson.ObjectId.Parse(usuarioIdentity.IdEmpresa));
        }
    }

    /// <summary>
    /// O preenchimento da operação fiscal não está sendo feito automaticamente pelo Projection, pois as operações fiscais não são Entities.
    /// </summary>
    internal static class OperacaoFiscalIbsCbsEnumerable
    {
        /// <summary>
        /// Replaces the fiscal operation on a percentage DTO, which is expected to carry at least
        /// its Id, with the full projection of the matching entity. Matching compares the entity
        /// Id's string form with the DTO's Id. When nothing matches, null is passed to
        /// ProjectedAsDto.
        /// </summary>
        public static void PreencherOperacaoFiscal(this IEnumerable<MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal.OperacaoFiscal> operacoesFiscais, PercentualReformaTributariaDto percentualDto)
        {
            if (percentualDto is PercentualReformaTributariaDtoNull) //Necessário pois no SPF de frontend criei percentuais null das operações fiscais null.
                return;

            // The Id is read before the property is overwritten, because the lookup and the
            // assignment use the same OperacaoFiscal property.
            var idOperacaoFiscal = percentualDto.OperacaoFiscal.Id;
            percentualDto.OperacaoFiscal = OperacaoFiscalProjection.ProjectedAsDto(operacoesFiscais.FirstOrDefault(x => x.Id.ToString() == idOperacaoFiscal));
        }
    }
}
