/*
 * Builds the single-phase IBS/CBS group of an item from its reform-tax percentages. Instanciar
 * requires the percentages to be an IGrupoIbsCbs620 and looks up their tax classification. Four
 * visibility flags on that classification decide which sub-groups (padrão, sujeita a retenção,
 * retida and diferimento) are built through their own factories and attached, and hidden
 * sub-groups are set as null. The IBS and CBS totals are set on the shared factory regardless of
 * those flags, and Obter builds the final facade from it.
 */
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesReformaTributaria.Percentuais.Interfaces;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Itens;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.DFe.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Facade.Nfe.DocumentoFiscal;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.CsSTIBSCBS.ClassificacoesTributariasIbsCbs;

namespace MelriRa.Domain.Main.Strategy.DocumentosFiscaisEletronicos.Impostos.IbsCbs
{
    public class gIBSCBSMonoStrategy<TPercentual> : Strategy<TPercentual, IgIBSCBSMonoFacade> where TPercentual : IItemDocumentoAuxiliar
    {
        private readonly gIBSCBSMonoFacadeFactory descricao = FluentFactory<gIBSCBSMonoFacadeFactory>.Init();

        public gIBSCBSMonoStrategy(object @class) : base(@class)
        {
        }

        public override IStrategy<IgIBSCBSMonoFacade> Instanciar()
        {
            // Everything below reads PercentualReformaTributaria, so a null value ends here with
            // null.
            if (Class.PercentualReformaTributaria.IsNull()) return null;
            
            if (Class.PercentualReformaTributaria.IsNot<IGrupoIbsCbs620>()) return null;

            // The lookup uses the same situation and classification code pair as the other IBS/CBS
            // strategies, and its flags below pick the sub-groups.
            var vo = new ClassificacaoTributariaIbsCbsValueObjectRepository().ObterClassificacao(Class.PercentualReformaTributaria.SituacaoTributaria.Codigo, Class.PercentualReformaTributaria.ClassificacaoTributariaIbsCbs.Codigo);

            // Each optional amount is read through To<...>() with ?. and ?? decimal.Zero, so
            // percentages lacking IPercentualAdRem or IPercentualMonofasico contribute zero
            // instead of a null value.
            descricao
                .SetarIgMonoPadraoFacade(vo.ObterPercentuaisMonofasicaPadraoVisivel
                    ? FluentFactory<gMonoPadraoFacadeFactory>.Init()
                        .SetarQuantidadeTributadaNaMonofasia(Class.QuantidadeTributada)
                        .SetarPercentualAdRemIbs(Class.PercentualReformaTributaria.To<IPercentualAdRem>()?.AliquotaAdRemIbs ?? decimal.Zero)
                        .SetarPercentualAdRemCbs(Class.PercentualReformaTributaria.To<IPercentualAdRem>()?.AliquotaAdRemCbs ?? decimal.Zero)
                        .SetarValorIbsMonofasico(Class.PercentualReformaTributaria.To<IPercentualMonofasico>()?.ValorIbsMonofasico ?? decimal.Zero)
                        .SetarValorCbsMonofasico(Class.PercentualReformaTributaria.To<IPercentualMonofasico>()?.ValorCbsMonofasico ?? decimal.Zero)
                        .Criar()
                    : null)
                .SetarIgMonoRetenFacade(vo.ObterPercentuaisMonofasicaSujeitaRetencaoVisivel
                    ? FluentFactory<gMonoRetenFacadeFactory>.Init()
                        .SetarQuantidadeTributadaSujeitaRetencaoMonofasia(Class.QuantidadeTributada)
                        .SetarPercentualAdRemIbsSujeitaRetencaoMonofasia(Class.PercentualReformaTributaria.To<IPercentualMonofasico>()?.AliquotaAdRemIbsSujeitoRetencao ?? decimal.Zero)
                        .SetarValorIbsMonofasicoSujeitaRetencao(Class.PercentualReformaTributaria.To<IPercentualMonofasico>()?.ValorIbsMonofasicoSujeitoRetencao ?? decimal.Zero)
                        .SetarPercentualAdRemCbsSujeitaRetencaoMonofasia(Class.PercentualReformaTributaria.To<IPercentualMonofasico>()?.AliquotaAdRemCbsSujeitoRetencao ?? decimal.Zero)
                        .SetarValorCbsMonofasicoSujeitaRetencao(Class.PercentualReformaTributaria.To<IPercentualMonofasico>()?.ValorCbsMonofasicoSujeitoRetencao ?? decimal.Zero)
                        .Criar()
                    : null)
                .SetarIgMonoRetFacade(vo.ObterPercentuaisMonofasicaRetidaVisivel
                    ? FluentFactory<gMonoRetFacadeFactory>.Init()
                        .SetarQuantidadeTributadaRetida(Class.QuantidadeTributada)
                        .SetarPercentualAdRemIbsRetido(Class.PercentualReformaTributaria.To<IPercentualMonofasico>()?.AliquotaAdRemIbsRetidoAnteriormente ?? decimal.Zero)
                        .SetarValorIbsRetido(Class.PercentualReformaTributaria.To<IPercentualMonofasico>()?.ValorIbsMonofasicoRetido ?? decimal.Zero)
                        .SetarPercentualAdRemCbsRetido(Class.PercentualReformaTributaria.To<IPercentualMonofasico>()?.AliquotaAdRemCbsRetidoAnteriormente ?? decimal.Zero)
                        .SetarValorCbsRetido(Class.PercentualReformaTributaria.To<IPercentualMonofasico>()?.ValorCbsMonofasicoRetido ?? decimal.Zero)
                        .Criar()
                    : null)
                .SetarIgMonoDifFacade(vo.ObterPercentuaisMonofasicaDiferimentoVisivel
                    ? FluentFactory<gMonoDifFacadeFactory>.Init()
                        .SetarPercentualDiferimentoIbsImpostoMonofasico(Class.PercentualReformaTributaria.To<IPercentualMonofasico>()?.PercentualDiferimentoImpostoMonofasicoIbs ?? decimal.Zero)
                        .SetarValorIbsMonofasicoDiferido(Class.PercentualReformaTributaria.To<IPercentualMonofasico>()?.ValorIbsMonofasicoDiferido ?? decimal.Zero)
                        .SetarPercentualDiferimentoCbsImpostoMonofasico(Class.PercentualReformaTributaria.To<IPercentualMonofasico>()?.PercentualDiferimentoImpostoMonofasicoCbs ?? decimal.Zero)
                        .SetarValorCbsMonofasicoDiferido(Class.PercentualReformaTributaria.To<IPercentualMonofasico>()?.ValorCbsMonofasicoDiferido ?? decimal.Zero)
                        .Criar()
                    : null)
                .SetarTotalIbsMonofasico((Class.PercentualReformaTributaria.To<IPercentualMonofasico>()?.ValorIbsMonofasico ?? decimal.Zero) + (Class.PercentualReformaTributaria.To<IPercentualMonofasico>()?.ValorIbsMonofasicoSujeitoRetencao ?? decimal.Zero) - (Class.PercentualReformaTributaria.To<IPercentualMonofasico>()?.ValorIbsMonofasicoDiferido ?? decimal.Zero))
                .SetarTotalCbsMonofasico((Class.PercentualReformaTributaria.To<IPercentualMonofasico>()?.ValorCbsMonofasico ?? decimal.Zero) + (Class.PercentualReformaTributaria.To<IPercentualMonofasico>()?.ValorCbsMonofasicoSujeitoRetencao ?? decimal.Zero) - (Class.PercentualReformaTributaria.To<IPercentualMonofasico>()?.ValorCbsMonofasicoDiferido ?? decimal.Zero))
                .Criar();

            // Once the IGrupoIbsCbs620 check passes, this returns this even when every sub-group
            // was hidden.
            return this;
        }

        /// <summary>
        /// Obter builds the facade again from the factory state Instanciar left, including any null
        /// sub-groups.
        /// </summary>
        public override IgIBSCBSMonoFacade Obter() => descricao.Criar();
    }
}
