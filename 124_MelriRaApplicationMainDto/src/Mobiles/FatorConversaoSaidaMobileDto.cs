/*
 * Describes one output conversion factor for the mobile side: its description, quantity factor,
 * area and volume flags, rounding, an alternative price and a barcode. Every member is virtual, so
 * a derived type can override any of them.
 */
namespace MelriRa.Application.Main.Dto.Mobiles
{
    public class FatorConversaoSaidaMobileDto
    {
        #region Campos
        private string descricao = string.Empty;
        private string codigoBarras = string.Empty;
        #endregion

        #region Propriedades
        public virtual string Descricao
        {
            get => descricao;
            set => descricao = value;
        }

        public virtual double FatorConversaoQuantidade { set; get; }

        public virtual bool CalculaMetrosQuadrados { set; get; }

        public virtual bool CalculaMetrosCubicos { set; get; }

        public virtual bool Arredondar { set; get; }

        public virtual bool UtilizaPrecoAlternativo { set; get; }

        public virtual decimal PrecoAlternativo { set; get; }

        public virtual string CodigoBarras
        {
            get => codigoBarras;
            set => codigoBarras = value;
        }

        /// <summary>
        /// Multiplicacao is the one member that starts as true. Every other member starts as empty,
        /// 0 or false.
        /// </summary>
        public virtual bool Multiplicacao { set; get; } = true;
        #endregion
    }
}
