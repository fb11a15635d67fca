/*
 * Models the E110 register, which holds fourteen decimal amounts and a list of E116 child
 * registers. Layout writes the amounts in a fixed sequence after the code. Contador adds each
 * attached E116's count to the base count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoE;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoE
{
    public class RegistroE110Default: Registro, IRegistroE110
    {
        /// <summary>
        /// Starting with an empty list lets AdicionarRegistroE116 and the Contador sum work at
        /// once.
        /// </summary>
        public RegistroE110Default()
        {
            RegistroE116 = new List<IRegistroE116>();
        }

        #region

        /// <summary>
        /// The fourteen setters store values with no checks or rounding; all formatting happens in
        /// Layout.
        /// </summary>
        public decimal VL_TOT_DEBITOS { get; set; }

        public decimal VL_AJ_DEBITOS { get; set; }

        public decimal VL_TOT_AJ_DEBITOS { get; set; }

        public decimal VL_ESTORNOS_CRED { get; set; }

        public decimal VL_TOT_CREDITOS { get; set; }

        public decimal VL_AJ_CREDITOS { get; set; }

        public decimal VL_TOT_AJ_CREDITOS { get; set; }

        public decimal VL_ESTORNOS_DEB { get; set; }

        public decimal VL_SLD_CREDOR_ANT { get; set; }

        public decimal VL_SLD_APURADO { get; set; }

        public decimal VL_TOT_DED { get; set; }

        public decimal VL_ICMS_RECOLHER { get; set; }

        public decimal VL_SLD_CREDOR_TRANSPORTAR { get; set; }

        public decimal DEB_ESP { get; set; }

        #endregion

        public List<IRegistroE116> RegistroE116 { get; set; }

        /// <summary>
        /// Returns a new E116 without attaching it; AdicionarRegistroE116 must be called for it to
        /// appear in the list and the count.
        /// </summary>
        public IRegistroE116 CriarRegistroE116()
        {
            return new RegistroE116Default();
        }

        public void AdicionarRegistroE116(IRegistroE116 registroE116)
        {
            RegistroE116.Add(registroE116);
        }

        public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Obrigatorio;

        public override string REG => "E110";

        public override string Layout()
        {
            string bloco = string.Empty;
            bloco += REG.FormatarAlfanumericoSpedFiscal(4);
            // The output order of the amounts is fixed here, and moving a line shifts every later
            // field in the record. Each amount goes through FormatarNumericoSpedFiscal with the
            // arguments 0 and 2.
            bloco += VL_TOT_DEBITOS.FormatarNumericoSpedFiscal(0, 2);
            bloco += VL_AJ_DEBITOS.FormatarNumericoSpedFiscal(0, 2);
            bloco += VL_TOT_AJ_DEBITOS.FormatarNumericoSpedFiscal(0, 2);
            bloco += VL_ESTORNOS_CRED.FormatarNumericoSpedFiscal(0, 2);
            bloco += VL_TOT_CREDITOS.FormatarNumericoSpedFiscal(0, 2);
            bloco += VL_AJ_CREDITOS.FormatarNumericoSpedFiscal(0, 2);
            bloco += VL_TOT_AJ_CREDITOS.FormatarNumericoSpedFiscal(0, 2);
            bloco += VL_ESTORNOS_DEB.FormatarNumericoSpedFiscal(0, 2);
            bloco += VL_SLD_CREDOR_ANT.FormatarNumericoSpedFiscal(0, 2);
            bloco += VL_SLD_APURADO.FormatarNumericoSpedFiscal(0, 2);
            bloco += VL_TOT_DED.FormatarNumericoSpedFiscal(0, 2);
            bloco += VL_ICMS_RECOLHER.FormatarNumericoSpedFiscal(0, 2);
            bloco += VL_SLD_CREDOR_TRANSPORTAR.FormatarNumericoSpedFiscal(0, 2);
            bloco += DEB_ESP.FormatarNumericoSpedFiscal(0, 2);
            bloco += Formatos.Delimitador;
            // Trim strips leading and trailing whitespace from the assembled line only, not from
            // each field.
            return bloco.Trim();
        }

        /// <summary>
        /// A null list counts as 0.
        /// </summary>
        public override int Contador => base.Contador + (RegistroE116?.Sum(r => r.Contador) ?? 0);
    }
}
