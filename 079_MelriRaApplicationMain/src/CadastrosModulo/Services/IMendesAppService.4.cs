/*
 * Builds one state (UF) tax entry from an IMendes rule and hands it to a caller-supplied
 * TributacaoEstadualFactory. AdicionarUfTributacao first awaits ObterOperacaoFiscal, which finds
 * the fiscal operation for the rule's sale CFOP or creates and stores one, because the operation's
 * Id is written into the percentages. It then derives the ICMS rates with the FCP share removed
 * and builds one percentage set for non-contributors. A deep copy of that set, adjusted, becomes
 * the default for the other person categories. Each category takes either that default or a value
 * kept from an existing tax record.
 */
using MelriRa.Application.Core.Contracts.CadastrosModulo;
using MelriRa.Application.Main.Dto.Cadastros.ConsultasProdutoIMendes;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.AliquotasAdRems;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Atividades;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Cests;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Csts.CsosnsLucroReal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Csts.CstsLucroReal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.EnquadramentosIpi;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Indexadores;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Marcas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Municipios;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NaturezasJuridicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.NaturezasReceita;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.OperacoesFiscal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PessNFes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Fisicas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Emitentes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas.Matrizes;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Produtos.Composicoes.ComposicoesCombustivel;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Produtos.Composicoes.ComposicoesFarmaceutica;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Produtos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.PtAquatico;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Telematico;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Unidades;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.MotivosDesoneracaoICMS;
using MelriRa.Infrastructure.Crosscutting.Model.RegimesTributario;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsFOP;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.OrigensMercadoria;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
using MelriRa.Infrastructure.Crosscutting.ValueObject.FiscalVO.Cfop;
using MelriRa.Infrastructure.Data.Core.Interfaces;
using NClone;
using System;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Clone = NClone.Clone;

namespace MelriRa.Application.Main.CadastrosModulo.Services
{
    public partial class IMendesAppService : IIMendesAppService
    {
        #region Auxiliares

        /// <summary>
        /// The emitter's main address chain (Carteira, EnderecoPrincipalNacional, Municipio, Uf) is
        /// dereferenced without null checks, so it must be filled in. When tributacaoEstadualAtual
        /// is null, every category except non-contributors gets the default copy.
        /// </summary>
        private async Task AdicionarUfTributacao(Emitente emitente, TributacaoEstadualFactory tributacaoEstadualFactory,
            RegraDto regra, TributacaoEstadual tributacaoEstadualAtual = null)
        {
            // This must finish before the percentage is built, since its Id is used below. It can
            // throw for an unknown CFOP and can add a new operation as a side effect.
            var operacaoFiscal = await ObterOperacaoFiscal(regra.CfopVenda);

            // FCP is taken out of the ICMS rate only when FCP is positive and not larger than the
            // rate. For example, 20 and 2 give 18, while 1.5 and 2 keep 1.5. With FCP at 0 the
            // rate is unchanged.
            decimal percentualIcmsInterno = regra.Fcp > 0 && regra.PercentualIcms >= regra.Fcp
                ? regra.PercentualIcms - regra.Fcp
                : regra.PercentualIcms;

            // This applies the same FCP rule to the ICMS ST rate. For example, 18 with FCP 2 gives
            // 16.
            decimal percentualIcmsStInterno = regra.Fcp > 0 && regra.PercentualIcmsSt >= regra.Fcp
                ? regra.PercentualIcmsSt - regra.Fcp
                : regra.PercentualIcmsSt;

            // The code is the CSOSN for any of the three Simples Nacional regimes and the CST
            // otherwise. Base percentages are 100 minus the rule's reduction, so a 30 reduction
            // gives 70. The origin comes from the existing non-contributor entry for the emitter's
            // own state, or is national when there is none. The entry is interstate when the
            // rule's state differs from the emitter's state, compared in upper case. Base
            // calculation modalities are fixed at 0 and 4. FCP fills all three FCP fields.
            var percentual = FluentFactory<PercentualFactory>.Init()
                .SetarCodigoSituacaoTributaria(
                    (emitente.RegimeTributario.Is<SimplesNacional>() || emitente.RegimeTributario.Is<SimplesNacionalMei>() || emitente.RegimeTributario.Is<SimplesNacionalMe>())
                        ? regra.Csosn.ToInt()
                        : regra.Cst.ToInt(), false)
                .SetarPercentualIcms(percentualIcmsInterno)
                .SetarPercentualBaseCalculo(100 - regra.ReducaoBaseCalculoIcms)
                .SetarPercentualBaseCalculoSt(100 - regra.ReducaoBaseCalculoIcmsSt)
                .SetarPercentualBaseCalculoIcmsEfetivo(100 - regra.ReducaoBaseCalculoIcmsEfetivo)
                .SetarPercentualSubstituicaoTributaria(percentualIcmsStInterno)
                .SetarMotivoDesoneracaoIcms(MotivosDesoneracaoICMS.ObterPorCodigo(regra.MotivoIcmsDesonarado))
                .SetarPercentualFundoCombatePobreza(regra.Fcp) // adcionando fcp como "interno"
                .SetarPercentualFundoCombatePobrezaInterno(regra.Fcp)
                .SetarPercentualFundoCombatePobrezaStInterno(regra.Fcp)
                .SetarPercentualDiferimento(regra.PercentualDiferimento)
                .SetarPercentualIcmsEfetivo(regra.PercentualIcmsEfetivo)
                .SetarPercentualInterno(percentualIcmsInterno)
                .SetarPercentualMva(regra.Iva)
                .SetarCodigoOrigemMercadoria(tributacaoEstadualAtual?.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla == emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla)?.NaoContribuinte?.OrigemMercadoria?.Codigo ?? OrigemMercadoriaValueObjectRepository.OrigemMercadoriaNacional)
                .SetarInterestadual(!regra.Uf.ToUpper().Equals(emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla.ToUpper()))
                .SetarModalidadeBaseCalculo(0)
                .SetarModalidadeBaseCalculoSt(4)
                .SetarOperacaoFiscalReferencia(operacaoFiscal.Id.ToStringEmptyWhenDefault())
                .Criar();

            // This is the existing entry for the emitter's own state, not the rule's state. It is
            // only a fallback when the existing record has no entry for regra.Uf, and it is null
            // when there is no existing record.
            var ufTributacao = tributacaoEstadualAtual?.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla == emitente.Carteira.EnderecoPrincipalNacional.Municipio.Uf.Sigla);
            // With no IMendes settings this is false. Each category below is chosen in this order:
            // use the default copy if there is no existing record or this flag is true. Otherwise
            // use that category from the existing entry for regra.Uf. Otherwise use the category
            // from the emitter-state entry, which can be null. For example, with a record holding
            // only the emitter state's entry and the flag false, a rule for another state reuses
            // the emitter state's contributor values.
            var processarPercentuaisDoTipoDePessoaEmitente = emitente.IMendes?.AssumirTributacaoParaTodosOsTiposDePessoa ?? false;
            // The copy keeps the changes below out of the percentage given to non-contributors,
            // which stays exactly as built from the rule.
            var percentuaisDefault = Clone.ObjectGraph(percentual);

            // setar valores padrao para percentuais que nao existem na planilha do imendes

            percentuaisDefault.ToDo<IPercentualCobradoAnteriormentePorSubstituicaoTributaria>(x =>
            {
                // The default copy gets a full base (100) for the effective ICMS in its
                // previously-charged-by-ST part.
                x.SetarPercentualBaseCalculoIcmsEfetivo(100);
                // Effective ICMS in the default copy is zero, whatever regra.PercentualIcmsEfetivo
                // held.
                x.SetarPercentualIcmsEfetivo(0);
            });

            //value object usado para popular o percentual imendes
            var percentualImendes = FluentFactory<UFTributacaoFactory>.Init()
                .SetarUf(new UFValueObjectRepository().ObterCodigoIbgePorSigla(regra.Uf))
                .SetarPercentualParaNaoContribuinte(percentual)

                .SetarPercentualParaContribuinte(!tributacaoEstadualAtual.IsNotNull() || processarPercentuaisDoTipoDePessoaEmitente
                    ? percentuaisDefault
                    : (tributacaoEstadualAtual?.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla == regra.Uf).IsNotNull() ?? false)
                        ? tributacaoEstadualAtual.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla == regra.Uf)?.Contribuinte
                        : ufTributacao?.Contribuinte)

                .SetarPercentualParaContribuinteSimplesNacional(!tributacaoEstadualAtual.IsNotNull() || processarPercentuaisDoTipoDePessoaEmitente
                    ? percentuaisDefault
                    : (tributacaoEstadualAtual?.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla == regra.Uf).IsNotNull() ?? false)
                        ? tributacaoEstadualAtual.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla == regra.Uf)?.ContribuinteSimplesNacional
                        : ufTributacao?.ContribuinteSimplesNacional)

                .SetarPercentualParaIndustria(!tributacaoEstadualAtual.IsNotNull() || processarPercentuaisDoTipoDePessoaEmitente
                    ? percentuaisDefault
                    : (tributacaoEstadualAtual?.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla == regra.Uf).IsNotNull() ?? false)
                        ? tributacaoEstadualAtual.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla == regra.Uf)?.Industria
                        : ufTributacao?.Industria)

                .SetarPercentualParaIndustriaSimplesNacional(!tributacaoEstadualAtual.IsNotNull() || processarPercentuaisDoTipoDePessoaEmitente
                    ? percentuaisDefault
                    : (tributacaoEstadualAtual?.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla == regra.Uf).IsNotNull() ?? false)
                        ? tributacaoEstadualAtual.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla == regra.Uf)?.IndustriaSimplesNacional
                        : ufTributacao?.IndustriaSimplesNacional)

                .SetarPercentualParaPublico(!tributacaoEstadualAtual.IsNotNull() || processarPercentuaisDoTipoDePessoaEmitente
                    ? percentuaisDefault
                    : (tributacaoEstadualAtual?.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla == regra.Uf).IsNotNull() ?? false)
                        ? tributacaoEstadualAtual.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla == regra.Uf)?.Publico
                        : ufTributacao?.Publico)

                .SetarPercentualParaProdutorRuralPessoaFisica(!tributacaoEstadualAtual.IsNotNull() || processarPercentuaisDoTipoDePessoaEmitente
                    ? percentuaisDefault
                    : (tributacaoEstadualAtual?.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla == regra.Uf).IsNotNull() ?? false)
                        ? tributacaoEstadualAtual.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla == regra.Uf)?.ProdutorRuralPessoaFisica
                        : ufTributacao?.ProdutorRuralPessoaFisica)

                .SetarPercentualParaProdutorRuralPessoaJuridica(!tributacaoEstadualAtual.IsNotNull() || processarPercentuaisDoTipoDePessoaEmitente
                    ? percentuaisDefault
                    : (tributacaoEstadualAtual?.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla == regra.Uf).IsNotNull() ?? false)
                        ? tributacaoEstadualAtual.UfsTributacao.FirstOrDefault(x => x.Uf.Sigla == regra.Uf)?.ProdutorRuralPessoaJuridica
                        : ufTributacao?.ProdutorRuralPessoaJuridica)
                .Criar();

            // The finished entry for regra.Uf goes into the caller's factory. Nothing is returned
            // or saved here.
            tributacaoEstadualFactory.AdicionarUfTributacao(percentualImendes);
        }

        /// <summary>
        /// This returns the fiscal operation for a CFOP. It looks up the stored operation first and
        /// creates one only when none exists, so repeated calls for a stored CFOP do not add
        /// duplicates.
        /// </summary>
        private async Task<OperacaoFiscal> ObterOperacaoFiscal(int cfopVenda)
        {
            // The read is synchronous. Only the write further down is awaited.
            var operacaoFiscal = _operacaoFiscalRepositoryRead.FindOne(OperacaoFiscalSpecification.PorCfop(cfopVenda));
            // A stored operation is returned as it is, with its own flags, even if they differ
            // from the defaults used below.
            if (operacaoFiscal.IsNotNull())
                return operacaoFiscal;

            // The CFOP must exist in the CFOP value list to build a new operation. A code missing
            // both there and in storage ends the whole tax-entry build with the exception below.
            var value = new CFOPValueObjectRepository().ObterPorCodigo(cfopVenda);
            // This throws a plain Exception and not a specific type, so callers cannot tell this
            // case apart by type.
            if (value.IsNull())
                throw new Exception($"Não é possível criar a tributação estadual. CFOP não cadastrada: {cfopVenda}");

            // New operations get every flag set to true: they count in the invoice total, generate
            // PIS/COFINS credit, and move stock and finances.
            operacaoFiscal = FluentFactory<OperacaoFiscalFactory>.Init()
                .SetarCodigoCFOP(value.Codigo)
                .SetarCompoeTotalNota(true)
                .SetarGeraCreditoPisCofins(true)
                .SetarMovimentaEstoque(true)
                .SetarMovimentaFinanceiro(true)
                .Criar();

            // The new operation is added through the write repository before it is returned. Its
            // Id is what the caller puts into the percentage.
            await _operacaoFiscalRepositoryWrite.AddAsync(operacaoFiscal);

            // The same instance that was added is returned, not a reloaded copy.
            return operacaoFiscal;
        }

        #endregion
    }
}
