/*
 * Builds the fixed-width Sintegra line for register type 61 with subtype R, one product summary
 * per month and year. It has no checking getters, so reading its values adds nothing to Erros.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Classes
{
    public class Registro61RDefault : Registro, IRegistro61R
    {
        public Registro61RDefault()
        {
        }

        /// <summary>
        /// MestreAnaliticoResumo is not copied because it is the constant "R".
        /// </summary>
        public Registro61RDefault(IRegistro61R registro61R)
        {
            AliquotaDoProduto = registro61R.AliquotaDoProduto;
            MesEAnoDeEmissao = registro61R.MesEAnoDeEmissao;
            CodigoDoProduto = registro61R.CodigoDoProduto;
            Quantidade = registro61R.Quantidade;
            ValorBrutoDoProduto = registro61R.ValorBrutoDoProduto;
            BaseDeCalculoIcms = registro61R.BaseDeCalculoIcms;
        }

        public override string REG => "61";

        #region Propriedades
        /// <summary>
        /// Written in the subtype position right after REG.
        /// </summary>
        public string MestreAnaliticoResumo => "R";
        public System.DateTime MesEAnoDeEmissao { get; set; }
        public string CodigoDoProduto { get; set; }
        public decimal Quantidade { get; set; }
        public decimal ValorBrutoDoProduto { get; set; }
        public decimal BaseDeCalculoIcms { get; set; }
        public decimal AliquotaDoProduto { get; set; }
        #endregion
        #region Layout
        public override string Layout()
        {
            // Field order: REG, "R", month and year as "MMyyyy", a 14-char product code, quantity
            // with 3 decimals, two 16-wide values with 2 decimals, a 4-wide rate with 2 decimals,
            // then 54 blank characters.
            return string.Empty + REG.FormatarNumericoSintegra(2, true) +
                                  MestreAnaliticoResumo.FormatarAlfanumericoSintegra(1, true) +
                                  MesEAnoDeEmissao.ToString("MMyyyy").FormatarNumericoSintegra(6, true) +
                                  CodigoDoProduto.FormatarAlfanumericoSintegra(14, true) +
                                  Quantidade.FormatarNumericoSintegra(13, 3, true) +
                                  ValorBrutoDoProduto.FormatarNumericoSintegra(16, 2, true) +
                                  BaseDeCalculoIcms.FormatarNumericoSintegra(16, 2, true) +
                                  AliquotaDoProduto.FormatarNumericoSintegra(4, 2, true) +
                                  string.Empty.FormatarAlfanumericoSintegra(54, true);
        }
        #endregion
    }
}
