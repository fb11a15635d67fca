using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
    public class EcfAliquota : IEcfAliquota
    {
        /// <summary>
        /// Identificador interno da banco
        /// </summary>
        public int Id { get; set; }
        /// <summary>
        /// Indice da alíquota
        /// </summary>
        public string Indice { get; set; }
        /// <summary>
        /// Percentual da alíquota
        /// </summary>
        public decimal Percentual { get; set; }
        /// <summary>
        /// Tipo de tributação da alíquota
        /// </summary>
        public MelriRa.Infrastructure.Crosscutting.Enum.Tributacao Tipo { get; set; }
        /// <summary>
        /// Valor da tributação associada à alíquota
        /// </summary>
        public decimal Valor { get; set; }

        /// <summary>
        /// Indice starts empty rather than null, and an entry built without values reports
        /// Substituicao as its tax type with zero percent and zero value.
        /// </summary>
        public EcfAliquota()
        {
            this.Id = 0;
            this.Indice = string.Empty;
            this.Percentual = decimal.Zero;
            this.Tipo = MelriRa.Infrastructure.Crosscutting.Enum.Tributacao.Substituicao;
            this.Valor = decimal.Zero;
        }
    }
}
