/*
 * Builder that gathers a description and the IPI and PIS/COFINS rules through chained setter
 * calls, then builds a TributacaoFederal in Criar. Each Setar method stores its argument and
 * returns the same factory, so the calls can be chained in any order. Criar passes whatever is
 * stored, plus Ativo, Versao and Id from the base factory. A setter that is skipped leaves its
 * field null.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.IPI;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal.PISCOFINS;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal
{
    public class TributacaoFederalFactory : FactoryEntityBase<TributacaoFederalFactory>
    {
        private string descricao;
        public virtual TributacaoFederalFactory SetarDescricao(string descricao)
        {
            var result =
                this;
            this.descricao =
                descricao;
            return
                result;
        }
        private TributacaoIPI tributacaoIpi;
        public virtual TributacaoFederalFactory SetarTributacaoIPI(TributacaoIPI tributacaoIpi)
        {
            var result =
                this;
            this.tributacaoIpi =
                tributacaoIpi;
            return
                result;
        }
        private TributacaoPISCOFINS tributacaoPisCofins;
        public virtual TributacaoFederalFactory SetarTributacaoPISCOFINS(TributacaoPISCOFINS tributacaoPisCofins)
        {
            var result =
                this;
            this.tributacaoPisCofins =
                tributacaoPisCofins;
            return
                result;
        }
        /// <summary>
        /// Can be called more than once; each call builds a new entity from the current field
        /// values.
        /// </summary>
        public virtual TributacaoFederal Criar()
        {
            var result =
                new TributacaoFederal(descricao, tributacaoIpi, tributacaoPisCofins, Ativo, Versao, Id);
            return
                result;
        }
        public TributacaoFederalFactory()
        {
        }
    }
}
