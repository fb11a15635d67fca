/*
 * Serves the state tax records (TributacaoEstadual) of the company in usuarioIdentity.IdEmpresa,
 * whose emitter is loaded by that id to give the tax regime and the UF of its main address.
 * Searches are narrowed to that UF, and AtualizarDto uses it to build ChaveTributacaoEstadual from
 * the NaoContribuinte entry of that UF. Atualizar rebuilds the same key from the incoming DTO, so
 * the DTO sent back must carry the key that AtualizarDto produced; a mismatch makes it update the
 * last-change date of the company's products linked to the record. Adicionar and Atualizar turn
 * the DTO into an entity with Morfar before writing it, while AplicarPercentualSimplesNacional
 * changes loaded entities in place and then writes them all in one Update call.
 */
using System;
using System.Linq;
using MongoDB.Bson;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Core.Projections;
using MelriRa.Application.Core.Projections.CadastrosProjection.Pessoas;
using MelriRa.Application.Core.Projections.CadastrosProjection.TributacoesEstadual;
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Projection;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Infrastructure.Data.Core.Interfaces;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public class TributacaoEstadualAppService : ITributacaoEstadualAppService
    {
        /// <summary>
        /// Reads and writes go through separate repositories, and only tax records and company
        /// products are ever written.
        /// </summary>
        private readonly IRepositoryRead<TributacaoEstadual> _tributacaoEstadualRepositoryRead;
        private readonly IRepositoryPafWrite<TributacaoEstadual> _tributacaoEstadualRepositoryWrite;
        private readonly IRepositoryRead<OperacaoFiscal> _operacaoFiscalRepositoryRead;
        private readonly IRepositoryRead<Emitente> _emitenteRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryRead _produtoServicoEmpresaRepositoryRead;
        private readonly IProdutoServicoEmpresaRepositoryWrite _produtoServicoEmpresaRepositoryWrite;


        public TributacaoEstadualAppService(IRepositoryRead<TributacaoEstadual> tributacaoEstadualRepositoryRead, IRepositoryPafWrite<TributacaoEstadual> tributacaoEstadualRepositoryWrite, IRepositoryRead<OperacaoFiscal> operacaoFiscalRepositoryRead, IRepositoryRead<Emitente> emitenteRepositoryRead, IProdutoServicoEmpresaRepositoryRead produtoServicoEmpresaRepositoryRead, IProdutoServicoEmpresaRepositoryWrite produtoServicoEmpresaRepositoryWrite)
        {
            _tributacaoEstadualRepositoryRead = tributacaoEstadualRepositoryRead;
            _tributacaoEstadualRepositoryWrite = tributacaoEstadualRepositoryWrite;
            _operacaoFiscalRepositoryRead = operacaoFiscalRepositoryRead;
            _emitenteRepositoryRead = emitenteRepositoryRead;
            _produtoServicoEmpresaRepositoryRead = produtoServicoEmpresaRepositoryRead;
            _produtoServicoEmpresaRepositoryWrite = produtoServicoEmpresaRepositoryWrite;
        }

        /// <summary>
        /// Builds a new record for the user's emitter, adds it, and returns the DTO projected from
        /// the entity that was added.
        /// </summary>
        public async System.Threading.Tasks.Task<TributacaoEstadualDto> Adicionar(TributacaoEstadualDto tributacaoEstadualDto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(tributacaoEstadualDto, "TributacaoEstadual");
            // Creation accepts only a DTO whose IsTransient() is true; Atualizar requires the
            // opposite.
            AssertionConcern.AssertArgumentTrue(tributacaoEstadualDto.IsTransient(), string.Format(Resources.Messages.exception_Invalido, "tributacaoEstadualDto"));

            var tributacaoEstadual = TributacaoEstadualProjection.Morfar(tributacaoEstadualDto, ObterEmitente(usuarioIdentity));
            _tributacaoEstadualRepositoryWrite.Add(tributacaoEstadual);

            // The Add call has already run synchronously by this point, so StartNew only moves the
            // projection onto a task.
            return await System.Threading.Tasks.Task.Factory.StartNew(() => TributacaoEstadualProjection.ProjectedAsDto(tributacaoEstadual));
        }

        /// <summary>
        /// Updates an existing record; the key comparison comes before Update, so products are
        /// flagged according to the values the client received against the values it sends now.
        /// </summary>
        public async System.Threading.Tasks.Task<TributacaoEstadualDto> Atualizar(TributacaoEstadualDto tributacaoEstadualDto, IUsuarioIdentity usuarioIdentity)
        {
            AssertionConcern.AssertArgumentNotNull(tributacaoEstadualDto, "TributacaoEstadual");
            AssertionConcern.AssertArgumentFalse(tributacaoEstadualDto.IsTransient(), string.Format(Resources.Messages.exception_Invalido, "TributacaoEstadual"));

            var emitente = ObterEmitente(usuarioIdentity);

            // There is no null check at either step, so the DTO must hold an entry for the
            // emitter's UF, and that entry must have a NaoContribuinte value, or this throws.
            var percentual = tributacaoEstadualDto.UfTributacoes
                .FirstOrDefault(x => (x.UF.CodigoIbge.Equals(emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge)))
                .NaoContribuinte;

            // The key joins the tax situation code, the base percentage and the rate with no
            // separator: a code of 00, base 100 and rate 18 give "0010018".
            var tributacaoEstadualChave = string.Format("{0}", percentual.SituacaoTributaria.Codigo) + string.Format("{0}", percentual.PercentualBaseCalculo) + string.Format("{0}", percentual.Percentual);

            // Only a change to the NaoContribuinte entry of the emitter's UF triggers this. Edits
            // to other UFs or categories leave product dates as they are.
            if (tributacaoEstadualDto.ChaveTributacaoEstadual != tributacaoEstadualChave)
                _produtoServicoEmpresaRepositoryWrite.AtualizarDataUltimaAlteracaoTributacaoEstadual(_produtoServicoEmpresaRepositoryRead.Find(
                    ProdutoServicoEmpresaSpecifications.PorTributacaoEstadual(EntityBaseEmpresaSpecification<ProdutoServicoEmpresa>.PorEmpresa(usuarioIdentity.IdEmpresa),
                    tributacaoEstadualDto.Id), usuarioIdentity).Select(x => x.Id));

            // Morfar is handed a fresh emitter lookup, not the emitter loaded above.
            var tributacaoEstadual = TributacaoEstadualProjection.Morfar(tributacaoEstadualDto, ObterEmitente(usuarioIdentity));
            _tributacaoEstadualRepositoryWrite.Update(tributacaoEstadual);

            return await System.Threading.Tasks.Task.Factory.StartNew(() => TributacaoEstadualProjection.ProjectedAsDto(tributacaoEstadual));
        }

        /// <summary>
        /// Lists active records in the emitter's UF, starting at page 1 with 30 items unless the
        /// caller passes other values.
        /// </summary>
        public async System.Threading.Tasks.Task<PaginaEntityDto> PesquisarAtivos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(EntitySpecification<TributacaoEstadual>.Ativo(), usuarioIdentity, informacao, pagina, tamanho);
        }

        /// <summary>
        /// Combines the active/inactive specification with a filter on the emitter's UF, then
        /// passes the search text and paging to the repository. The page returned is wrapped with
        /// its metadata around the projected item DTOs.
        /// </summary>
        private async System.Threading.Tasks.Task<PaginaEntityDto> Pesquisar(ISpecification<TributacaoEstadual> specification, IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30)
        {
            // ObjectId.Parse throws if IdEmpresa is not a valid ObjectId string; the same holds in
            // every method that resolves the emitter.
            var itensQuery = await _tributacaoEstadualRepositoryRead.Find(TributacaoEstadualSpecifications.PorUf(specification,
                _emitenteRepositoryRead.GetById(ObjectId.Parse(usuarioIdentity.IdEmpresa)).Carteira.EnderecoPrincipalNacional.Municipio.Uf),
                informacao, pagina, tamanho);

            return PaginaProjection.ProjectedAsDto(itensQuery, TributacaoEstadualProjection.ProjectedAsCollectionDto(itensQuery.Lista));
        }

        public async System.Threading.Tasks.Task<PaginaEntityDto> PesquisarInativos(IUsuarioIdentity usuarioIdentity, string informacao, short pagina = 1, short tamanho = 30)
        {
            return await Pesquisar(EntitySpecification<TributacaoEstadual>.Inativo(), usuarioIdentity, informacao, pagina, tamanho);
        }

        /// <summary>
        /// Starts from a blank DTO, so AtualizarDto skips the database load and only adds emitter
        /// data, fiscal operations and the key.
        /// </summary>
        public async System.Threading.Tasks.Task<TributacaoEstadualDto> ObterDto(IUsuarioIdentity usuarioIdentity)
        {
            return await AtualizarDto(usuarioIdentity, new TributacaoEstadualDto());
        }

        /// <summary>
        /// Prepares a DTO for editing and supplies the key that Atualizar later compares against.
        /// </summary>
        public async System.Threading.Tasks.Task<TributacaoEstadualDto> AtualizarDto(IUsuarioIdentity usuarioIdentity, TributacaoEstadualDto dto)
        {
            var emitente = ObterEmitente(usuarioIdentity);

            // When an id is present, the incoming DTO is replaced by the stored record's
            // projection, so any values the caller set on it are dropped.
            if (!string.IsNullOrEmpty(dto.Id))
            {
                var tributacaoEstadual = _tributacaoEstadualRepositoryRead.GetById(HelperObjectId.TryParseReferencia(dto.Id));
                dto = TributacaoEstadualProjection.ProjectedAsDto(tributacaoEstadual);
            }

            dto.RegimeTributarioEmitente = RegimeTributarioProjection.ProjectedAsDto(emitente.To<Emitente>().RegimeTributario);
            dto.UFEmitente = UFProjection.ProjectedAsDto(emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf);

            // All fiscal operations are loaded once and shared by every UF entry and every
            // category below.
            var operacoesFiscais = _operacaoFiscalRepositoryRead.Find(EntitySpecification<OperacaoFiscal>.All());

            // Each UF entry has eight taxpayer categories, and each one gets its fiscal operation
            // filled from the loaded list.
            foreach (var ufTributacao in dto.UfTributacoes)
            {
                operacoesFiscais.PreencherOperacaoFiscal(ufTributacao.Contribuinte);
                operacoesFiscais.PreencherOperacaoFiscal(ufTributacao.ContribuinteSimplesNacional);
                operacoesFiscais.PreencherOperacaoFiscal(ufTributacao.Industria);
                operacoesFiscais.PreencherOperacaoFiscal(ufTributacao.IndustriaSimplesNacional);
                operacoesFiscais.PreencherOperacaoFiscal(ufTributacao.NaoContribuinte);
                operacoesFiscais.PreencherOperacaoFiscal(ufTributacao.Publico);
                operacoesFiscais.PreencherOperacaoFiscal(ufTributacao.ProdutorRuralPessoaFisica);
                operacoesFiscais.PreencherOperacaoFiscal(ufTributacao.ProdutorRuralPessoaJuridica);
            }

            // Unlike Atualizar, the null-conditional returns null here when no entry matches the
            // emitter's UF.
            var percentual = dto.UfTributacoes
                .FirstOrDefault(x => (x.UF.CodigoIbge.Equals(emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge)))?
                .NaoContribuinte;

            // With no matching entry or no NaoContribuinte value, the key is empty. Atualizar then
            // treats the record as changed whenever it builds a non-empty key.
            dto.ChaveTributacaoEstadual = (percentual.IsNull()) ? string.Empty : string.Format("{0}", percentual.SituacaoTributaria.Codigo) + string.Format("{0}", percentual.PercentualBaseCalculo) + string.Format("{0}", percentual.Percentual);

            return await System.Threading.Tasks.Task.Factory.StartNew(() => dto);
        }

        /// <summary>
        /// Applies a Simples Nacional percentage to every category of the selected UF entries,
        /// across one record or across all active records in the emitter's UF. It runs
        /// synchronously, compares no key and does not touch product dates.
        /// </summary>
        public void AplicarPercentualSimplesNacional(string uf, decimal percentualSimplesNacional, string tributacaoEstadualReferencia, IUsuarioIdentity usuarioIdentity)
        {
            var emitente = _emitenteRepositoryRead.GetById(ObjectId.Parse(usuarioIdentity.IdEmpresa));

            // An empty reference selects every active record, otherwise the record with that id;
            // both branches also require the emitter's UF, so an id from another UF matches
            // nothing and nothing changes.
            var tributacoesEstadual = _tributacaoEstadualRepositoryRead.Find(string.IsNullOrEmpty(tributacaoEstadualReferencia) ? TributacaoEstadualSpecifications.PorUf(EntitySpecification<TributacaoEstadual>.Ativo(), emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf)
                : TributacaoEstadualSpecifications.PorUf(EntitySpecification<TributacaoEstadual>.PorId(tributacaoEstadualReferencia), emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf));

            foreach (var tributacoesEstadualMapTo in tributacoesEstadual)
            {
                // Within each record, an empty uf takes every UF entry; otherwise only entries
                // whose Sigla equals uf exactly, so case matters.
                foreach (var ufTributoMapTo in (string.IsNullOrEmpty(uf)) ? tributacoesEstadualMapTo.UfsTributacao.ToListEmptyWhenNull() :  tributacoesEstadualMapTo.UfsTributacao.Where(x => x.Uf.Sigla.Equals(uf)).ToListEmptyWhenNull())
                {
                    ufTributoMapTo.Contribuinte.ToDo<IPercentualSimplesNacional>(sn => sn.AplicarPercentualSimplesNacional(percentualSimplesNacional));
                    ufTributoMapTo.ContribuinteSimplesNacional.ToDo<IPercentualSimplesNacional>(sn => sn.AplicarPercentualSimplesNacional(percentualSimplesNacional));
                    ufTributoMapTo.Industria.ToDo<IPercentualSimplesNacional>(sn => sn.AplicarPercentualSimplesNacional(percentualSimplesNacional));
                    ufTributoMapTo.IndustriaSimplesNacional.ToDo<IPercentualSimplesNacional>(sn => sn.AplicarPercentualSimplesNacional(percentualSimplesNacional));
                    ufTributoMapTo.NaoContribuinte.ToDo<IPercentualSimplesNacional>(sn => sn.AplicarPercentualSimplesNacional(percentualSimplesNacional));
                    ufTributoMapTo.Publico.ToDo<IPercentualSimplesNacional>(sn => sn.AplicarPercentualSimplesNacional(percentualSimplesNacional));
                    ufTributoMapTo.ProdutorRuralPessoaFisica.ToDo<IPercentualSimplesNacional>(sn => sn.AplicarPercentualSimplesNacional(percentualSimplesNacional));
                    ufTributoMapTo.ProdutorRuralPessoaJuridica.ToDo<IPercentualSimplesNacional>(sn => sn.AplicarPercentualSimplesNacional(percentualSimplesNacional));
                }
            }

            // The loop only changed the loaded entities in memory, and this single call writes the
            // whole set back.
            _tributacaoEstadualRepositoryWrite.Update(tributacoesEstadual);
        }

        /// <summary>
        /// Loads the emitter whose id is the user's IdEmpresa; Adicionar, Atualizar and
        /// AtualizarDto use this, while Pesquisar and AplicarPercentualSimplesNacional do the same
        /// lookup inline.
        /// </summary>
        private Emitente ObterEmitente(IUsuarioIdentity usuarioIdentity)
        {
            return _emitenteRepositoryRead.GetById(ObjectId.Parse(usuarioIdentity.IdEmpresa));
        }
    }
}
