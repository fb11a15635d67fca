/*
 * Holds the four indicator enums of record 0110 and an optional child record 0111, and writes the
 * indicators as one line. IND_APRO_CRED and IND_REG_CUM depend on COD_INC_TRIB. Under
 * ExclusivamenteNoRegimeCumulativo, the first reads as Nenhum and is written empty, and the second
 * is written only in that case. Contador includes the child once CriarRegistro0111 has created it.
 */
using System;
using System.Globalization;

using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.File;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.Bloco0;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Types;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.Bloco0
{
    public class Registro0110Default : Registro, IRegistro0110
    {
        private IndicadorDeIncidenciaTributaria _codIncTrib;
        private IndicadorDeMetodoDeApropriacaoDeCreditos _indAproCred;

        public override ArquivoTipo.TipoDeOcorrencia Ocorrencia
        {
            get { return ArquivoTipo.TipoDeOcorrencia.Obrigatorio; }
        }

        public override string REG {
            get { return "0110"; }
        }

        public virtual IndicadorDeIncidenciaTributaria COD_INC_TRIB {
            get { return _codIncTrib; }
            set { _codIncTrib = value; }
        }

        /// <summary>
        /// The stored value is not overwritten when it is masked. Switching COD_INC_TRIB away from
        /// the cumulative value exposes whatever was set before.
        /// </summary>
        public virtual IndicadorDeMetodoDeApropriacaoDeCreditos IND_APRO_CRED {
            get
            {
                if (_codIncTrib == IndicadorDeIncidenciaTributaria.ExclusivamenteNoRegimeCumulativo)
                    return IndicadorDeMetodoDeApropriacaoDeCreditos.Nenhum;

                return _indAproCred;
            }
            set { _indAproCred = value; }
        }

        public virtual IndicadorDoTipoDeContribuicao COD_TIPO_CONT { get; set; }

        public virtual IndicadorCriterioEscrituracaoApuracao IND_REG_CUM { get; set; }

        public virtual IRegistro0111 Registro0111 { get; set; }

        /// <summary>
        /// Replaces any existing child with a fresh empty instance, discarding values already set
        /// on it.
        /// </summary>
        public virtual void CriarRegistro0111()
        {
            Registro0111 = new Registro0111Default();
        }

        /// <summary>
        /// A null child counts as 0. Otherwise the result is this record's base count plus the
        /// child's own Contador.
        /// </summary>
        public override int Contador
        {
            get
            {
                return base.Contador + (Registro0111 == null ? 0 : Registro0111.Contador);
            }
        }

        /// <summary>
        /// Enums are written as their underlying integers through the cast. For example, with
        /// COD_INC_TRIB not cumulative and IND_APRO_CRED not Nenhum, the credit indicator is
        /// written and the IND_REG_CUM slot gets string.Empty. Under the cumulative value the
        /// reverse happens. Registro0111 is not part of this string.
        /// </summary>
        public override string Layout()
        {
            return (string.Empty
                + this.REG.FormatarAlfanumericoEfdContribuicoes(4, true)
                + ((int)this.COD_INC_TRIB).FormatarNumericoEfdContribuicoes(1)
                + (this.IND_APRO_CRED == IndicadorDeMetodoDeApropriacaoDeCreditos.Nenhum ? string.Empty : ((int)this.IND_APRO_CRED).ToString(CultureInfo.InvariantCulture)).FormatarNumericoEfdContribuicoes(1, true)
                + ((int)this.COD_TIPO_CONT).FormatarNumericoEfdContribuicoes(1)
                + ((this.COD_INC_TRIB != IndicadorDeIncidenciaTributaria.ExclusivamenteNoRegimeCumulativo ? string.Empty : ((int)this.IND_REG_CUM).ToString(CultureInfo.InvariantCulture)).FormatarNumericoEfdContribuicoes(1, true))
                + Formatos.Delimitador).Trim();
        }

    }
}
