using System;
using System.Globalization;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoI;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoI
{
    public class RegistroI001Default : Registro, IRegistroI001
    {
        #region Implementation of IRegistroI001

        public virtual IndicadorDeMovimento IND_MOV
        {
            get
            {
                // This class keeps no child list and does not override Contador, so the flag
                // depends only on the inherited count. A count of 1 or less gives
                // BlocoSemDadosInformados; anything higher gives BlocoComDadosInformados.
                return Contador <= 1 ? IndicadorDeMovimento.BlocoSemDadosInformados : IndicadorDeMovimento.BlocoComDadosInformados;
            }
        }

        #endregion

        #region Implementation of IRegistro

        public override TipoDeOcorrencia Ocorrencia
        {
            get { return TipoDeOcorrencia.Obrigatorio; }
        }

        public override string REG
        {
            get { return "I001"; }
        }

        #endregion

        #region Overrides of Registro

        public override string Layout()
        {
            // The enum is cast to int and turned into an invariant-culture string before the
            // width-1 numeric formatting, so locale settings do not change the digit.
            var layout = string.Empty +
                         REG.FormatarAlfanumericoEfdContribuicoes(4) +
                         ((int)IND_MOV).ToString(CultureInfo.InvariantCulture).FormatarNumericoEfdContribuicoes(1) +
                         Formatos.Delimitador;

            return layout.Trim();
        }

        #endregion
    }
}
