/*
 * Groups the IPI and PIS/COFINS taxation built for one product or service code, with an Id
 * assigned later.
 */
namespace TalriBex.ServiceDfe.Objects.Tributacoes.TributacoesFederais
{
    public class TributacaoFederal
    {
        public TributacaoFederal(TributacaoIpi tributacaoIpi, TributacaoPisCofins tributacaoPisCofins, string codigoProdutoServico)
        {
            TributacaoIpi = tributacaoIpi;
            TributacaoPisCofins = tributacaoPisCofins;
            CodigoProdutoServico = codigoProdutoServico;
        }

        /// <summary>
        /// Id stays 0 until this is called; Ativo is always true.
        /// </summary>
        public void SetarId(int id)
        {
            Id = id;
        }

        public int Id { get; private set; }
        public bool Ativo => true;
        public TributacaoIpi TributacaoIpi { get; private set; }
        public TributacaoPisCofins TributacaoPisCofins { get; private set; }
        public string CodigoProdutoServico { get; private set; }
    }
}
