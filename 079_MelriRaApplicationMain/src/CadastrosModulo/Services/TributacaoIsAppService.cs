/*
 * Manages IS taxation records for the logged-in user's company: creating and updating them from
 * DTOs, searching active or inactive ones for the company's state, and building the DTO used for
 * editing. Each operation loads the Emitente whose id is the user's IdEmpresa, and that company's
 * main-address state selects the per-state entry that matters. AtualizarDto derives a key from
 * that state's non-contributor situation code, calculation base and rate. The client returns that
 * key with the DTO, and Atualizar rebuilds it from the submitted values to detect a change. A
 * small extension swaps operation references in per-state rate DTOs for full operation data.
 */
#region

using MelriRa.Application.Main.Dto.Cadastros.ReformasTributarias;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.CadastrosProjection;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesReformaTributaria;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MongoDB.Bson;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using MelriRa.Application.Main.Resources;
using MelriRa.Application.Main.Dto;

#endregion

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    /// <summary>
    /// Holds no state beyond the injected repositories, so one instance can serve any company; the
    /// company always comes from the IUsuarioIdentity passed to each call.
    /// </summary>
    public class TributacaoIsAppService : ITributacaoIsAppService,
        ICrudEmpresaAppService<TributacaoIsDto>,
        IAdicionarEmpresaAppService<TributacaoIsDto>,
        IPesquisaAtivosEmpresaAppService,
        IPesquisaInativosEmpresaAppService,
        IAtualizarEmpresaAppService<TributacaoIsDto>,
        IReferenciaEmpresaAppService<TributacaoIsDto>,
        IReferenciaAtualizarEmpresaAppService<TributacaoIsDto>
    {
        private readonly IRepositoryRead<TributacaoIs> _tributacaoReformaTributariaRepositoryRead;
        private readonly IRepositoryWrite<TributacaoIs> _tributacaoReformaTributariaRepositoryWrite;
        private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;
        private readonly IRepositoryRead<Emitente> _emitenteRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryWrite _produtoServicoEmpresaRepositoryWrite;

        public TributacaoIsAppService(IRepositoryRead<TributacaoIs> tributacaoIsRepositoryRead,
            IRepositoryWrite<TributacaoIs> tributacaoIsRepositoryWrite,
            IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead,
            IRepositoryRead<Emitente> emitenteRepositoryRead,
            IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead,
            IProdutoServicoEmpresaRepositoryWrite produtoServicoEmpresaRepositoryWrite)
        {
            _tributacaoReformaTributariaRepositoryRead = tributacaoIsRepositoryRead;
            _tributacaoReformaTributariaRepositoryWrite = tributacaoIsRepositoryWrite;
            _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
            _emitenteRepositoryRead = emitenteRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _produtoServicoEmpresaRepositoryWrite = produtoServicoEmpresaRepositoryWrite;
        }

        /// <summary>
        /// Only accepts a new DTO: the transient check makes it fail for one that already carries
        /// an identity.
        /// </summary>
        public async Task<TributacaoIsDto> Adicionar(TributacaoIsDto tributacaoIsDto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(tributacaoIsDto, "TributacaoIs");
            AssertionConcern.AssertArgumentTrue(tributacaoIsDto.IsTransient(), string.Format(Messages.exception_Invalido, "tributacaoIsDto"));

            var emitente = ObterEmitente(usuarioIdentity);

            // The domain entity is built from the DTO together with the company, so the stored
            // record is bound to that Emitente.
            var tributacaoReformaTributaria = TributacaoIsProjection.Morfar(tributacaoIsDto, emitente);

            _tributacaoReformaTributariaRepositoryWrite.Add(tributacaoReformaTributaria);
            
            // Add runs synchronously before this; only the projection back to a DTO runs inside
            // the started task.
            return await Task.Factory.StartNew(() => tributacaoReformaTributaria.ProjectedAsDto());
        }

        /// <summary>
        /// Requires an existing record, the reverse of the check in Adicionar.
        /// </summary>
        public async Task<TributacaoIsDto> Atualizar(TributacaoIsDto tributacaoIsDto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(tributacaoIsDto, "TributacaoIs");
            AssertionConcern.AssertArgumentFalse(tributacaoIsDto.IsTransient(), string.Format(Messages.exception_Invalido, "TributacaoIs"));

            var emitente = ObterEmitente(usuarioIdentity);

            // Expects UfTributacoes to contain an entry whose IBGE state code matches the
            // company's main-address state. The non-contributor rates of that entry are the ones
            // compared.
            var emitenteUf = tributacaoIsDto.UfTributacoes.FirstOrDefault(x => x.UF.CodigoIbge.Equals(emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge)).NaoContribuinte;

            // Builds the key by plain concatenation with no separators. For example, if the code,
            // base and rate format as 01, 100 and 5, the key is 011005. It must match the format
            // in AtualizarDto, or every update would look like a change.
            var strChaveOriginalTributacaoIs = string.Format("{0}", emitenteUf.SituacaoTributaria.Codigo)
                + string.Format("{0}", emitenteUf.PercentualBaseCalculo)
                + string.Format("{0}", emitenteUf.Percentual);

            // Veririca se o percentual de aliquota foi alterado
            if (tributacaoIsDto.ChaveTributacaoIs != strChaveOriginalTributacaoIs)
            {
                // Recupera as Produtos/Servicos que utilizão da Tributação de IS para atualizar a informação de atualização
                var produtoServicoEmpresas = _produtoServicoEmpresaRepositoryRead.Find(ProdutoServicoEmpresaSpecifications.PorTributacaoIs(EntityBaseEmpresaSpecification<ProdutoServicoEmpresa>.PorEmpresa(usuarioIdentity.IdEmpresa), tributacaoIsDto.Id), usuarioIdentity);
                // Only the ids of the matching products and services of this company are passed
                // on, so their last IS-change date is touched before the new values are saved.
                _produtoServicoEmpresaRepositoryWrite.AtualizarDataUltimaAlteracaoTributacaoIs(produtoServicoEmpresas.Select(x => x.Id));
            }

            // The entity is rebuilt wholesale from the submitted DTO and replaces the stored one;
            // nothing is merged with the current record.
            var tributacaoReformaTributaria = TributacaoIsProjection.Morfar(tributacaoIsDto, emitente);

            _tributacaoReformaTributariaRepositoryWrite.Update(tributacaoReformaTributaria);

            return await Task.Factory.StartNew(() => tributacaoReformaTributaria.ProjectedAsDto());
        }

        public async Task<PaginaEntityDto> PesquisarAtivos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(EntitySpecification<TributacaoIs>.Ativo(), usuarioIdentity, informacao, pagina, tamanho);
        }

        /// <summary>
        /// Shared by the active and inactive searches, which differ only in the base specification
        /// they pass. Pages start at 1 and default to 30 items.
        /// </summary>
        private async Task<PaginaEntityDto> Pesquisar(ISpecification<TributacaoIs> specification, IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30)
        {
            var emitente = _emitenteRepositoryRead.GetById(ObjectId.Parse(usuarioIdentity.IdEmpresa));
            // The status specification is narrowed to the company's state, and the free-text
            // informacao goes to the repository along with the paging values.
            var page = await _tributacaoReformaTributariaRepositoryRead.Find(TributacaoReformaTributariaSpecifications.PorUf(specification, emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf),
                informacao, pagina, tamanho);

            // The page metadata is kept, and its item list is converted to DTOs.
            var paginaDto = page.ProjectedAsDto(page.Lista.ProjectedAsCollectionDto());

            return paginaDto;
        }

        public async Task<PaginaEntityDto> PesquisarInativos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(EntitySpecification<TributacaoIs>.Inativo(), usuarioIdentity, informacao, pagina, tamanho);
        }

        /// <summary>
        /// A blank DTO has no Id, so AtualizarDto skips the database load and only fills the
        /// company data and the key.
        /// </summary>
        public async Task<TributacaoIsDto> ObterDto(IUsuarioIdentity usuarioIdentity)
        {
            return await AtualizarDto(usuarioIdentity, new TributacaoIsDto());
        }

        /// <summary>
        /// Prepares a DTO for display and later editing.
        /// </summary>
        public async Task<TributacaoIsDto> AtualizarDto(IUsuarioIdentity usuarioIdentity, TributacaoIsDto dto)
        {
            var emitente = ObterEmitente(usuarioIdentity);

            // When the DTO has an Id, the stored record replaces the incoming DTO entirely, and
            // any values the caller put in it are discarded.
            if (!string.IsNullOrEmpty(dto.Id))
            {
                var tributacaoReformaTributariaDominio = _tributacaoReformaTributariaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(dto.Id));

                dto = tributacaoReformaTributariaDominio.ProjectedAsDto();
            }

            dto.RegimeTributarioEmitente = emitente.To<Emitente>().RegimeTributario.ProjectedAsDto();
            dto.UFEmitente = emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.ProjectedAsDto();

            // All operations are loaded once and reused for every state and every slot below.
            var operacoesFiscais = _operacaoFiscalRepositoryRead.Find(EntitySpecification<OperacaoFiscal>.All());

            //Preenche o OperacaoFiscal para exibição da descricao
            foreach (var uf in dto.UfTributacoes)
            {
                // Eight rate slots per state get the same treatment; a slot added to the DTO needs
                // its own line here.
                operacoesFiscais.PreencherOperacaoDalraNia(uf.Contribuinte);
                operacoesFiscais.PreencherOperacaoDalraNia(uf.ContribuinteSimplesNacional);
                operacoesFiscais.PreencherOperacaoDalraNia(uf.Industria);
                operacoesFiscais.PreencherOperacaoDalraNia(uf.IndustriaSimplesNacional);
                operacoesFiscais.PreencherOperacaoDalraNia(uf.NaoContribuinte);
                operacoesFiscais.PreencherOperacaoDalraNia(uf.Publico);
                operacoesFiscais.PreencherOperacaoDalraNia(uf.ProdutorRuralPessoaFisica);
                operacoesFiscais.PreencherOperacaoDalraNia(uf.ProdutorRuralPessoaJuridica);
            }

            // The null-conditional operator keeps a missing state entry from throwing here, unlike
            // in Atualizar.
            var emitenteUfNaoContribuinte = dto.UfTributacoes.FirstOrDefault(x => x.UF.CodigoIbge.Equals(emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge))?.NaoContribuinte;

            // With no entry for the company's state, the key is empty. Any later update then
            // differs from the rebuilt key and touches the linked products.
            dto.ChaveTributacaoIs = emitenteUfNaoContribuinte.IsNull() ? string.Empty :
                  string.Format("{0}", emitenteUfNaoContribuinte.SituacaoTributaria.Codigo)
                + string.Format("{0}", emitenteUfNaoContribuinte.PercentualBaseCalculo) 
                + string.Format("{0}", emitenteUfNaoContribuinte.Percentual);

            return await Task.Factory.StartNew(() => dto);
        }

        /// <summary>
        /// ObjectId.Parse throws a FormatException if IdEmpresa is not a valid ObjectId string.
        /// </summary>
        private Emitente ObterEmitente(IUsuarioIdentity usuarioIdentity)
        {
            return _emitenteRepositoryRead.GetById(ObjectId.Parse(usuarioIdentity.IdEmpresa));
        }
    }

    internal static class OperacaoDalraNiaEnumerable
    {
        /// <summary>
        /// Replaces the operation reference inside a rate DTO, which carries only the operation's
        /// Id, with the projection of the matching loaded operation.
        /// </summary>
        public static void PreencherOperacaoDalraNia(this IEnumerable<OperacaoFiscal> operacoesFiscais, PercentualReformaTributariaDto percentualDto)
        {
            // The null-object DTO has no operation to resolve, so it is left unchanged.
            if (percentualDto is PercentualReformaTributariaDtoNull)
                return;

            var idString = percentualDto.OperacaoFiscal.Id;
            // Matching compares the ObjectId's string form with the DTO's string Id.
            percentualDto.OperacaoFiscal = operacoesFiscais.FirstOrDefault(x => x.Id.ToString() == idString).ProjectedAsDto();
        }
    }
}
