/*
 * Holds the IPI settings of a fiscal-rule group: entry and exit CST codes, a percentage and an
 * enquadramento code. As in GrupoRegraFiscal, Criar starts from an empty object. Each Com method
 * sets one property on its receiver before Build returns a new copy, so an earlier reference to
 * the receiver also sees the change.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.TributacoesFederal
{
    public class GrupoRegraFiscalIpi
    {
        private GrupoRegraFiscalIpi()
        {
        }

        private GrupoRegraFiscalIpi(string cstEntrada, string cstSaida, decimal percentualIpi, string codigoEnquadramento)
        {
            CstEntrada = cstEntrada;
            CstSaida = cstSaida;
            PercentualIpi = percentualIpi;
            CodigoEnquadramento = codigoEnquadramento;
        }

        #region [[Propriedades  ]]

        public virtual string CstEntrada { get; protected set; }

        public virtual string CstSaida { get; protected set; }

        public virtual decimal PercentualIpi { get; protected set; }

        public virtual string CodigoEnquadramento { get; protected set; }
        #endregion

        #region [[ Construtores ]]

        protected virtual GrupoRegraFiscalIpi Build()
        {
            return new GrupoRegraFiscalIpi(CstEntrada, CstSaida, PercentualIpi,CodigoEnquadramento);
        }

        /// <summary>
        /// The strings start as null and PercentualIpi as 0 until the matching Com method is
        /// called.
        /// </summary>
        public static GrupoRegraFiscalIpi Criar()
        {
            return new GrupoRegraFiscalIpi();
        }
        #endregion

        #region [[ With ]]

        public virtual GrupoRegraFiscalIpi ComCstEntrada(string cstEntrada)
        {
            CstEntrada = cstEntrada;
            return this.Build();
        }

        public virtual GrupoRegraFiscalIpi ComCstSaida(string cstSaida)
        {
            CstSaida = cstSaida;
            return this.Build();
        }

        /// <summary>
        /// The value is stored as given, with no range check, so 0 or a negative number such as -5
        /// is kept unchanged.
        /// </summary>
        public virtual GrupoRegraFiscalIpi ComPercentualIpi(decimal percentualIpi)
        {
            PercentualIpi = percentualIpi;
            return this.Build();
        }

        public virtual GrupoRegraFiscalIpi ComCodigoEnquadramento(string codigoEnquadramento)
        {
            CodigoEnquadramento = codigoEnquadramento;
            return this.Build();
        }

        #endregion
    }
}
