using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.FinanceirosVO.Especies.Pagamentos
{
    /// <summary>
    /// Payment kinds by code and the lists the settlement screens offer.
    /// </summary>
    public static class EspeciePagamentoValueObjectService
    {
        private static EspeciePagamentoValueObjectRepository Repositorio => ValueObjectService<EspeciePagamento, EspeciePagamentoValueObjectRepository>.ValueObjectRepository;

        /// <summary>
        /// A new instance of the kind with the code; null when no kind has it.
        /// </summary>
        public static EspeciePagamento ObterEspeciePagamentoPorCodigo(int codigo) => Repositorio.Dados.FirstOrDefault(x => x.Codigo == codigo);

        /// <summary>
        /// The kinds the point of sale settles an instalment with (the card through the terminal is
        /// offered apart): cash, cheque, POS card, deposit, DOC, TED and digital wallet.
        /// </summary>
        public static IEnumerable<EspeciePagamento> ObterEspeciePagamentoParaQuitacao() => Por(1, 4, 7, 11, 13, 14, 24);

        /// <summary>
        /// The kinds the back office settles an instalment with: those of the point of sale and the
        /// card.
        /// </summary>
        public static IEnumerable<EspeciePagamento> ObterEspeciePagamentoParaQuitacaoRetaguarda() => Por(1, 2, 4, 7, 11, 13, 14, 24);

        private static IEnumerable<EspeciePagamento> Por(params int[] codigos) => Repositorio.Dados.Where(x => codigos.Contains(x.Codigo)).ToList();
    }
}
