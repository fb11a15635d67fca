using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Recebimentos
{
    /// <summary>
    /// The kinds money is received as, found by their code.
    /// </summary>
    public static class EspecieRecebimentoValueObjectService
    {
        public static IReadOnlyCollection<EspecieRecebimento> Dados => new List<EspecieRecebimento>
        {
            new Dinheiro(), new Cheque(), new Cartao(), new CartaoPOS(), new CreditoLoja(),
            new DepositoBancario(), new Boleto(), new Ted(), new ValePresente(), new CarteiraDigital()
        };

        /// <summary>
        /// A new instance of the kind with the code; null when no kind has it.
        /// </summary>
        public static EspecieRecebimento ObterEspecieRecebimentoPorCodigo(int codigo) => Dados.FirstOrDefault(x => x.Codigo == codigo);

        /// <summary>
        /// The kinds a cash withdrawal (sangria) can take from the till: cash and cheques.
        /// </summary>
        public static IEnumerable<EspecieRecebimento> ObterEspeciesRecebimentoParaSangria() => new EspecieRecebimento[] { new Dinheiro(), new Cheque() };
    }
}
