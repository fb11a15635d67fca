/*
 * Builds the Registro3310 cost-center split for a single installment, as Registro3300Builder does
 * for each invoice installment. A builder from Criar gets its installment through ComParcela,
 * which returns a new builder holding it. CriarRegistro3310 then reads Parcela without a null
 * check, so Parcela must be set first.
 */
using System.Collections.Generic;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.Dominio.Classes;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Dominio.Builders
{
    /// <summary>
    /// Classe de construção do Registro 3310
    /// </summary>
    public partial class Registro3310Builder
    {
        /// <summary>
        /// Its runtime type decides which side of the split receives the cost center.
        /// </summary>
        public virtual Parcela Parcela { get; protected set; }
        #region MÉTODOS DE CONSTRUÇÃO

        private Registro3310Builder()
        {
            PrepararCopiaSeguranca();
        }

        private Registro3310Builder(Parcela parcela)
            : this()
        {
            Parcela = parcela;
        }

        /// <summary>
        /// Efetua a construção de um novo Builder criando apenas uma cópia caso estável
        /// </summary>
        /// <returns></returns>
        protected virtual Registro3310Builder Build()
        {
            return new Registro3310Builder(this.Parcela);
        }

        #endregion MÉTODOS DE CONSTRUÇÃO

        #region [ CRIAÇÃO ]

        /// <summary>
        /// Define a criação de uma nova instância
        /// </summary>
        /// <returns></returns>
        public static Registro3310Builder Criar()
        {
            return new Registro3310Builder();
        }

        /// <summary>
        /// Define a Parcela
        /// </summary>
        /// <param name="parcela"></param>
        /// <returns></returns>
        public virtual Registro3310Builder ComParcela(Parcela parcela)
        {
            Parcela = parcela;
            // Parcela is set on this instance and also copied into the new builder returned here.
            return (Registro3310Builder)Build();
        }

        #endregion [ CRIAÇÃO ]
        #region REGISTRO

        public virtual IEnumerable<Registro3310> CriarRegistro3310()
        {
            // Always returns a list of exactly one record carrying the installment's full value. A
            // ParcelaRecebimento puts its cost center on the credit side and leaves debit null,
            // and any other Parcela does the reverse. For example, a ParcelaRecebimento of 250
            // gives credit equal to its cost-center code, debit null and rateio 250.
            return new List<Registro3310>
            {
                Registro3310.Criar()
                    .ComCodigoCentroCustoCredito(Parcela is ParcelaRecebimento ? Parcela.CentroCusto.CodigoUnico : null)
                    .ComCodigoCentroCustoDebito(Parcela is ParcelaRecebimento ? null : Parcela.CentroCusto.CodigoUnico)
                    .ComValorRateio(Parcela.Valor)
            };
        }

        #endregion
    }
}
