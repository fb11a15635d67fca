/*
 * Builds the Sintegra record 60 line of subtype I, which describes one item of a fiscal document
 * issued on a device with a given serial number. Two getters add messages to the inherited Erros
 * collection when Layout reads them: DataDeEmissao for a date that was never set, and
 * ModeloDoDocumentoFiscal for a model outside the accepted codes. The tax situation getter returns
 * a finished four-position field, and Layout inserts it unformatted. The remaining fields are
 * concatenated at fixed widths before a 16-wide empty filler.
 */
using System;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;

namespace MelriRa.Infrastructure.Crosscutting.Sintegra.Classes
{
    public class Registro60IDefault : Registro, IRegistro60I
    {
        public Registro60IDefault()
        {

        }

        /// <summary>
        /// Copying goes through the source's getters, so a Registro60IDefault source runs its date
        /// and model checks against its own Erros while being copied.
        /// </summary>
        public Registro60IDefault(IRegistro60I registro60I)
        {
            DataDeEmissao = registro60I.DataDeEmissao;
            ModeloDoDocumentoFiscal = registro60I.ModeloDoDocumentoFiscal;
            SituacaoTributariaAliquotaDaMercadoriaProdutoOuServico = registro60I.SituacaoTributariaAliquotaDaMercadoriaProdutoOuServico;
            NumeroDeSerieDeFabricacao = registro60I.NumeroDeSerieDeFabricacao;
            NumeroDeOrdemDoDocumentoFiscal = registro60I.NumeroDeOrdemDoDocumentoFiscal;
            NumeroDoItem = registro60I.NumeroDoItem;
            CodigoDaMercadoriaProdutoOuServico = registro60I.CodigoDaMercadoriaProdutoOuServico;
            Quantidade = registro60I.Quantidade;
            ValorDaMercadoriaProduto = registro60I.ValorDaMercadoriaProduto;
            BaseDeCalculoDoIcms = registro60I.BaseDeCalculoDoIcms;
            ValorDoIcms = registro60I.ValorDoIcms;
        }

        public override string REG => "60";
        /// <summary>
        /// Shares REG 60 with subtypes A and D; this one-character column marks the line as I.
        /// </summary>
        public string Subtipo => "I";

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

        private string _modeloDoDocumentoFiscal;
        public string ModeloDoDocumentoFiscal
        {
            get
            {
                // Only the codes 2B, 2C and 2D pass the StringIn check. Any other value adds a
                // message on each read, yet it is still returned and written into the two-position
                // field.
                if (!_modeloDoDocumentoFiscal.StringIn(new[] { "2B", "2C", "2D" }))
                    Erros.Add("Campo Código do modelo inválido para o registro.");
                return _modeloDoDocumentoFiscal;
            }
            set { _modeloDoDocumentoFiscal = value; }
        }
        /// <summary>
        /// Written through the integer overload without the trailing flag: the document order
        /// number is 6 wide and the item number is 3 wide.
        /// </summary>
        public int NumeroDeOrdemDoDocumentoFiscal { get; set; }
        public int NumeroDoItem { get; set; }
        public string CodigoDaMercadoriaProdutoOuServico { get; set; }
        public decimal Quantidade { get; set; }
        public decimal ValorDaMercadoriaProduto { get; set; }
        public decimal BaseDeCalculoDoIcms { get; set; }

        private string _situacaoTributariaAliquotaDaMercadoriaProdutoOuServico;
        public string SituacaoTributariaAliquotaDaMercadoriaProdutoOuServico
        {
            get
            {
                // A null stored value throws at Trim, so this property needs a value before Layout
                // reads it.
                var sit = _situacaoTributariaAliquotaDaMercadoriaProdutoOuServico.Trim();
                // The match is exact and case-sensitive against six finished codes. A match
                // returns the untrimmed stored value formatted to four alphanumeric positions.
                if ((sit == "F") ||
                    (sit == "I") ||
                    (sit == "N") ||
                    (sit == "CANC") ||
                    (sit == "DESC") ||
                    (sit == "ISS"))
                    return Formatos.FormatarAlfanumericoSintegra(_situacaoTributariaAliquotaDaMercadoriaProdutoOuServico, 4, true);
                // Every other value is reduced with ApenasNumeros and formatted as a four-position
                // numeric field.
                return Formatos.FormatarNumericoSintegra(_situacaoTributariaAliquotaDaMercadoriaProdutoOuServico.ApenasNumeros(), 4, true);
            }
            set { _situacaoTributariaAliquotaDaMercadoriaProdutoOuServico = value; }
        }
        public decimal ValorDoIcms { get; set; }

        /// <summary>
        /// The widths differ from record 60D for similar columns. Item value is 13 wide and ICMS
        /// base and ICMS value are 12 wide, all with 2 decimals, and the filler is 16 wide instead
        /// of 19. Quantidade keeps width 13 with 3 decimals.
        /// </summary>
        public override string Layout()
        {
            return string.Empty +
                   Formatos.FormatarNumericoSintegra(REG, 2, true) +
                   Formatos.FormatarAlfanumericoSintegra(Subtipo, 1, true) +
                   Formatos.FormatarDataSintegra(DataDeEmissao) +
                   Formatos.FormatarAlfanumericoSintegra(NumeroDeSerieDeFabricacao, 20, true) +
                   Formatos.FormatarAlfanumericoSintegra(ModeloDoDocumentoFiscal, 2, true) +
                   Formatos.FormatarNumericoSintegra(NumeroDeOrdemDoDocumentoFiscal, 6) +
                   Formatos.FormatarNumericoSintegra(NumeroDoItem, 3) +
                   Formatos.FormatarAlfanumericoSintegra(CodigoDaMercadoriaProdutoOuServico, 14, true) +
                   Formatos.FormatarNumericoSintegra(Quantidade, 13, 3, true) +
                   Formatos.FormatarNumericoSintegra(ValorDaMercadoriaProduto, 13, 2, true) +
                   Formatos.FormatarNumericoSintegra(BaseDeCalculoDoIcms, 12, 2, true) +
                   SituacaoTributariaAliquotaDaMercadoriaProdutoOuServico +
                   Formatos.FormatarNumericoSintegra(ValorDoIcms, 12, 2, true) +
                   Formatos.FormatarAlfanumericoSintegra(string.Empty, 16, true);
        }
    }
}
