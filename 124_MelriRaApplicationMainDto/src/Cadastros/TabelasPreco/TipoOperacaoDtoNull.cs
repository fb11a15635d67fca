/*
 * Fixed-default operation reading Desconto true, Percentual 0 and
 * BaseCalculoTabelaPreco.PercentualSobreItem; the setters are inherited, so assigned values are
 * stored in the base but never read back here.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;

namespace MelriRa.Application.Main.Dto.Cadastros.TabelasPreco
{
    public class TipoOperacaoDtoNull : TipoOperacaoDto
    {
        #region Properties

        public override bool Desconto
        {
            get { return true; }
        }

        public override decimal Percentual
        {
            get { return 0M; }
        }

        public override BaseCalculoTabelaPreco BaseCalculoTabelaPreco
        {
            get { return BaseCalculoTabelaPreco.PercentualSobreItem; }
        }

        #endregion
    }
}
