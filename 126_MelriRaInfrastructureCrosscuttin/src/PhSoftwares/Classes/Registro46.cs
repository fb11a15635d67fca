/*
 * Holds the fields of record type "46": service type, service start and end dates, fiscal period,
 * terminal area code and identification. The setters are protected, and there is no constructor or
 * Com method to fill them.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Interfaces;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes
{
    public class Registro46 : IRegistro
    {
        #region Propriedades

        public string Tipo => "46";

        public int TipoServico { get; protected set; }

        public DateTime DataInicioPrestacao { get; protected set; }

        public DateTime DataFinalPrestacao { get; protected set; }

        public DateTime PeriodoFiscal { get; protected set; }

        public string CodigoAreaTerminalProprioPrestadora { get; protected set; }

        public string IdentificacaoTerminalFaturado { get; protected set; }

        #endregion

        #region Implementação da interface

        /// <summary>
        /// Returns string.Empty whatever the property values are.
        /// </summary>
        public string ObterLinha()
        {
            return string.Empty;
        }

        #endregion
    }
}
