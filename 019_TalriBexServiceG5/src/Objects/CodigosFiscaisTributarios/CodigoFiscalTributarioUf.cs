/*
 * Data record for a Numero per Uf over a DataVigenciaInicio to DataVigenciaFim range, with Chave,
 * Versao, Fonte and four decimal Aliquota values.
 */
using System;
namespace TalriBex.ServiceG5.Objects.CodigosFiscaisTributarios
{
    public class CodigoFiscalTributarioUf
    {
        public int Id { get; set; }
        public string Uf { get; set; }
        public string Numero { get; set; }
        /// <summary>
        /// Both range dates are non-nullable; the class itself does not check that the start
        /// precedes the end.
        /// </summary>
        public DateTime DataVigenciaInicio { get; set; }
        public DateTime DataVigenciaFim { get; set; }
        public string Chave { get; set; }
        public string Versao { get; set; }
        public string Fonte { get; set; }
        public decimal AliquotaNacional { get; set; }
        public decimal AliquotaImportacao { get; set; }
        public decimal AliquotaEstadual { get; set; }
        public decimal AliquotaMunicipal { get; set; }
        public int ExTarifario { get; set; }
    }
}
