/*
 * Produces the cost-center split for one installment as a list with exactly one Registro2310,
 * which carries the installment's full value. Callers chain Criar, then ComParcela, then
 * CriarRegistro2310. Registro2300Builder does this for each receipt installment it resolves.
 */
#region

using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using Registro2310 = MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes.Registro2310;

#endregion

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class Registro2310Builder
    {
        #region Construtores

        private Registro2310Builder()
        {
        }

        private Registro2310Builder(Parcela parcela)
        {
            Parcela = parcela;
        }

        #endregion

        /// <summary>
        /// Copies Parcela into a new builder, and that new builder is what ComParcela returns.
        /// </summary>
        protected virtual Registro2310Builder Build()
        {
            return new Registro2310Builder(Parcela);
        }

        #region Métodos estáticos

        public static Registro2310Builder Criar()
        {
            return new Registro2310Builder();
        }

        #endregion

        #region Propriedades

        public virtual Registro2310Builder ComParcela(Parcela parcela)
        {
            Parcela = parcela;
            return Build();
        }

        public virtual Parcela Parcela { get; protected set; }

        #endregion

        /// <summary>
        /// Parcela and its CentroCusto must both be set. A ParcelaRecebimento puts its cost-center
        /// code on the credit side with debit left null. Any other Parcela type puts the code on
        /// the debit side with credit left null.
        /// </summary>
        public virtual IEnumerable<Registro2310> CriarRegistro2310()
        {
            return new List<Registro2310>
            {
                Registro2310.Criar().
                    ComCodigoCentroCustoCredito(Parcela is ParcelaRecebimento ? Parcela.CentroCusto.CodigoUnico : null).
                    ComCodigoCentroCustoDebito(Parcela is ParcelaRecebimento ? null : Parcela.CentroCusto.CodigoUnico).
                    ComValorRateio(Parcela.Valor)
            };
        }
    }
}
