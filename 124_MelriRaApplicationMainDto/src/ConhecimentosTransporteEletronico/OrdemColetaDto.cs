/*
 * Records a collection order by series, number and issue date, together with Cnpj, CodigoInterno,
 * Ie, Uf and Telefone strings. Every string field starts as an empty string, and Numero starts at
 * zero.
 */
#region Diretivas

using System;
using NullGuard;

#endregion

namespace MelriRa.Application.Main.Dto.ConhecimentosTransporteEletronico
{
    public class OrdemColetaDto
    {
        #region Propriedades

        private string serie = string.Empty;

        public string Serie
        {
            get { return serie; }
            set
            {
                serie = value;
            }
        }

        public int Numero { get; set; }

        /// <summary>
        /// DateTime.Today is read when the instance is constructed, so a new order carries that day
        /// with a zero time part until DataEmissao is assigned. DocumentoReferenciadoDto, by
        /// contrast, starts at DateTime.MinValue.
        /// </summary>
        public DateTime DataEmissao { get; set; } = DateTime.Today;

        private string cnpj = string.Empty;

        public string Cnpj
        {
            get { return cnpj; }
            set
            {
                cnpj = value;
            }
        }

        private string codigoInterno = string.Empty;

        public string CodigoInterno
        {
            get { return codigoInterno; }
            set
            {
                codigoInterno = value;
            }
        }

        private string ie = string.Empty;

        public string Ie
        {
            get { return ie; }
            set
            {
                ie = value;
            }
        }

        private string uf = string.Empty;

        public string Uf
        {
            get { return uf; }
            set
            {
                uf = value;
            }
        }

        private string telefone = string.Empty;

        public string Telefone
        {
            get { return telefone; }
            set
            {
                telefone = value;
            }
        }

        #endregion
    }
}
