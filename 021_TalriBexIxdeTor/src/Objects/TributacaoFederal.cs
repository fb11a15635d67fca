/*
 * Holds one stock item's federal tax setup, pairing its IPI and PIS/COFINS settings with the
 * item's Registro; Id stays 0 until SetarId assigns it, and Ativo always reports true.
 */
namespace TalriBex.IxdeTor.Objects
{
    public class TributacaoFederal
    {
        public int Id { get; private set; }
        public bool Ativo => true;
        public TributacaoIpi TributacaoIpi { get; }
        public TributacaoPisCofins TributacaoPisCofins { get; }
        public int Registro { get; }

        public void SetarId(int id)
        {
            Id = id;
        }

        public TributacaoFederal(TributacaoIpi tributacaoIpi, TributacaoPisCofins tributacaoPisCofins, int registro)
        {
            TributacaoIpi = tributacaoIpi;
            TributacaoPisCofins = tributacaoPisCofins;
            Registro = registro;
        }
    }
}
