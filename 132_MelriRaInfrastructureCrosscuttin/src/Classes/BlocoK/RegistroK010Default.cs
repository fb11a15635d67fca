using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Interfaces.BlocoK;
using MelriRa.Infrastructure.Crosscutting.SpedFiscal.Types;
using System.Collections.Generic;

namespace MelriRa.Infrastructure.Crosscutting.SpedFiscal.Classes.BlocoK
{
    /// <summary>
    /// Registro K010: INDICADOR DE LEIAUTE DO BLOCO
    /// </summary>
    public class RegistroK010Default : Registro, IRegistroK010
    {
        #region CONSTRUTOR
        /// <summary>
        /// Construtor
        /// </summary>
        public RegistroK010Default()
        {
            // The list of K010 children is created here so the Adicionar methods can call Add and
            // AddRange without a null check. Code that assigns null to the property later would
            // make those calls throw.
            RegistroK010 = new List<IRegistroK010>();
        }
        #endregion

        /// <summary>
        /// Tipo do regsitro
        /// </summary>
        public override string REG
        {
            get
            {
                return "K010";
            }
        }

        /// <summary>
        /// Tipo de ocorrência
        /// </summary>
        public override TipoDeOcorrencia Ocorrencia
        {
            get
            {
                // Fixed and mandatory occurrence, unlike the recurring records in this block.
                return TipoDeOcorrencia.Obrigatorio;
            }
        }

        /// <summary>
        /// Indicador do leiaute do bloco
        /// </summary>
        public IndicadorTipoLayoutAdotadoBlocoK IND_TP_LEIAUTE { get; set; }

        #region REGISTRO - FILHOS DIRETOS

        /// <summary>
        /// Registro filho K010
        /// </summary>
        public List<IRegistroK010> RegistroK010 { get; set; }

        /// <summary>
        /// Cria um registro filho do tipo K010
        /// </summary>        
        public IRegistroK010 CriarRegistroK010()
        {
            // This returns a new instance without adding it to the list. The caller has to pass it
            // to AdicionarRegistroK010.
            return new RegistroK010Default();
        }

        /// <summary>
        /// Adiciona do registro filho K010
        /// </summary>        
        public void AdicionarRegistroK010(IRegistroK010 registroK010)
        {
            RegistroK010.Add(registroK010);
        }

        /// <summary>
        /// Adiciona do registro filho K010
        /// </summary>        
        public void AdicionarRegistroK010(IEnumerable<IRegistroK010> registrosK010)
        {
            // A null sequence makes AddRange throw.
            RegistroK010.AddRange(registrosK010);
        }

        #endregion

        /// <summary>
        /// Layout do registro padrão
        /// </summary>
        public override string Layout()
        {
            // The enum is written as its integer value, formatted with the invariant culture so
            // the digits do not depend on the machine's locale, then placed in a one-character
            // field.
            return (string.Empty
                + REG.FormatarAlfanumericoSpedFiscal(4, true, true)
                + ((int)IND_TP_LEIAUTE).ToString(System.Globalization.CultureInfo.InvariantCulture).FormatarAlfanumericoSpedFiscal(1, true, true)
                + Formatos.Delimitador)
                .Trim();
        }
    }
}
