/*
 * Holds a code with its IPI and PIS/COFINS settings; Ativo is always true and Id stays 0 until
 * SetarId assigns it.
 */
namespace TalriBex.ServiceRalnora.Objects.Estoques
{
    public class TributacaoFederal
    {
        public TributacaoFederal(TributacaoIpi tributacaoIpi, TributacaoPisCofins tributacaoPisCofins, string codigo)
        {
            TributacaoIpi = tributacaoIpi;
            TributacaoPisCofins = tributacaoPisCofins;
            Codigo = codigo;
        }

        public int Id { get; private set; }

        public bool Ativo => true;

        public TributacaoIpi TributacaoIpi { get; }

        public TributacaoPisCofins TributacaoPisCofins { get; }

        public string Codigo { get; }

        /// <summary>
        /// Nothing stops a later call from replacing an Id already set.
        /// </summary>
        public void SetarId(int id)
        {
            Id = id;
        }
    }
}
