namespace MelriRa.Infrastructure.Crosscutting.RegistrosPafEcf.Classes
{
    using File;
    using Helper;
    using Interfaces;
    using NetFramework.File;
    using System;
    using System.Diagnostics.CodeAnalysis;
    using System.Linq;
    using Types;
    using Enum;
    using Enum.ArquivoTipo;

    /// <summary>
    /// Registro R03 do Arquivo Mínimo do PAF-ECF.
    /// </summary>
    [SuppressMessage("ReSharper", "InconsistentNaming")]
    public class RegistroR03 : Registro, IRegistroR03
    {
        /// <summary>
        /// Totalizador de desconto de ICMS.
        /// </summary>
        public const string DescontoIcms = "DT";

        /// <summary>
        /// Totalizador de desconto de ISSQN.
        /// </summary>
        public const string DescontoIss = "DS";

        /// <summary>
        /// Totalizador de acréscimo de ICMS.
        /// </summary>
        public const string AcrescimoIcms = "AT";

        /// <summary>
        /// Totalizador de acréscimo de ISSQN.
        /// </summary>
        public const string AcrescimoIss = "AS";

        /// <summary>
        /// Totalizador de cancelamento de ICMS.
        /// </summary>
        public const string CancelamentoIcms = "Can-T";

        /// <summary>
        /// Totalizador de cancelamento de ISSQN.
        /// </summary>
        public const string CancelamentoIss = "Can-S";

        /// <summary>
        /// Totalizador de operações não fiscais.
        /// </summary>
        public const string TotalizadoresNaoFiscais = "OPNF";


        /// <summary>
        /// Tipo de registro.
        /// </summary>
        public override string REG
        {
            get
            {
                return "R03";
            }
        }

        /// <summary>
        /// Tipo de Ocorrencia
        /// </summary>
        public override TipoDeOcorrencia Ocorrencia
        {
            get
            {
                return TipoDeOcorrencia.Opcional;
            }
        }

        /// <summary>
        /// Número de fabricação do equipamento.
        /// </summary>
        public string NumeroDeFabricacao { get; set; }

        /// <summary>
        /// Identificação da memória fiscal adicional.
        /// </summary>
        public string MfAdicional { get; set; }

        /// <summary>
        /// Modelo do ECF.
        /// </summary>
        public string ModeloDoEcf { get; set; }

        /// <summary>
        /// Número do usuário do ECF.
        /// </summary>
        public string NumeroDoUsuario { get; set; }

        /// <summary>
        /// Contador de Redução Z.
        /// </summary>
        public int CRZ { get; set; }

        /// <summary>
        /// Totalizador parcial.
        /// </summary>
        public string TotalizadorParcial { get; set; }

        /// <summary>
        /// Valor acumulado.
        /// </summary>
        public decimal ValorAcumulado { get; set; }

        /// <summary>
        /// Data do Movimento.
        /// </summary>
        public DateTime DataDoMovimento { get; set; }

        /// <summary>
        /// Retornar o Registro Conforme Layout.
        /// </summary>
        /// <returns>Os atributos do objeto formatados de acordo com o layout do PAF-ECF.</returns>
        public override string Layout()
        {
            // Fixed-width R03 line of 3+20+1+20+2+6+7+13 = 72 characters. The accumulated value
            // uses 13 positions including 2 decimals.
            return
                REG.FormatarAlfanumericoPafEcf(3)
                + NumeroDeFabricacao.FormatarAlfanumericoPafEcf(20)
                + MfAdicional.FormatarAlfanumericoPafEcf(1)
                + ModeloDoEcf.FormatarAlfanumericoPafEcf(20).Evidenciar(ChaveValida)
                + NumeroDoUsuario.FormatarNumericoPafEcf(2)
                + CRZ.FormatarNumericoPafEcf(6)
                + TotalizadorParcial.FormatarAlfanumericoPafEcf(7)
                + ValorAcumulado.FormatarNumericoPafEcf(13, 2, false);
        }

        /// <summary>
        /// Cria a instância.
        /// </summary>
        /// <returns>A instância atual.</returns>
        public static RegistroR03 Criar()
        {
            return new RegistroR03();
        }

        /// <summary>
        /// Maps the partial totalizer to its Sintegra code. Null or empty is returned unchanged.
        /// The checks run in order and later ones overwrite earlier ones, so a 7-character code
        /// always ends as its first 4 characters, even if it starts with "can", "dt" or "ds".
        /// </summary>
        public string TotalizadorParcialSintegra
        {
            get
            {
                var result = TotalizadorParcial;

                if (string.IsNullOrEmpty(result))
                {
                    return result;
                }

                // The match is case-insensitive, so "Can-T" and "Can-S" both become "CANC".
                if (TotalizadorParcial.ToLower().StartsWith("can"))
                {
                    result = "CANC";
                }

                // "DT" and "DS" (any case) become "DESC". "AT", "AS" and "OPNF" are not matched
                // and pass through unchanged.
                if (TotalizadorParcial.ToLower().StartsWith("dt") ||
                    TotalizadorParcial.ToLower().StartsWith("ds"))
                {
                    result = "DESC";
                }

                // Example: a 7-character code "01T1700" becomes "01T1".
                if (TotalizadorParcial.Length == 7)
                {
                    result = TotalizadorParcial.CopiarTexto(Sentido.Esquerda, 4);
                }

                return result;
            }
        }

        /// <summary>
        /// True for any code not in the fixed list of discount, surcharge, cancellation and
        /// non-fiscal codes. The comparison is case-sensitive and exact.
        /// </summary>
        public bool IsTotalizadorEnvioPafEcf
        {
            get
            {
                return
                    !new[] { DescontoIcms, DescontoIss, AcrescimoIcms, AcrescimoIss, CancelamentoIcms, CancelamentoIss, TotalizadoresNaoFiscais }
                        .Contains(TotalizadorParcial);
            }
        }

        public string TotalizadorEnvioPafEcf
        {
            get
            {
                // Listed codes and codes that are not exactly 7 characters pass through unchanged.
                // Only 7-character codes outside the list are trimmed by CopiarTexto.
                return !IsTotalizadorEnvioPafEcf || TotalizadorParcial.Length != 7 ? TotalizadorParcial : TotalizadorParcial.CopiarTexto(2, 5, true);
            }
        }

        /// <summary>
        /// R03 has no PAF-NFC-e counterpart, so this always returns null.
        /// </summary>
        public IRegistro ObterRegistroPafNfce()
        {
            return null;
        }
    }
}
