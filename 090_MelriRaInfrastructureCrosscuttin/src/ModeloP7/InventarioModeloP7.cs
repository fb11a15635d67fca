using System;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Inventario.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Inventario.Types;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using Environment = System.Environment;
using Formatos = MelriRa.Infrastructure.Crosscutting.Inventario.Types.Formatos;

namespace MelriRa.Infrastructure.Crosscutting.Inventario.ModeloP7 
{
    public class InventarioModeloP7 : Registro, IInventarioModeloP7
    {
        public List<IItensInventarioModeloP7> Itens { get; set; }

        public IInventarioModeloP7Rodape Rodape { get; set; }

        public string RazaoSocial { get; set; }
        public int NumeroLivro { get; set; }
        public int NumeroFolha { get; set; }
        public string Ie { get; set; }
        public string Cnpj { get; set; }
        public DateTime DataInventario { get; set; }

        public ClassificacaoFiscal ClassificacaoFiscalInventario { get; set; }

        /// <summary>
        /// Creates Itens on first use, as the AlterdataContabil header does.
        /// </summary>
        public void AdicionarItem(IItensInventarioModeloP7 item)
        {
            if (Itens == null)
            {
                Itens = new List<IItensInventarioModeloP7>();
            }

            Itens.Add(item);
        }

        public override string REG
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Widths when each field fills them: 48 blanks + 22-character title + 48 = 118;
        /// RazaoSocial 92 + Livro 15 + Folha 11 = 118; 17 + Ie 25 + 10 + Cnpj 35 + date text 31 =
        /// 118; code heading 15 + 48 + 13 + 12 + 19 + 11 = 118. A longer value keeps only its
        /// leading characters, e.g. a 100-character RazaoSocial keeps 92. The fixed "0,00" keeps
        /// its comma because alphanumeric formatting of a string strips nothing.
        /// </summary>
        public override string Layout()
        {
            return Formatos.FormatarAlfanumericoInventario(string.Empty, 48)
                + "REGISTRO DE INVENTÁRIO" + Formatos.FormatarAlfanumericoInventario(string.Empty, 48) + Environment.NewLine
                + Formatos.FormatarAlfanumericoInventario(RazaoSocial, 92)
                + Formatos.FormatarAlfanumericoInventario("Livro.: " + NumeroLivro.FormatarNumericoInventario(4), 15)
                + Formatos.FormatarAlfanumericoInventario("Folha.: " + NumeroFolha.FormatarNumericoInventario(3), 11) + Environment.NewLine +
                "INSC. ESTADUAL.: " + Formatos.FormatarAlfanumericoInventario(Ie, 25) + "CNPJ(MF): " + Formatos.FormatarAlfanumericoInventario(Cnpj, 35)
                + Formatos.FormatarAlfanumericoInventario("Estoque existente em " + HelperDate.FormatarData(DataInventario, Enum.FormatoData.DiaMesAno), 31) + Environment.NewLine
                + RetornarClassificacaoFiscal()
                + Formatos.FormatarAlfanumericoInventario("DESCRIÇÃO DO ARTIGO", 48)
                + Formatos.FormatarAlfanumericoInventario("QUANTIDADE", 13)
                + Formatos.FormatarAlfanumericoInventario("UNIDADE", 12)
                + Formatos.FormatarAlfanumericoInventario("CUSTO UNITÁRIO", 19)
                + Formatos.FormatarAlfanumericoInventario("CUSTO TOTAL", 11)
                + RetornarClassificacaoFiscalInventario() + Environment.NewLine +
                Formatos.FormatarAlfanumericoInventario(string.Empty, 118) + Environment.NewLine +
                Formatos.FormatarAlfanumericoInventario(string.Empty, 87) +
                "De Transporte.:" + Formatos.FormatarAlfanumericoInventario("0,00", 16) + Environment.NewLine +
                Formatos.FormatarAlfanumericoInventario(string.Empty, 118);
        }

        /// <summary>
        /// Second heading line of the code column: Barras and Ncm continue their 15-character
        /// heading on a new line; any other value adds nothing, leaving one heading line.
        /// </summary>
        private string RetornarClassificacaoFiscalInventario()
        {
            switch (ClassificacaoFiscalInventario)
            {
                case ClassificacaoFiscal.Barras:
                    return Environment.NewLine + Formatos.FormatarAlfanumericoInventario("BARRAS", 15);
                case ClassificacaoFiscal.Ncm:
                    return Environment.NewLine + Formatos.FormatarAlfanumericoInventario("FISCAL(NCM)", 15);
                default:
                    return string.Empty;
            }
        }
        /// <summary>
        /// First line of the 15-character code column heading; Codigo and any value other than
        /// Barras or Ncm fall to the default CÓDIGO.
        /// </summary>
        private string RetornarClassificacaoFiscal()
        {
            switch (ClassificacaoFiscalInventario)
            {
                case ClassificacaoFiscal.Barras:
                    return Formatos.FormatarAlfanumericoInventario("CÓDIGO DE", 15);
                case ClassificacaoFiscal.Ncm:
                    return Formatos.FormatarAlfanumericoInventario("CLASSIFICAÇÃO", 15);
                default:
                    return Formatos.FormatarAlfanumericoInventario("CÓDIGO", 15);
            }
        }
    }

    public class InventarioModeloP7Rodape 
        : Registro, IInventarioModeloP7Rodape
    {
        public virtual decimal Total { get; set; }

        public override string REG
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Starts with a line break, then a 118-blank line, then 95 blanks, "Total.:" and Total in
        /// 16 with 2 decimals, space-filled with separators kept (95 + 7 + 16 = 118), and a closing
        /// blank line.
        /// </summary>
        public override string Layout()
        {
            return string.Empty + Environment.NewLine +
                Formatos.FormatarAlfanumericoInventario(string.Empty, 118) +
                Environment.NewLine +
                Formatos.FormatarAlfanumericoInventario(string.Empty, 95) +
                "Total.:" + Formatos.FormatarNumericoInventario(Total, 16, 2) + Environment.NewLine +
                Formatos.FormatarAlfanumericoInventario(string.Empty, 118);
        }

    }
}
