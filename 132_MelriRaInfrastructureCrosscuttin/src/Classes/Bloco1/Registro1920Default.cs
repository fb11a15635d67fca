/*
 * Represents the 1920 record, which holds twelve decimal totals and a list of 1921 adjustment
 * children. Layout writes the totals after REG in declaration order. Contador adds each attached
 * child's subtree to this record's own count. Unlike the other parents here, this record filters
 * children by value when they are added.
 */
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.Bloco1;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System.Collections.Generic;
using System.Linq;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.Bloco1
{
    public class Registro1920Default : Registro, IRegistro1920
    {
        public Registro1920Default()
        {
            Registro1921 = new List<IRegistro1921>();
        }

        /// <summary>
        /// There is no Ocorrencia override, so the base class value applies.
        /// </summary>
        public override string REG { get { return "1920"; } }

        #region Campos do Registro

        public decimal VL_TOT_TRANSF_DEBITOS_OA { get; set; }

        public decimal VL_TOT_AJ_DEBITOS_OA { get; set; }

        public decimal VL_ESTORNOS_CRED_OA { get; set; }

        public decimal VL_TOT_TRANSF_CREDITOS_OA { get; set; }

        public decimal VL_TOT_AJ_CREDITOS_OA { get; set; }

        public decimal VL_ESTORNOS_DEB_OA { get; set; }

        public decimal VL_SLD_CREDOR_ANT_OA { get; set; }

        public decimal VL_SLD_APURADO_OA { get; set; }

        public decimal VL_TOT_DED { get; set; }

        public decimal VL_ICMS_RECOLHER_OA { get; set; }

        public decimal VL_SLD_CREDOR_TRANSP_OA { get; set; }

        public decimal DEB_ESP_OA { get; set; }

        public List<IRegistro1921> Registro1921 { get; set; }

        #endregion

        #region Implementações para o objeto

        public IRegistro1921 CriarRegistro1921()
        {
            return new Registro1921Default();
        }

        public void AdicionarRegistro1921(IRegistro1921 registro1921)
        {
            // Only adjustments with a positive VL_AJ_APUR are kept: 12.50 is added, while 0 or -3
            // is silently dropped together with any 1923 children already attached to it, so it is
            // neither written nor counted. A null argument throws here.
            if (registro1921.VL_AJ_APUR > 0)
            {
                Registro1921.Add(registro1921);
            }
        }

        public override string Layout()
        {
            // All twelve totals use the numeric formatter without a size argument; the order of
            // this concatenation is the order of the fields in the output line.
            return (string.Empty +
                REG.FormatarAlfanumericoSpedFiscal(4) +
                VL_TOT_TRANSF_DEBITOS_OA.FormatarNumericoSpedFiscal() +
                VL_TOT_AJ_DEBITOS_OA.FormatarNumericoSpedFiscal() +
                VL_ESTORNOS_CRED_OA.FormatarNumericoSpedFiscal() +
                VL_TOT_TRANSF_CREDITOS_OA.FormatarNumericoSpedFiscal() +
                VL_TOT_AJ_CREDITOS_OA.FormatarNumericoSpedFiscal() +
                VL_ESTORNOS_DEB_OA.FormatarNumericoSpedFiscal() +
                VL_SLD_CREDOR_ANT_OA.FormatarNumericoSpedFiscal() +
                VL_SLD_APURADO_OA.FormatarNumericoSpedFiscal() +
                VL_TOT_DED.FormatarNumericoSpedFiscal() +
                VL_ICMS_RECOLHER_OA.FormatarNumericoSpedFiscal() +
                VL_SLD_CREDOR_TRANSP_OA.FormatarNumericoSpedFiscal() +
                DEB_ESP_OA.FormatarNumericoSpedFiscal() +
                 Types.Formatos.Delimitador).Trim();
        }

        public override int Contador
        {
            // A null list counts as 0; otherwise each kept 1921 subtree adds its own Contador.
            get { return base.Contador + (Registro1921?.Sum(r => r.Contador) ?? 0); }
        }

        #endregion
    }
}
