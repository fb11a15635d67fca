/*
 * Builds the DNM record of a goods note from five decimal amounts and writes it as one text line
 * through ObterLinha. Callers start from Criar, which gives an instance with every amount at zero,
 * then chain the Com methods. Each Com method writes its value onto the current instance and
 * returns a fresh copy made by Build, so the chain keeps every value set so far. ObterLinha can be
 * called on any link of the chain.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria
{
    public class Dnm : Interfaces.IRegistro
    {
        /// <summary>
        /// Only Build calls this constructor. Its argument order must match Build's, because all
        /// five parameters are decimals and a swap would still compile while quietly moving amounts
        /// between fields.
        /// </summary>
        private Dnm(decimal basecalculo, decimal aliquotaorigem, decimal aliquotainterna, decimal valortotal, decimal alquotacredito)
        {
            this.BaseCalculo = basecalculo;
            this.AliquotaOrigem = aliquotaorigem;
            this.AliquotaInterna = aliquotainterna;
            this.ValorTotal = valortotal;
            this.AlquotaCredito = alquotacredito;
        }

        private Dnm() {}

        public string Tipo { get { return "DNM"; } }

        public decimal BaseCalculo { get; protected set; }

        public decimal AliquotaOrigem { get; protected set; }

        public decimal AliquotaInterna { get; protected set; }

        public decimal ValorTotal { get; protected set; }

        public decimal AlquotaCredito { get; protected set; }
        
        public string ObterLinha()
        {
            // Puts the fixed code DNM first, then the five amounts in this order, each through
            // FormatarNumerico with 2. No separator is placed between them.
            return Tipo + Formatos.FormatarNumerico(BaseCalculo, 2)
                        + Formatos.FormatarNumerico(AliquotaOrigem, 2)
                        + Formatos.FormatarNumerico(AliquotaInterna, 2)
                        + Formatos.FormatarNumerico(ValorTotal, 2)
                        + Formatos.FormatarNumerico(AlquotaCredito, 2);
        }

        protected Dnm Build()
        {
            return new Dnm(this.BaseCalculo, this.AliquotaOrigem, this.AliquotaInterna, this.ValorTotal, this.AlquotaCredito);
        }

        #region métodos estáticos
        public static Dnm Criar()
        {
            return new Dnm();
        }

        public Dnm ComBaseCalculo(decimal basecalculo)
        {
            this.BaseCalculo = basecalculo;
            return Build();
        }

        public Dnm ComAliquotaOrigem(decimal aliquotaorigem)
        {
            this.AliquotaOrigem = aliquotaorigem;
            return Build();
        }

        public Dnm ComAliquotaInterna(decimal aliquotainterna)
        {
            this.AliquotaInterna = aliquotainterna;
            return Build();
        }

        public Dnm ComValorTotal(decimal valortotal)
        {
            this.ValorTotal = valortotal;
            return Build();
        }

        public Dnm ComAlquotaCredito(decimal alquotacredito)
        {
            this.AlquotaCredito = alquotacredito;
            return Build();
        }
        
        #endregion
    }
}
