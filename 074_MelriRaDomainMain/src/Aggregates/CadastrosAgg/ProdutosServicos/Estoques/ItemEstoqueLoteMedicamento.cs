/*
 * Medication stock lot that passes its number, dates, quantity and block/unblock history to the
 * ItemEstoqueLote base and adds its own checks on the number and fabrication date.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.ProdutosServicos.Estoques {
    using System;
    using System.Collections.Generic;
    using Infrastructure.Crosscutting.Validation;
    using MongoDB.Bson;
    using Resources;    

    public class ItemEstoqueLoteMedicamento : ItemEstoqueLote {
        #region Constructors
        public ItemEstoqueLoteMedicamento(
            string numero,
            DateTime dataFabricacao,
            DateTime dataValidade,
            decimal quantidade,
            IEnumerable<HistoricoLote> motivosBloqueioDesbloqueio,
            ObjectId id = new ObjectId())
            : base (numero, dataFabricacao, dataValidade, quantidade, motivosBloqueioDesbloqueio, id) {
                // These checks run after the base constructor: the number must be 1 to 30
                // characters and the fabrication date must not be DateTime.MinValue, while the
                // expiry date is not checked here.
                AssertionConcern.AssertArgumentLength(numero, 1, 30, string.Format(Messages.exception_Invalido, "Numero", GetType().Name));
                AssertionConcern.AssertArgumentNotEquals(dataFabricacao, DateTime.MinValue, string.Format(Messages.exception_Invalido, "DataFabricacao", GetType().Name));

                Numero = numero;
                DataFabricacao = dataFabricacao;
                DataValidade = dataValidade;
            }

        /// <summary>
        /// The parameterless constructor skips every check above.
        /// </summary>
        public ItemEstoqueLoteMedicamento() : base () {}
        #endregion
    }
}
