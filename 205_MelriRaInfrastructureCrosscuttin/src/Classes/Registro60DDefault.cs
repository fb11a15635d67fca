/*
 * Builds the Sintegra record 60 line of subtype D, which gives per-item totals of goods or
 * services for a fiscal device serial number and an issue date. The tax situation getter produces
 * a finished four-position field, and Layout splices it in without further formatting. The date
 * getter records a missing date in the inherited Erros collection when Layout reads it. All other
 * fields are formatted at fixed widths, and a 19-wide empty filler closes the line.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Classes
{
    public class Registro60DDefault : Registro, IRegistro60D
    {
        public Registro60DDefault()
        {
        }

        /// <summary>
        /// Copying reads the source's getters, so a Registro60DDefault source hands over its
        /// already formatted four-position code. Because the getter here trims before comparing, a
        /// padded code such as F followed by spaces still matches again.
        /// </summary>
        public Registro60DDefault(IRegistro60D registro60D)
        {
            DataDeEmissao = registro60D.DataDeEmissao;
            SituacaoTributariaAliquotaDaMercadoriaProdutoOuServico = registro60D.SituacaoTributariaAliquotaDaMercadoriaProdutoOuServico;
            NumeroDeSerieDeFabricacao = registro60D.NumeroDeSerieDeFabricacao;
            CodigoDaMercadoriaProdutoOuServico = registro60D.CodigoDaMercadoriaProdutoOuServico;
            Quantidade = registro60D.Quantidade;
            ValorDaMercadoriaProdutoOuServico = registro60D.ValorDaMercadoriaProdutoOuServico;
            BaseDeCalculoDoIcms = registro60D.BaseDeCalculoDoIcms;
            ValorDoIcms = registro60D.ValorDoIcms;
        }

        public override string REG => "60";
        /// <summary>
        /// Shares REG 60 with subtypes A and I; this one-character column marks the line as D.
        /// </summary>
        public string Subtipo => "D";

        private DateTime _dataDeEmissao;
        public DateTime DataDeEmissao
        {
            get
            {
                if (_dataDeEmissao.Date == DateTime.MinValue.Date)
                    Erros.Add("Campo Data de emissão não foi informado.");
                return _dataDeEmissao;
            }
            set { _dataDeEmissao = value; }
        }

        public string NumeroDeSerieDeFabricacao { get; set; }
        public string CodigoDaMercadoriaProdutoOuServico { get; set; }
        public decimal Quantidade { get; set; }
        public decimal ValorDaMercadoriaProdutoOuServico { get; set; }
        public decimal BaseDeCalculoDoIcms { get; set; }

        private string _situacaoTributariaAliquotaDaMercadoriaProdutoOuServico;
        public string SituacaoTributariaAliquotaDaMercadoriaProdutoOuServico
        {
            get
            {
                // Trim on a null stored value throws a NullReferenceException, so this property
                // must be set before Layout runs.
                var sit = _situacaoTributariaAliquotaDaMercadoriaProdutoOuServico.Trim();
                // The comparison is exact and case-sensitive. Raw forms such as F1 or lowercase f,
                // which record 60A maps, do not match here and fall through to the numeric branch.
                // The untrimmed original value is what gets formatted.
                if ((sit == "F") ||
                    (sit == "I") ||
                    (sit == "N") ||
                    (sit == "CANC") ||
                    (sit == "DESC") ||
                    (sit == "ISS"))
                    return Formatos.FormatarAlfanumericoSintegra(_situacaoTributariaAliquotaDaMercadoriaProdutoOuServico, 4, true);
                // Anything outside the six codes is reduced with ApenasNumeros and formatted as a
                // four-position numeric field.
                return Formatos.FormatarNumericoSintegra(_situacaoTributariaAliquotaDaMercadoriaProdutoOuServico.ApenasNumeros(), 4, true);
            }
            set { _situacaoTributariaAliquotaDaMercadoriaProdutoOuServico = value; }
        }
        public decimal ValorDoIcms { get; set; }

        /// <summary>
        /// Quantidade is given width 13 with 3 decimals. Item value and ICMS base are given width
        /// 16 with 2 decimals, and ICMS value width 13 with 2. The tax situation is inserted raw
        /// because its getter already returns the finished field.
        /// </summary>
        public override string Layout()
        {
            return string.Empty +
                   Formatos.FormatarNumericoSintegra(REG, 2, true) +
                   Formatos.FormatarAlfanumericoSintegra(Subtipo, 1, true) +
                   Formatos.FormatarDataSintegra(DataDeEmissao) +
                   Formatos.FormatarAlfanumericoSintegra(NumeroDeSerieDeFabricacao, 20, true) +
                   Formatos.FormatarAlfanumericoSintegra(CodigoDaMercadoriaProdutoOuServico, 14, true) +
                   Formatos.FormatarNumericoSintegra(Quantidade, 13, 3, true) +
                   Formatos.FormatarNumericoSintegra(ValorDaMercadoriaProdutoOuServico, 16, 2, true) +
                   Formatos.FormatarNumericoSintegra(BaseDeCalculoDoIcms, 16, 2, true) +
                   SituacaoTributariaAliquotaDaMercadoriaProdutoOuServico +
                   Formatos.FormatarNumericoSintegra(ValorDoIcms, 13, 2, true) +
                   Formatos.FormatarAlfanumericoSintegra(string.Empty, 19, true);
        }
    }
}
