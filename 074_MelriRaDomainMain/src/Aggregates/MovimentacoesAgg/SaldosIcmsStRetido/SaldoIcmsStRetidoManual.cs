/*
 * Adds the user name to a balance record built as a copy of an existing one.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.SaldosIcmsStRetido
{
    public partial class SaldoIcmsStRetidoManual : SaldoIcmsStRetido
    {

        public virtual string Usuario { get; protected set; }

        /// <summary>
        /// Copies every value except the movement reference, which becomes ObjectId.Empty, and
        /// Cancelado, which is not passed; a null record throws on property access.
        /// </summary>
        public static SaldoIcmsStRetidoManual Criar(SaldoIcmsStRetido saldoIcmsStRetido, string usuario)
        {
            return new SaldoIcmsStRetidoManual(usuario, saldoIcmsStRetido.ProdutoEmpresaReferencia, ObjectId.Empty, saldoIcmsStRetido.DataMovimentacao, saldoIcmsStRetido.QuantidadeCompra, saldoIcmsStRetido.SaldoRestante, saldoIcmsStRetido.ValorStCompra, saldoIcmsStRetido.BaseCalculoStCompra, saldoIcmsStRetido.ValorIcms);
        }
    }
}
