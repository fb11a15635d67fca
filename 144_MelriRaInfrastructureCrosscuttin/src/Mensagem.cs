/*
 * Abstract message base owning an Estabelecimento and a PafEcf. The protected constructor creates
 * both empty, so subclasses start with non-null parts, though the setters can still replace them.
 */
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.EnvioPafEcf
{
    public abstract class Mensagem
    {
        protected Mensagem()
        {
            this.Estabelecimento = new Estabelecimento();
            this.PafEcf = new PafEcf();
        }

        private Estabelecimento _Estabelecimento;
        public Estabelecimento Estabelecimento { get => this._Estabelecimento; set => this._Estabelecimento = value; }
        private PafEcf _PafEcf;
        public PafEcf PafEcf { get => this._PafEcf; set => this._PafEcf = value; }
    }
}
