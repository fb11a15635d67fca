/*
 * Holds an Ocorrencia entry whose Resumo, Descricao, DataHora and Usuario default to empty values,
 * and whose ToText combines the summary with the description. OcorrenciaDtoNull fixes each getter
 * to an empty value, so its ToText is always "".
 */
using System;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Auxiliares.Internacoes
{
    /// <summary>
    /// Lets DataContractSerializer accept an OcorrenciaDtoNull where an OcorrenciaDto is declared.
    /// </summary>
    [KnownType(typeof(OcorrenciaDtoNull))]
    public class OcorrenciaDto
    {
        private string resumo = string.Empty;

        public virtual string Resumo { get { return resumo; } set { resumo = value; } }
        private string descricao = string.Empty;

        public virtual string Descricao { get { return descricao; } set { descricao = value; } }
        public virtual DateTime DataHora { get; set; } = DateTime.MinValue;
        private string usuario = string.Empty;

        public virtual string Usuario { get { return usuario; } set { usuario = value; } }

        public virtual string ToText
        {
            get
            {
                // Resumo "X" with Descricao "Y" gives "X-Y". An empty Descricao gives just "X",
                // and if Resumo is also empty the result is "".
                return (!string.IsNullOrEmpty(Descricao)) ? $"{Resumo}-{Descricao}" : $"{Resumo}";

            }
        }
    }

    /// <summary>
    /// Only the getters are overridden, so values assigned through the inherited setters are stored
    /// in the base fields but never returned.
    /// </summary>
    public class OcorrenciaDtoNull : OcorrenciaDto
    {
        public override DateTime DataHora
        {
            get
            {
                return DateTime.MinValue;
            }
        }
        public override string Resumo
        {
            get
            {
                return string.Empty;
            }
        }
        public override string Usuario
        {
            get
            {
                return string.Empty;
            }
        }
        public override string Descricao
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
