/*
 * Pairs the IPI and PIS/COFINS settings of one stock row, whose controle is kept in Registro. Id
 * starts at 0 and changes only through SetarId, and Ativo is always true.
 */
using static TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects.CstIpi;
using static TalriBex.Framework.Models.Cadastros.TributacoesFederais.Objects.CstPisCofins;
using TalriBex.Framework.Models.Enums.TributacoesFederais;

namespace TalriBex.ServicesNorronor.Objects.ProdutosServicos {
    public class TributacaoFederal {
        public TributacaoFederal(TributacaoIpi tributacaoIpi, TributacaoPisCofins tributacaoPisCofins, int registro) {
            TributacaoIpi = tributacaoIpi;
            TributacaoPisCofins = tributacaoPisCofins;
            Registro = registro;
        }

        public int Id { get; private set; }
        public bool Ativo => true;
        public TributacaoIpi TributacaoIpi { get; }
        public TributacaoPisCofins TributacaoPisCofins { get; }
        public int Registro { get; }

        public void SetarId(int id) {
            Id = id;
        }
    }
}
