/*
 * Asks the IMendes service for the fiscal rules of one product, found by barcode or IMendes code,
 * and maps the first returned rule group onto a product DTO: NCM/NBS, CEST, the state fiscal
 * benefit code, and the state and federal taxation references. The public method builds the
 * request from the user's company (the emitente), posts it, and hands the first group to
 * AtualizarTributacoes. For the state taxation, ObterTributacaoEstadualReferencia first searches
 * the stored TributacaoEstadualIMendes records for one whose rules match the group. Only when none
 * matches does CriarTributacaoEstadual persist a new TributacaoEstadual and a
 * TributacaoEstadualIMendes record that links back to it. Creation errors are appended to the
 * shared _listaErros before they are rethrown.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base.RegrasFiscais;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base;
using MelriRa.Domain.Main.Services.CadastrosSer;
using Newtonsoft.Json;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Application.Core.Projections.CadastrosProjection.IMendes;
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MongoDB.Bson;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Domain.Main.Services.CadastrosSer.NsCMNsBS;
using MelriRa.Application.Core.Projections.CadastrosProjection.NsCMNsBS;
using MoreLinq.Extensions;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Data.Common;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos.ListasTributacoes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using Produto = MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Base.RegrasFiscais.Produto;
using Regra = MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Regra;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public partial class IMendesAppService : IIMendesAppService
    {
        [Obsolete("Use ObterProdutoPorCodigoBarrasOuCodigoIMendesSaneamentoGrades. Regras fiscais IMendes sem uso no sistema.")]
        public async Task<ProdutoServicoEmpresaDto> ObterProdutoPorCodigoBarrasOuCodigoIMendesRegrasFiscais(IUsuarioIdentity usuarioIdentity, string codigoBarras = null, int codigoIMendes = 0, ProdutoServicoEmpresaDto produtoServicoEmpresaDto = null)
        {
            // The user's company, found by IdEmpresa, supplies every request parameter, and its
            // IMendes settings must be filled in.
            var emitente = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(usuarioIdentity.IdEmpresa)) as Emitente;
            if (HelperObject.IsNull(emitente.IMendes))
            {
                throw new Exception("Parâmetros IMendes não informados. Verifique o cadastro do emitente.");
            }

            // The request carries a single product and only the emitente's own UF; an empty
            // barcode or a zero IMendes code is sent as null, so the service receives only the
            // identifier the caller supplied.
            var regrasFiscais = RegrasFiscais
                .Criar()
                .ComCabecalho(Cabecalho
                    .Criar()
                    .ComCnpj(emitente.Cnpj)
                    .ComCnae(emitente.CNAE)
                    .ComCrt(emitente.RetornarCrt())
                    .ComRegimeEspecial(emitente.IMendes.RegimeEspecial.RetornarDescricaoCurta())
                    .ComCodigoFaixa(emitente.IMendes.CodigoFaixa)
                    .ComRegimeTributario(emitente.IMendes.CodigoFaixa)
                    .ComContribuinte(emitente.IMendes.Perfil)
                    .ComAmbiente(2))
               .ComUfs(new List<Uf>() {
                    Uf.Criar().ComUf(emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla)
               })
               .ComProdutos(new List<Produto>
               {
                    Produto
                    .Criar()
                    .ComCodigo(string.IsNullOrEmpty(codigoBarras)
                        ? (string)null
                        : codigoBarras)
                    .ComCodigoIMendes(codigoIMendes == 0 ? (int?)null : codigoIMendes)
                    .ComDescricao(null)
                    .ComTipoRefeicao(false)
                    .ComCodigoBarrasArtificial(false)
               });


            // ContinueWith with an async lambda yields a task that wraps another task, so the
            // result is awaited here and again at the return.
            var resultadoConsulta = await _iMendesService
                .GetApi(usuarioIdentity.IdEmpresa)
                .PostAsync(IMendesPostRegrasFiscais.Criar()
                .ComRegrasFiscais(regrasFiscais), "application/json")
                .ContinueWith(async task =>
                {
                    if (task.IsFaulted)
                    {
                        // A failed post is rethrown as the task's AggregateException, which wraps
                        // the original error.
                        throw task.Exception;
                    }
                    // Only the first group of the response is used; with no groups, null is passed
                    // on and AtualizarTributacoes returns a blank DTO.
                    var grupoRegraFiscalDto = task.Result.grupo.ProjectedAsCollectionDto();
                    var produtoDto = await AtualizarTributacoes(grupoRegraFiscalDto.FirstOrDefault(), emitente, usuarioIdentity, produtoServicoEmpresaDto);
                    return produtoDto;
                });

            return await resultadoConsulta;
        }

        private async Task<ProdutoServicoEmpresaDto> AtualizarTributacoes(GrupoRegraFiscalDto grupoRegraFiscal, Emitente emitente, IUsuarioIdentity usuarioIdentity, ProdutoServicoEmpresaDto produtoServicoEmpresaDto = null)
        {
            // Without a rule group, a fresh DTO is returned, and any DTO the caller passed is
            // ignored.
            if (HelperObject.IsNull(grupoRegraFiscal))
            {
                return await _produtoServicoAppService.ObterDto(usuarioIdentity);
            }

            var uf = emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf;

            // This may be null when the group has no rule for the emitente's UF; the benefit code
            // below then becomes null.
            var regraUfEmitente = grupoRegraFiscal.Regras.FirstOrDefault(x => x.Uf.Equals(uf.Sigla));

            // This lookup may create and persist a new state taxation as a side effect, even when
            // the DTO is later discarded.
            var tributacaoEstadualReferencia = await ObterTributacaoEstadualReferencia(grupoRegraFiscal, emitente);
            var tributacaoFederalReferencia = await ObterTributacaoFederalReferencia(grupoRegraFiscal, emitente);

            var empresaTemProdutoServicoDto = HelperObject.IsNotNull(produtoServicoEmpresaDto);

            // A DTO passed by the caller is changed in place and returned; otherwise a new one
            // from ObterDto is filled.
            var produtoServicoEmpresaAtualizacao = empresaTemProdutoServicoDto
                ? produtoServicoEmpresaDto
                : await _produtoServicoAppService.ObterDto(usuarioIdentity);

            // The NCM is stripped to digits and resolved together with the IBGE code of the
            // emitente's UF.
            produtoServicoEmpresaAtualizacao.NcmNbs = _ncmnbsService.ObterPorCodigo(grupoRegraFiscal.Ncm.ApenasNumeros(), uf.CodigoIbge).ProjectedAsDto();

            // Null-object placeholders are replaced with real DTOs so the fields below can be
            // assigned.
            if (HelperObject.Is<ProdutoDtoNull>(produtoServicoEmpresaAtualizacao.ProdutoServico.Produto))
            {
                produtoServicoEmpresaAtualizacao.ProdutoServico.Produto = new ProdutoDto();
            }

            if (HelperObject.Is<ProdutoEmpresaDtoNull>(produtoServicoEmpresaAtualizacao.ProdutoEmpresa))
            {
                produtoServicoEmpresaAtualizacao.ProdutoEmpresa = new ProdutoEmpresaDto();
            }

            produtoServicoEmpresaAtualizacao.ProdutoEmpresa.CodigoEspecificadorSubstituicaoTributaria = grupoRegraFiscal.Cest.ApenasNumeros();
            // All three Simples Nacional regimes get an empty benefit code; any other regime takes
            // the code from the emitente's UF rule.
            produtoServicoEmpresaAtualizacao.ProdutoEmpresa.CodigoBeneficioFiscalUf = HelperObject.Is<SimplesNacional>(emitente.RegimeTributario)
                || HelperObject.Is<SimplesNacionalMei>(emitente.RegimeTributario)
                || HelperObject.Is<SimplesNacionalMe>(emitente.RegimeTributario) 
                    ? string.Empty
                    : regraUfEmitente?.CodigoBeneficioFiscal;

            // A default key becomes an empty Id, and a null description becomes an empty string.
            produtoServicoEmpresaAtualizacao.ProdutoEmpresa.TributacaoEstadual = new EntityDescricaoDto()
            {
                Id = tributacaoEstadualReferencia.Key.ToStringEmptyWhenDefault(),
                Descricao = tributacaoEstadualReferencia.Value.ToStringEmptyWhenNull()
            };

            produtoServicoEmpresaAtualizacao.TributacaoFederal = new EntityDescricaoDto()
            {
                Id = tributacaoFederalReferencia.Key.ToStringEmptyWhenDefault(),
                Descricao = tributacaoFederalReferencia.Value.ToStringEmptyWhenNull()
            };

            return produtoServicoEmpresaAtualizacao;
        }

        /// <summary>
        /// produtosEmpresa is only forwarded to CriarTributacaoEstadual when no stored record
        /// matches.
        /// </summary>
        private async Task<KeyValuePair<ObjectId, string>> ObterTributacaoEstadualReferencia(GrupoRegraFiscalDto grupo, Emitente emitente, IEnumerable<ProdutoServicoEmpresa> produtosEmpresa = null)
        {
            // Every stored IMendes state taxation is loaded and tested in turn; the first one with
            // a match wins.
            var tributacoesEstadualIMendes = _tributacaoEstadualIMendesRepositoryRead.Find(EntityBaseSpecification<TributacaoEstadualIMendes>.All());
            var regraUfEmitente = grupo.Regras.FirstOrDefault(x => x.Uf.Equals(emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla));
            foreach (var tributacaoEstadualIMendes in tributacoesEstadualIMendes)
            {
                Regra regraTributacao = null;
                // The group's rules are walked in order, and the loop stops at the first mismatch.
                // It stops when the emitente's UF appears with an ECF key that differs from its
                // first rule, or when a stored rule for the same UF has a different key.
                // regraTributacao keeps the last stored rule that matched before the stop.
                foreach (var regra in grupo.Regras)
                {
                    if (regra.Uf.Equals(emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla) && !regraUfEmitente.ChaveEcf.Equals(regra.ChaveEcf))
                    {
                        break;
                    }

                    var tributacaoEstadual = tributacaoEstadualIMendes.Regras.FirstOrDefault(x => x.Uf.Equals(regra.Uf));
                    if (!HelperObject.IsNull(tributacaoEstadual))
                    {
                        // The key is computed for the emitente's regime, the same regime used by
                        // MorfarRegras when a stored record is created.
                        var chaveTributacao = regra.ObterChave(emitente.RegimeTributario);
                        if (tributacaoEstadual.Chave != chaveTributacao)
                        {
                            break;
                        }
                        regraTributacao = tributacaoEstadual;
                    }
                }

                if (!HelperObject.IsNull(regraTributacao))
                {
                    // The stored record holds only the reference, so the description is read from
                    // the referenced TributacaoEstadual.
                    var tributacaoEstadualExistente = _tributacaoEstadualRepositoryRead.FindOne(EntityBaseSpecification<TributacaoEstadual>.PorId(tributacaoEstadualIMendes.TributacaoEstadualReferencia));
                    return new KeyValuePair<ObjectId, string>(tributacaoEstadualIMendes.TributacaoEstadualReferencia, tributacaoEstadualExistente.Descricao);
                }
            }
            // With no match, a new taxation is created, and its id and description are returned.
            var tributacaoEstadualEntity = await CriarTributacaoEstadual(grupo, emitente, produtosEmpresa);
            return new KeyValuePair<ObjectId, string>(tributacaoEstadualEntity.Id, tributacaoEstadualEntity.Descricao);
        }

        private async Task<TributacaoEstadual> CriarTributacaoEstadual(GrupoRegraFiscalDto grupoRegraFiscal, Emitente emitente, IEnumerable<ProdutoServicoEmpresa> produtosEmpresa = null)
        {
            try
            {
                var regimeEspecialSimples = HelperObject.Is<SimplesNacional>(emitente.RegimeTributario) 
                    || HelperObject.Is<SimplesNacionalMei>(emitente.RegimeTributario)
                    || HelperObject.Is<SimplesNacionalMe>(emitente.RegimeTributario);
                var regraUfEmitente = grupoRegraFiscal.Regras.FirstOrDefault(regra => regra.Uf.Equals(emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla));
                // Without a rule for the emitente's UF, no CST, ICMS or ECF data can be derived;
                // the catch below records the error and rethrows it.
                if (HelperObject.IsNull(regraUfEmitente))
                {
                    throw new Exception("IMendes: Grupo de regras fiscais não encontrado para o produto selecionado.");
                }

                // Regular regimes are labelled by CST, and Simples Nacional regimes by CSOSN.
                var cstIdentificacao = $"CST {regraUfEmitente.Cst}";
                if (regimeEspecialSimples)
                {
                    cstIdentificacao = $"CSOSN {regraUfEmitente.Csosn}";
                }

                // The FCP share is taken out of the ICMS rate only when it fits inside it: ICMS 20
                // with FCP 2 gives 18; FCP 0 gives 20; FCP 25 against ICMS 20 also gives 20.
                var percentualRealIcms = regraUfEmitente.Fcp > decimal.Zero && regraUfEmitente.PercentualIcms >= regraUfEmitente.Fcp
                  ? regraUfEmitente.PercentualIcms - regraUfEmitente.Fcp
                  : regraUfEmitente.PercentualIcms;

                // The description starts with a random number from 1 to 9998, formatted by
                // ToStringLeftZero with width 4, and ends with the UF, the CST or CSOSN label and
                // the computed rate.
                var tributacaoEstadualFactory = FluentFactory<TributacaoEstadualFactory>
                    .Init()
                    .SetarAtivo(true)
                    .SetarDescricao($"Referência: {HelperInteger.ToStringLeftZero(new Random().Next(1, 9999), 4)} IMENDES {emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla}: {cstIdentificacao} / {percentualRealIcms}%");

                var tributacaoEstadualAtual = default(TributacaoEstadual);
                // When existing products are given, the taxation currently referenced by the first
                // of them is loaded and passed along for every UF rule.
                if (HelperObject.IsNotNull(produtosEmpresa) && produtosEmpresa.Any())
                {
                    var tributacaoEstadualReferencia = HelperObject.To<ProdutoEmpresa>(produtosEmpresa.FirstOrDefault()).TributacaoEstadualReferencia;
                    tributacaoEstadualAtual = _tributacaoEstadualRepositoryRead.GetById(tributacaoEstadualReferencia);
                }
                // Every UF in the group is added, not only the emitente's.
                foreach (var regra in grupoRegraFiscal.Regras)
                {
                    await AdicionarUfTributacao(emitente, tributacaoEstadualFactory, regra, tributacaoEstadualAtual);
                }

                // The ECF taxation is always taken from the emitente's UF rule.
                tributacaoEstadualFactory.SetarTributacaoEcf(TributacaoEcf
                    .Criar()
                    .ComPercentual(regraUfEmitente.PercentualIcmsPdv)
                    .ComTributacao(regraUfEmitente.TributacaoEcf)
                    .Build());

                // The new taxation is saved before the IMendes record is built, and that record
                // stores tributacaoEstadual.Id.
                var tributacaoEstadual = tributacaoEstadualFactory.Criar();
                await _tributacaoEstadualRepositoryWrite.AddAsync(tributacaoEstadual);

                // The stored rules are converted for the emitente's regime, so a later
                // ObterTributacaoEstadualReferencia call can find this record instead of creating
                // another.
                var tributacaoEstadualIMendes = FluentFactory<TributacaoEstadualIMendesFactory>
                    .Init()
                    .SetarTributacaoEstadualReferencia(tributacaoEstadual.Id)
                    .SetarRegras(grupoRegraFiscal.MorfarRegras(emitente.RegimeTributario))
                    .Criar();

                _tributacaoEstadualIMendesRepositoryWrite.Add(tributacaoEstadualIMendes);

                return tributacaoEstadual;
            }
            catch (Exception e)
            {
                // The group code and the message from GetLastException are recorded in the shared
                // error list, and the bare throw then keeps the original stack trace.
                _listaErros.Add($"Código: {grupoRegraFiscal.Codigo} Erro: {e.GetLastException().Message}");
                throw;
            }
        }
    }
}
