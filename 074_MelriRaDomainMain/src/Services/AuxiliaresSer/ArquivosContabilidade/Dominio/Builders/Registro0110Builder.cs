/*
 * Builds one Registro0110 record for a company product or service from the PIS, COFINS, IPI and
 * state tax settings of a ProdutoServicoEmpresa. A caller gets an empty builder from Criar,
 * supplies the source object through ComProdutoServicoEmpresa, and then calls CriarRegistro0110 on
 * the returned builder. Tax objects are cast to concrete types up front and then tested for
 * optional interfaces through HelperObject.To, so any missing capability turns into 0 or null. The
 * PIS/COFINS contribution type does not come from the product; it is read from the parameters of
 * the shared ArquivoDominioBuilder instance.
 */
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosContabilidade;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Produtos;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Entradas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS.Saidas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesEstadual.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model.ModalidadesBaseCalculo;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIPI;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.SituacoesTributaria;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class Registro0110Builder
    {
        /// <summary>
        /// Source of every value read by CriarRegistro0110, which dereferences it with no null
        /// check. It is assigned by the private constructor, by ComProdutoServicoEmpresa or by a
        /// derived class.
        /// </summary>
        public virtual ProdutoServicoEmpresa ProdutoServicoEmpresa { get; protected set; }

        /// <summary>
        /// The direct casts below throw InvalidCastException if the stored tax objects are not of
        /// these concrete types. The null-tolerant interface checks come later, in the chain.
        /// </summary>
        public virtual Registro0110 CriarRegistro0110()
        {
            var tributacaoPISCOFINS = (TributacaoPISCOFINS)ProdutoServicoEmpresa
                                                            .TributacaoFederal
                                                            .TributacaoPisCofins;

            var pisEntrada = (PISCOFINSEntrada)tributacaoPISCOFINS.PISEntrada;
            var pisSaida = (PISCOFINSSaida)tributacaoPISCOFINS.PISSaida;
            var cofinsEntrada = (PISCOFINSEntrada)tributacaoPISCOFINS.COFINSEntrada;
            var cofinsSaida = (PISCOFINSSaida)tributacaoPISCOFINS.COFINSSaida;
            // Only a ProdutoEmpresa has state taxation. For any other ProdutoServicoEmpresa,
            // percentualNaoContribuinte stays null, so the ICMS CST/CSOSN is null and the ICMS,
            // MVA and ST unit fields all become 0.
            var produto = ProdutoServicoEmpresa as ProdutoEmpresa;
            Percentual percentualNaoContribuinte = null;
            if (produto != null)
            {
                percentualNaoContribuinte = (Percentual)produto.TributacaoEstadual.ObterPercentualNaoContribuinte();
            }

            // Both IPI objects supply a CST, but only the outgoing one supplies the rate.
            var ipi = (IPI)ProdutoServicoEmpresa.TributacaoFederal.TributacaoIpi.IpiEntrada;
            var ipiSaida = (IPI)ProdutoServicoEmpresa.TributacaoFederal.TributacaoIpi.IpiSaida;

            // Falls back to the ordinary unit's Sigla when there is no taxable unit, or when the
            // taxable unit's Sigla is null.
            var unidadeMedidaTributavel = ProdutoServicoEmpresa.ProdutoServico.UnidadeMedidaTributavel?.Sigla
                                          ?? ProdutoServicoEmpresa.ProdutoServico.UnidadeMedida.Sigla;

            // A CST ICMS takes priority and is formatted with two digits, so code 0 gives "00".
            // Only when ToCSTICMS returns null is the CSOSN tried, with three digits, so 102 gives
            // "102".
            var icmsCstCsosn = !HelperObject.IsNull(percentualNaoContribuinte)
                                   ? ((ISituacaoTributaria)percentualNaoContribuinte.SituacaoTributaria).ToCSTICMS()?.Codigo.ToString("00") ?? ((ISituacaoTributaria)percentualNaoContribuinte.SituacaoTributaria).ToCSOSN()?.Codigo.ToString("000")
                                   : null;

            // Each rate or per-unit value falls back to 0 when the tax object does not implement
            // the matching interface. The outgoing base reduction is 100 minus
            // PercentualBaseCalculo, so 80 gives 20; when PIS is not taxed, the lifted subtraction
            // yields null and then 0. The two substitution fields exclude each other: the MVA
            // field receives PercentualMva only when the ST base modality is MargemValorAgregado,
            // and the unit-value field receives it otherwise. Both get 0 when the percentual is
            // not an IPercentualSubstituicaoTributaria.
            return (Registro0110)Registro0110.Criar()
               .ComDescricao(ProdutoServicoEmpresa.ProdutoServico.Descricao)
               .ComUnidadeMedida(ProdutoServicoEmpresa.ProdutoServico.UnidadeMedida.Sigla)
               .ComUnidadeMedidaTributavel(unidadeMedidaTributavel)
               .ComUnidadeMedidaTributavelFatorConversao(ProdutoServicoEmpresa.ProdutoServico.FatorUnidadeMedidaTributavel)
               .ComPisCofinsEntradasCST(pisEntrada.CstPISCOFINS.Codigo)
               .ComPisCofinsEntradasVinculoCredito(null)
               .ComTipoItem(ProdutoServicoEmpresa.ProdutoServico.TipoItem.Codigo)
               .ComPisCofinsEntradasAliquotaPis(HelperObject.To<IPISCOFINSTributado>(pisEntrada)?.Percentual ?? 0)
               .ComPisCofinsEntradasAliquotaCofins(HelperObject.To<IPISCOFINSTributado>(cofinsEntrada)?.Percentual ?? 0)
               .ComPisCofinsEntradasValorUnidadePis(HelperObject.To<IPISCOFINSPorUnidade>(pisEntrada)?.ValorUnidade ?? 0)
               .ComPisCofinsEntradasValorUnidadeCofins(HelperObject.To<IPISCOFINSPorUnidade>(cofinsEntrada)?.ValorUnidade ?? 0)
               .ComPisCofinsSaidasCST(pisSaida.CstPISCOFINS.Codigo)
               .ComPisCofinsTipoContribuicao(ArquivoDominioBuilder.GetInstance().Parametros.Dominio.TipoContribuicaoPisCofins)
               .ComPisCofinsSaidasNaturezaReceita(HelperObject.To<IPisCofinsNaturezaReceita>(pisSaida)?.NaturezaReceita.Codigo.ToString())
               .ComPisCofinsSaidasCodigoRecolhimentoPis(null)
               .ComPisCofinsSaidasCodigoRecolhimentoCofins(null)
               .ComPisCofinsSaidasAliquotaDiferenciadaPis(HelperObject.To<IPISCOFINSTributado>(pisSaida)?.Percentual ?? 0)
               .ComPisCofinsSaidasAliquotaDiferenciadaCofins(HelperObject.To<IPISCOFINSTributado>(cofinsSaida)?.Percentual ?? 0)
               .ComPisCofinsSaidasValorUnidadePis(HelperObject.To<IPISCOFINSPorUnidade>(pisSaida)?.ValorUnidade ?? 0)
               .ComPisCofinsSaidasValorUnidadeCofins(HelperObject.To<IPISCOFINSPorUnidade>(cofinsSaida)?.ValorUnidade ?? 0)
               .ComPisCofinsTabelaMarcaGrupo(null)
               .ComPisCofinsMarcaGrupo(null)
               .ComIcmsEntradasCstCsosn(null)
               .ComIcmsSaidasCstCsosn(icmsCstCsosn)
               .ComIcmsAliquota((percentualNaoContribuinte == null
                                            ? null
                                            : HelperObject.To<IPercentualTributado>(percentualNaoContribuinte)?.PercentualIcms) ?? 0)
               .ComIpiEntradasCST(((ICSTIPI)((IPI)ipi).CstIPI).Codigo)
               .ComIpiSaidasCST(((ICSTIPI)((IPI)ipiSaida).CstIPI).Codigo)
               .ComIpiAliquota(HelperObject.To<IIPITributado>(ipiSaida)?.PercentualIpi ?? 0)
               .ComPisCofinsSaidasPercentualReducaoBaseCalculo((100 - HelperObject.To<IPISCOFINSTributado>(pisSaida)?.PercentualBaseCalculo) ?? 0)
               .ComPisCofinsEntradasCodigoRecolhimentoPis(null)
               .ComPisCofinsEntradasCodigoRecolhimentoCofins(null)
               .ComSubstituicaoTributariaPercentualMva(percentualNaoContribuinte is IPercentualSubstituicaoTributaria && HelperObject.Is<MargemValorAgregado>(HelperObject.To<IPercentualSubstituicaoTributaria>(percentualNaoContribuinte).ModalidadeBaseCalculoSt)
                                            ? HelperObject.To<IPercentualSubstituicaoTributaria>(percentualNaoContribuinte).PercentualMva
                                            : 0)
               .ComSubstituicaoTributariaValorUnitario(percentualNaoContribuinte is IPercentualSubstituicaoTributaria && HelperObject.IsNot<MargemValorAgregado>(HelperObject.To<IPercentualSubstituicaoTributaria>(percentualNaoContribuinte).ModalidadeBaseCalculoSt)
                                            ? HelperObject.To<IPercentualSubstituicaoTributaria>(percentualNaoContribuinte).PercentualMva
                                            : 0)
               .ComIpiCodigoRecolhimento(null);
        }
        #region Produtos
        /// <summary>
        /// Used only by Criar, so the first builder starts with no source object.
        /// </summary>
        private Registro0110Builder()
        {
        }

        /// <summary>
        /// Used by Build to carry the current source object into a new instance.
        /// </summary>
        private Registro0110Builder(ProdutoServicoEmpresa produtoservico)
        {
            ProdutoServicoEmpresa = produtoservico;
        }

        /// <summary>
        /// Returns a separate builder that holds the same ProdutoServicoEmpresa reference as this
        /// one.
        /// </summary>
        protected virtual Registro0110Builder Build()
        {
            return new Registro0110Builder(ProdutoServicoEmpresa);
        }

        /// <summary>
        /// Entry point. The returned builder cannot produce a record until ComProdutoServicoEmpresa
        /// has supplied a source.
        /// </summary>
        public static Registro0110Builder Criar()
        {
            return new Registro0110Builder();
        }

        /// <summary>
        /// Sets the source on this builder first and then returns a new builder from Build, so both
        /// the old and the new instance point at the same object.
        /// </summary>
        public virtual Registro0110Builder ComProdutoServicoEmpresa(ProdutoServicoEmpresa produtoServicoEmpresa)
        {
            ProdutoServicoEmpresa = produtoServicoEmpresa;
            return Build();
        }
        
        #endregion

    }
}
