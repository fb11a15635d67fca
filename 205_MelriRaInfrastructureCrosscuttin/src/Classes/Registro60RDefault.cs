/*
 * Builds the fixed-width Sintegra line for register type 60 with subtype R, one product summary
 * per month and year. Its tax-situation property returns an already formatted 4-character field,
 * so Layout appends it as is.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Classes
{
    public class Registro60RDefault : Registro, IRegistro60R
    {
        /// <summary>
        /// Holds the raw value. Formatting happens only in the getter.
        /// </summary>
        private string _situacaoTributariaAliquotaDaMercadoriaProdutoOuServico;

        public Registro60RDefault()
        {
        }

        /// <summary>
        /// Reading SituacaoTributariaAliquotaDaMercadoriaProdutoOuServico from the source gives the
        /// formatted value, so that is what gets stored here.
        /// </summary>
        public Registro60RDefault(IRegistro60R registro60R)
        {
            SituacaoTributariaAliquotaDaMercadoriaProdutoOuServico =
                registro60R.SituacaoTributariaAliquotaDaMercadoriaProdutoOuServico;
            MesEAnoDeEmissao = registro60R.MesEAnoDeEmissao;
            CodigoDaMercadoriaProdutoOuServico = registro60R.CodigoDaMercadoriaProdutoOuServico;
            Quantidade = registro60R.Quantidade;
            ValorDaMercadoriaProdutoOuServico = registro60R.ValorDaMercadoriaProdutoOuServico;
            BaseDeCalculoIcms = registro60R.BaseDeCalculoIcms;
        }

        public override string REG => "60";
        public string Subtipo => "R";

        #region Propriedades
        public string SituacaoTributariaAliquotaDaMercadoriaProdutoOuServico
        {
            get
            {
                // A null value throws here, because Trim is called before any check.
                var result = _situacaoTributariaAliquotaDaMercadoriaProdutoOuServico.Trim();
                // Codes are matched after trimming, so "F " matches as "F". The untrimmed value is
                // then formatted to width 4 as alphanumeric.
                if (result == "F" || result == "I" || result == "N" || result == "CANC" || result == "DESC" ||
                    result == "ISS")
                {
                    return _situacaoTributariaAliquotaDaMercadoriaProdutoOuServico.FormatarAlfanumericoSintegra(4,
                        true);
                }

                // Any other value is treated as a rate: it goes through HelperString.ApenasNumeros
                // and is then formatted as a 4-wide numeric field.
                return HelperString.ApenasNumeros(_situacaoTributariaAliquotaDaMercadoriaProdutoOuServico)
                    .FormatarNumericoSintegra(4,
                        true);
            }
            set => _situacaoTributariaAliquotaDaMercadoriaProdutoOuServico = value;
        }

        public System.DateTime MesEAnoDeEmissao { get; set; }
        public string CodigoDaMercadoriaProdutoOuServico { get; set; }
        public decimal Quantidade { get; set; }
        public decimal ValorDaMercadoriaProdutoOuServico { get; set; }
        public decimal BaseDeCalculoIcms { get; set; }
        #endregion
        #region Layout
        public override string Layout()
        {
            // The "MMyyyy" format puts the two-digit month first, for example "03" for month 3,
            // then the four-digit year.
            return string.Empty + REG.FormatarNumericoSintegra(2, true) +
                                  Subtipo.FormatarAlfanumericoSintegra(1, true) +
                                  MesEAnoDeEmissao.ToString("MMyyyy").FormatarNumericoSintegra(6, true) +
                                  CodigoDaMercadoriaProdutoOuServico.FormatarAlfanumericoSintegra(14, true) +
                                  Quantidade.FormatarNumericoSintegra(13, 3, true) +
                                  ValorDaMercadoriaProdutoOuServico.FormatarNumericoSintegra(16, 2, true) +
                                  BaseDeCalculoIcms.FormatarNumericoSintegra(16, 2, true) +
                                  SituacaoTributariaAliquotaDaMercadoriaProdutoOuServico +
                                  string.Empty.FormatarAlfanumericoSintegra(54, true);
        }
        #endregion
    }
}
