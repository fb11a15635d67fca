
/*
 * Groups one product's IPI and PIS/COFINS settings under its code. Id stays 0 until SetarId
 * assigns it after construction, and Ativo is always true.
 */
namespace TalriBex.ServiceAdmG4.Objects.ProdutosEServico.Tributacoes.Federal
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
        /// The only way to change Id once the object exists.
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
