/*
 * Voucher payment type with a code, a name and running amounts. ComCodigo and ComTipoDeVale return
 * new copies from Build that carry only code and name, so Valor and ValorPago restart at zero.
 * SomarValor and SetarValorPago change the current instance. Obter packs the four values into an
 * InformacaoVale, and Zerar clears both amounts.
 */
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.Saidas;
using MongoDB.Bson;

namespace Otus.Modulo.PontoDeVendas.Aggregates
{
    public class TipoDeVale
    {
        private TipoDeVale()
        {
        }

        private TipoDeVale(int codigo, string tipoVale)
        {
            Codigo = codigo;
            TipoVale = tipoVale;
        }

        public int Codigo { get; protected set; }

        public string TipoVale { get; protected set; }

        public decimal Valor { get; protected set; }

        public decimal ValorPago { get; protected set; }

        /// <summary>
        /// Adds to Valor, so 10 then 15 gives 25. ValorPago is set separately and is not derived
        /// from Valor.
        /// </summary>
        public virtual TipoDeVale SomarValor(decimal valor)
        {
            Valor += valor;
            return this;
        }

        public TipoDeVale SetarValorPago(decimal valorPago)
        {
            ValorPago = valorPago;
            return this;
        }

        public static TipoDeVale Criar()
        {
            return new TipoDeVale();
        }

        public TipoDeVale ComCodigo(int codigo)
        {
            Codigo = codigo;
            return Build();
        }

        public TipoDeVale ComTipoDeVale(string tipoVale)
        {
            TipoVale = tipoVale;
            return Build();
        }

        public TipoDeVale Build()
        {
            return new TipoDeVale(Codigo, TipoVale);
        }

        /// <summary>
        /// The voucher code itself doubles as the SAT code.
        /// </summary>
        public int CodigoSat => Codigo;

        public InformacaoVale Obter()
        {
            return new InformacaoVale(Codigo, TipoVale, Valor, ValorPago);
        }

        public override string ToString()
        {
            return TipoVale;
        }

        public void Zerar()
        {
            Valor = decimal.Zero;
            ValorPago = decimal.Zero;
        }
    }
}
