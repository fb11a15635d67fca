/*
 * Null-object IPIDto: each decimal getter here returns zero, and CstIPI and CodigoEnquadramentoIPI
 * build a new Null instance on each read, so these getters never return null.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.TributacoesFederal.IsPI
{
    using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.TributacoesFederal.IsPI;

    public class IPIDtoNull : IPIDto
    {
        public override decimal PercentualBaseCalculo
        {
            get { return decimal.Zero; }
        }

        public override decimal Percentual
        {
            get { return decimal.Zero; }
        }

        public override decimal ValorUnidade
        {
            get { return decimal.Zero; }
        }

        public override decimal Valor
        {
            get { return decimal.Zero; }
        }

        public override decimal ValorBaseCalculo
        {
            get { return decimal.Zero; }
        }

        /// <summary>
        /// A fresh CSTIPIDtoNull is built on each read, so any value set on the returned object is
        /// lost on the next read.
        /// </summary>
        public override CSTIPIDto CstIPI
        {
            get { return new CSTIPIDtoNull(); }
        }

        public override CodigoEnquadramentoIPIDto CodigoEnquadramentoIPI
        {
            get { return new CodigoEnquadramentoIPIDtoNull(); }
        }
    }
}
