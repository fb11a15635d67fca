/*
 * Defines the P block's opening (P001) and closing (P990) records as pipe-delimited lines. P001
 * derives its movement indicator from its own Contador. P990 reports the count copied in at
 * creation plus its own Contador. Both layouts chain Formatos extensions that each prepend a
 * delimiter.
 */
using System.Globalization;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Functions;
using MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Interfaces.BlocoP;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Enum.ArquivoTipo;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.EfdContribuicao.Classes.BlocoP
{
	public class RegistroP001Default : Registro, IRegistroP001
    {
        public virtual IndicadorDeMovimento IND_MOV
        {
            get
            {
                // Contador 2 or more selects BlocoComDadosInformados; 1 or less selects
                // BlocoSemDadosInformados.
                return Contador > 1 ? IndicadorDeMovimento.BlocoComDadosInformados : IndicadorDeMovimento.BlocoSemDadosInformados;
            }
        }

        public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Obrigatorio;

        public override string REG => "P001";

        public override string Layout()
        {
            // Each formatter prepends "|" and the final Delimitador closes the line, giving
            // "|P001|<indicator digit>|"; Trim strips only outer whitespace.
            return (string.Empty +
                        REG.FormatarAlfanumericoEfdContribuicoes(4) +
                        ((int)IND_MOV).ToString(CultureInfo.InvariantCulture).FormatarNumericoEfdContribuicoes(1) +
                    Formatos.Delimitador).Trim();
        }
    }
	
	public class RegistroP990Default : Registro, IRegistroP990
    {
        private int _qtdLinP;

        public override TipoDeOcorrencia Ocorrencia => TipoDeOcorrencia.Obrigatorio;

        public override string REG => "P990";

        public virtual int QTD_LIN_P
        {
            // The getter adds this record's Contador to the stored value on every read, so a
            // stored 5 with Contador 1 reports 6.
            get => _qtdLinP + Contador;
			set => _qtdLinP = value;
        }

        public override string Layout()
        {
            // Size 0 disables truncation, so a count of 1234 is written in full as "|P990|1234|".
            return (string.Empty + 
                    REG.FormatarAlfanumericoEfdContribuicoes(4) + 
                    QTD_LIN_P.FormatarNumericoEfdContribuicoes(0) + 
                    Formatos.Delimitador).Trim();
        }
    }
}
