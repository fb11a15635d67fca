/*
 * Builds the cost-center split (Registro1310) for one installment, which Registro1300Builder nests
 * inside each accounting entry. The builder is created with Criar and given the installment
 * through ComParcela, and then CriarRegistro1310 is called.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Pagamentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Data.Core.Repositories;
using MelriRa.Infrastructure.Data.Core.Repositories.Filters;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    public class Registro1310Builder
    {
        #region Atributos

        public virtual Parcela Parcela { get; protected set; }

        #endregion

        #region Construtor

        private Registro1310Builder()
        {
        }

        private Registro1310Builder(Parcela parcela)
        {
            this.Parcela = parcela;
        }

        protected virtual Registro1310Builder Build() => new Registro1310Builder(this.Parcela);

        #endregion

        #region Init

        public static Registro1310Builder Criar() => new Registro1310Builder();

        #endregion

        #region Apontadores

        /// <summary>
        /// Sets the installment on this instance and also returns a new builder holding the same
        /// installment, so either reference gives the same result.
        /// </summary>
        public virtual Registro1310Builder ComParcela(Parcela parcela)
        {
            this.Parcela = parcela;
            return this.Build();
        }

        #endregion

        #region Metodos

        /// <summary>
        /// Returns a one-element list that carries the installment's whole Valor as the split
        /// amount. A ParcelaRecebimento puts its cost center's CodigoUnico on credit and leaves
        /// debit null, and any other installment type puts it on debit instead. Parcela and its
        /// CentroCusto are read in both cases, so both must be set.
        /// </summary>
        public virtual IEnumerable<Registro1310> CriarRegistro1310()
        {
            var rateioCentroCusto = new List<Registro1310>()
            {
                Registro1310.Criar()
                    .ComCodigoCentroCustoCredito(this.Parcela is ParcelaRecebimento ? this.Parcela.CentroCusto.CodigoUnico : null)
                    .ComCodigoCentroCustoDebito(this.Parcela is ParcelaRecebimento ? null : this.Parcela.CentroCusto.CodigoUnico)
                    .ComValorRateio(this.Parcela.Valor)
            };

            return rateioCentroCusto;
        }

        #endregion
    }
}
