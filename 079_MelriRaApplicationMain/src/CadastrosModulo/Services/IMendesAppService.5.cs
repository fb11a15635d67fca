/*
 * Applies product tax-consultation results to a company's stored products, one item at a time.
 * Each item loads the company product and may update its ANP petroleum type, turn a plain product
 * into a petroleum derivative, or set a medication type. It then updates the CEST, the fiscal
 * benefit code for the issuer's state and the NCM, saves the product, and can reassign its state,
 * federal and IBS/CBS tax references. Item failures are logged and added to the shared _listaErros
 * field, which is returned. The _cacheReferenciasIMendesSaneamentoGrade field is reset before and
 * after each batch.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MongoDB.Bson;
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProduto;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes.SaneamentoGrades;
using MelriRa.Application.Core.Projections.CadastrosProjection.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NsCMNsBS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Services.CadastrosSer.NsCMNsBS;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Function;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.Model.TiposMedicamento;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes;
using MelriRa.Infrastructure.Crosscutting.Service.IMendes.Classes.Retorno.SaneamentoGrades;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.TiposProdutoANP;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Domain.Core;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public partial class IMendesAppService : IIMendesAppService
    {
        /// <summary>
        /// Returns the _listaErros instance itself, not a copy. The next call clears it, so callers
        /// that keep the result see it emptied.
        /// </summary>
        public async Task<IEnumerable<string>> AtualizarProdutosConsultados(IEnumerable<ConsultaProdutoIMendesDto> listaProdutosParaAtualizar, bool atualizarTributacaoFederalEEstadual, bool atualizarTributacaoReformaTributaria, string idEmpresa, string nomeUsuario)
        {
            // Clearing both fields first keeps errors and cached references from an earlier batch
            // out of this one.
            _listaErros.Clear();
            _cacheReferenciasIMendesSaneamentoGrade = null;

            // These lookups run outside the per-item try. An exception here ends the whole call
            // instead of being collected as an item error.
            Emitente emitente = _pessoaRepositoryRead.GetById(HelperObjectId.TryParseReferencia(idEmpresa)) as Emitente;
            // Loaded once for the issuer's state IBGE code and reused for every item's NCM lookup
            // further down.
            List<NCMNBS> todosNcmNbs = _ncmnbsService.ObterTodos(emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.CodigoIbge).ToListEmptyWhenNull();
            GerarLog gerarLog = new GerarLog();
            foreach (var consultaProdutoIMendesDto in listaProdutosParaAtualizar)
            {
                try
                {
                    ProdutoEmpresa produtoEmpresa = _produtoServicoEmpresaRepositoryRead.ObterPreenchidoPorId(HelperObjectId.TryParseReferencia(consultaProdutoIMendesDto.IdProdutoEmpresa)) as ProdutoEmpresa;

                    // A product that is not found is skipped with no log line and no error entry.
                    if (HelperObject.IsNull(produtoEmpresa))
                    {
                        continue;
                    }

                    produtoEmpresa.ProdutoServico.ToDo<DerivadoPetroleo>(petroleo => { AtualizarCodigoAnp(petroleo, consultaProdutoIMendesDto.SaneamentoGradeGrupo.CodigoAnp); });

                    // Conversion needs a non-empty ANP code and an exact Produto, not a subtype.
                    // The product is projected to a DTO, retyped, and morphed into a
                    // DerivadoPetroleo.
                    if (!consultaProdutoIMendesDto.SaneamentoGradeGrupo.CodigoAnp.IsNullOrEmpty() && produtoEmpresa.ProdutoServico.IsExactlyObject<Produto>())
                    {
                        ProdutoServicoDto produto = ProdutoServicoProjection.ProjectedAsDto(produtoEmpresa.ProdutoServico);
                        produto.Tipo = TipoProdutoServico.DerivadoPetroleo;
                        DerivadoPetroleo petroleo = ProdutoServicoProjection.Morfar(produto).To<DerivadoPetroleo>();

                        AtualizarCodigoAnp(petroleo, consultaProdutoIMendesDto.SaneamentoGradeGrupo.CodigoAnp);

                        // The product is replaced only if the derivative has an ANP type.
                        // AtualizarCodigoAnp assigns one when the code matches a known ANP type.
                        if (petroleo.TipoProdutoAnp.IsNotNull())
                        {
                            produtoEmpresa.AtualizarProdutoServico(petroleo);
                        }
                    }

                    produtoEmpresa.ProdutoServico.ToDo<Medicamento>(medicamento => { AtualizarTipoMedicamento(medicamento, consultaProdutoIMendesDto.SaneamentoGradeGrupo.Tipo); });

                    // The log is created before the CEST, benefit code and NCM are changed on the
                    // entity.
                    CriarLog(produtoEmpresa, consultaProdutoIMendesDto, nomeUsuario, emitente);

                    produtoEmpresa.AtualizarDataUltimaConsultaTributaria();

                    // A null group or null CEST makes the comparison null, which is not false, so
                    // the update is skipped just as for an empty CEST.
                    if (consultaProdutoIMendesDto.SaneamentoGradeGrupo?.Cest?.IsNullOrEmpty() == false)
                    {
                        produtoEmpresa.AtualizarCodigoEspecificadorSubstituicaoTributaria(consultaProdutoIMendesDto.SaneamentoGradeGrupo.Cest);
                    }

                    UF ufEmitente = emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf;

                    // A break leaves only the innermost loop, so every rule and matching UF entry
                    // can write again, and the last write wins. For example, two rules for the
                    // issuer's state with codes "A" then "B" leave "B". Each UF entry uses its
                    // first characteristic that has a code. States are compared
                    // case-insensitively.
                    foreach (SaneamentoGradeRegraDto regra in consultaProdutoIMendesDto.SaneamentoGradeGrupo.Regras)
                    {
                        foreach (SaneamentoGradeUfDto saneamentoGradeUfDto in regra.Ufs.Where(x => x.Uf.ToLower().Equals(ufEmitente.Sigla.ToLower())))
                        {
                            foreach (SaneamentoGradeCaracteristicaTributariaDto caracteristicaTributaria in saneamentoGradeUfDto.Cfop.CaracteristicasTributarias)
                            {
                                if (!caracteristicaTributaria.CodigoBeneficioFiscal.IsNullOrEmpty())
                                {
                                    // Issuers under any of the three Simples Nacional regimes get
                                    // an empty benefit code instead of the returned one.
                                    produtoEmpresa.AtualizarCodigoBeneficioFiscalUf((emitente.RegimeTributario.Is<SimplesNacional>() || emitente.RegimeTributario.Is<SimplesNacionalMei>() || emitente.RegimeTributario.Is<SimplesNacionalMe>()) ? string.Empty : caracteristicaTributaria.CodigoBeneficioFiscal);
                                    break;
                                }
                            }
                        }
                    }
                    // The match is an exact comparison on Codigo. When nothing matches,
                    // AtualizarNcm receives null.
                    NCMNBS newVariable = todosNcmNbs.FirstOrDefault(x => x.Codigo.Equals(consultaProdutoIMendesDto.SaneamentoGradeGrupo.Ncm));
                    produtoEmpresa.AtualizarNcm(newVariable);

                    // The entity is saved before the tax helpers run. Those helpers write
                    // references by product id through the same repository.
                    _produtoServicoEmpresaRepositoryWrite.Update(produtoEmpresa);

                    if (atualizarTributacaoFederalEEstadual)
                    {
                        // State tax is resolved before federal, and both run only when the caller
                        // asks for federal and state updates.
                        await ProcessarGrupoTributacaoEstadual(consultaProdutoIMendesDto.Grupo, consultaProdutoIMendesDto.SaneamentoGradeGrupo, emitente,
                            new List<ProdutoServicoEmpresa> { produtoEmpresa });

                        await ProcessarGrupoTributacaoFederal(consultaProdutoIMendesDto.Grupo, consultaProdutoIMendesDto.SaneamentoGradeGrupo, emitente,
                            new List<ProdutoServicoEmpresa> { produtoEmpresa });
                    }

                    // IBS/CBS also needs at least one reform period. An exception here is caught
                    // and recorded like any other item error.
                    if (atualizarTributacaoReformaTributaria && consultaProdutoIMendesDto.SaneamentoGradeGrupo.SaneamentoGradeDadosRt.Periodos.Any())
                    {
                        await ProcessarGrupoTributacaoIbsCbs(consultaProdutoIMendesDto.Grupo, consultaProdutoIMendesDto.SaneamentoGradeGrupo, emitente,
                            new List<ProdutoServicoEmpresa> { produtoEmpresa });
                    }

                    gerarLog.GravarLog($"Sucesso: {consultaProdutoIMendesDto.IdProdutoEmpresa} - {consultaProdutoIMendesDto.Descricao}");
                }
                catch (Exception exception)
                {
                    // The log line identifies the item by product id, while the returned error
                    // uses the internal code.
                    gerarLog.GravarLog($"ERRO: {consultaProdutoIMendesDto.IdProdutoEmpresa} - {consultaProdutoIMendesDto.Descricao} - {exception.GetLastException().Message}");
                    _listaErros.Add($@"Código: {consultaProdutoIMendesDto.CodigoInterno} Erro: {exception.GetLastException().Message}");
                }
            }

            // The cache is reset again so references resolved during this batch do not carry over
            // to later calls.
            _cacheReferenciasIMendesSaneamentoGrade = null;
            return _listaErros;
        }

        /// <summary>
        /// The code is converted with HelperString.ToInt and looked up in the ANP value-object
        /// repository. If nothing matches, the entity is neither changed nor saved.
        /// </summary>
        public void AtualizarCodigoAnp(DerivadoPetroleo petroleo, string codigoAnp)
        {
            TipoProdutoANP tipoProdutoAnp = new TipoProdutoANPValueObjectRepository().ObterPorCodigo(HelperString.ToInt(codigoAnp));
            if (tipoProdutoAnp is not null)
            {
                petroleo.AtualizarTipoProdutoAnp(tipoProdutoAnp);
                _produtoServicoRepositoryWrite.Update(petroleo);
            }
        }

        /// <summary>
        /// Only "P", "G" and "S" change the type. Any other value still reaches the save below. A
        /// null tipo throws on Equals, and the caller's try catches it.
        /// </summary>
        private void AtualizarTipoMedicamento(Medicamento medicamento, string tipo)
        {
            if (tipo.Equals("P"))
                medicamento.AtualizarTipoMedicamento(new EticoOuMarca());
            if (tipo.Equals("G"))
                medicamento.AtualizarTipoMedicamento(new Generico());
            if (tipo.Equals("S"))
                medicamento.AtualizarTipoMedicamento(new Similar());

            _produtoServicoRepositoryWrite.UpdateAsync(medicamento);
        }

        /// <summary>
        /// Resolves one state tax reference for the group and writes it to every given product id.
        /// It also stamps the date of the last state tax change.
        /// </summary>
        private async Task ProcessarGrupoTributacaoEstadual(Grupo grupo, SaneamentoGradeGrupoDto saneamentoGradeGrupo, Emitente emitente, IEnumerable<ProdutoServicoEmpresa> produtosEmpresa)
        {
            ObjectId idTributacaoEstadual = await ObterTributacaoEstadualReferencia(grupo, saneamentoGradeGrupo, emitente, produtosEmpresa);

            _produtoServicoEmpresaRepositoryWrite.AtualizarTributacaoEstadual(produtosEmpresa.Select(produtoEmpresa => produtoEmpresa.Id), idTributacaoEstadual);
            _produtoServicoEmpresaRepositoryWrite.AtualizarDataUltimaAlteracaoTributacaoEstadual(produtosEmpresa.Select(produtoEmpresa => produtoEmpresa.Id));
        }

        /// <summary>
        /// Same pattern for the federal reference, but no last-change date is written.
        /// </summary>
        private async Task ProcessarGrupoTributacaoFederal(Grupo grupo, SaneamentoGradeGrupoDto saneamentoGradeGrupo, Emitente emitente, IEnumerable<ProdutoServicoEmpresa> produtosEmpresa)
        {

            ObjectId idTributacaoFederal = await ObterTributacaoFederalReferencia(grupo, saneamentoGradeGrupo, emitente);

            _produtoServicoEmpresaRepositoryWrite.AtualizarTributacaoFederal(produtosEmpresa.Select(produto => produto.Id), idTributacaoFederal);
        }

        /// <summary>
        /// Resolves the IBS/CBS reference with null as the fourth argument. It then assigns the
        /// reference and its last-change date to all given ids.
        /// </summary>
        private async Task ProcessarGrupoTributacaoIbsCbs(Grupo grupo, SaneamentoGradeGrupoDto saneamentoGradeGrupo, Emitente emitente, IEnumerable<ProdutoServicoEmpresa> produtosEmpresa)
        {

            ObjectId idTributacaoIbsCbs = await ObterTributacaoReformaTributariaIbsCbsReferencia(grupo, saneamentoGradeGrupo, emitente, null);

            _produtoServicoEmpresaRepositoryWrite.AtualizarTributacaoIbsCbs(produtosEmpresa.Select(produto => produto.Id), idTributacaoIbsCbs);
            _produtoServicoEmpresaRepositoryWrite.AtualizarDataUltimaAlteracaoTributacaoIbsCbs(produtosEmpresa.Select(produtoEmpresa => produtoEmpresa.Id));
        }

        /// <summary>
        /// Same pattern for the IS reference: it resolves the reference with null as the fourth
        /// argument, then writes the reference and its date by id.
        /// </summary>
        private async Task ProcessarGrupoTributacaoIs(Grupo grupo, SaneamentoGradeGrupoDto saneamentoGradeGrupo, Emitente emitente, IEnumerable<ProdutoServicoEmpresa> produtosEmpresa)
        {

            ObjectId idTributacaoIs = await ObterTributacaoReformaTributariaIsReferencia(grupo, saneamentoGradeGrupo, emitente, null);

            _produtoServicoEmpresaRepositoryWrite.AtualizarTributacaoIs(produtosEmpresa.Select(produto => produto.Id), idTributacaoIs);
            _produtoServicoEmpresaRepositoryWrite.AtualizarDataUltimaAlteracaoTributacaoIs(produtosEmpresa.Select(produtoEmpresa => produtoEmpresa.Id));
        }
    }
}
