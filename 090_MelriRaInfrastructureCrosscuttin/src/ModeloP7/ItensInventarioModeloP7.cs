/*
 * Represents one P7 inventory row and builds itself fluently: Criar returns a blank instance, each
 * Com method sets one field on it and returns it, and Build copies everything, classification
 * included, into a new instance. Both constructors are private, so Criar and Build are the only
 * ways to obtain an instance from outside. Layout writes a row whose first column depends on the
 * item's own classification.
 */
using MelriRa.Infrastructure.Crosscutting.Inventario.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Inventario.Types;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using Formatos = MelriRa.Infrastructure.Crosscutting.Inventario.Types.Formatos;

namespace MelriRa.Infrastructure.Crosscutting.Inventario.ModeloP7 
{
    public class ItensInventarioModeloP7 : Registro, IItensInventarioModeloP7
    {
        private ItensInventarioModeloP7()
        {

        }

        private ItensInventarioModeloP7(string codigo, string barras, string ncm, string descricao, string tipoItem, decimal quantidade, decimal precoInventario, string unidadeMedida,
            decimal total, decimal aliquota, string tributacao, ClassificacaoFiscal classificacaoFiscalInventario)
        {
            Codigo = codigo;
            Barras = barras;
            Ncm = ncm;
            Descricao = descricao;
            TipoItem = tipoItem;
            Quantidade = quantidade;
            PrecoInventario = precoInventario;
            UnidadeMedida = unidadeMedida;
            Total = total;
            Aliquota = aliquota;
            Tributacao = tributacao;
            _classificacaoFiscalInventario = classificacaoFiscalInventario;
        }

        public string Codigo { get; protected set; }
        public string Barras { get; protected set; }
        public string Ncm { get; protected set; }
        public string Descricao { get; protected set; }
        public string TipoItem { get; protected set; }
        public decimal Quantidade { get; protected set; }
        public decimal PrecoInventario { get; protected set; }
        public string UnidadeMedida { get; protected set; }
        public decimal Total { get; protected set; }
        public decimal Aliquota { get; protected set; }
        public string Tributacao { get; protected set; }
        /// <summary>
        /// Picks the code column for Layout; set only by ComClassificacaoFiscal and the
        /// constructor, and independent of the header's ClassificacaoFiscalInventario, so both need
        /// the same value for rows to sit under the matching heading.
        /// </summary>
        private ClassificacaoFiscal _classificacaoFiscalInventario;

        public override string REG
        {
            get { return string.Empty; }
        }

        /// <summary>
        /// Each read returns a new blank builder with null strings, zero decimals and the enum's
        /// default classification.
        /// </summary>
        public static ItensInventarioModeloP7 Criar
        {
            get
            {
                return new ItensInventarioModeloP7();
            }
        }

        public ItensInventarioModeloP7 ComCodigo(string codigo)
        {
            Codigo = codigo;
            return this;
        }
        public ItensInventarioModeloP7 ComBarras(string barras)
        {
            Barras = barras;
            return this;
        }
        public ItensInventarioModeloP7 ComNcm(string ncm)
        {
            Ncm = ncm;
            return this;
        }
        public ItensInventarioModeloP7 ComDescricao(string descricao)
        {
            Descricao = descricao;
            return this;
        }
        public ItensInventarioModeloP7 ComTipoItem(string tipoItem)
        {
            TipoItem = tipoItem;
            return this;
        }
        public ItensInventarioModeloP7 ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return this;
        }
        public ItensInventarioModeloP7 ComPrecoInventario(decimal precoInventario)
        {
            PrecoInventario = precoInventario;
            return this;
        }
        public ItensInventarioModeloP7 ComUnidadeMedida(string unidadeMedida)
        {
            UnidadeMedida = unidadeMedida;
            return this;
        }
        public ItensInventarioModeloP7 ComTotal(decimal total)
        {
            Total = total;
            return this;
        }
        public ItensInventarioModeloP7 ComAliquota(decimal aliquota)
        {
            Aliquota = aliquota;
            return this;
        }
        public ItensInventarioModeloP7 ComTributacao(string tributacao)
        {
            Tributacao = tributacao;
            return this;
        }

        public ItensInventarioModeloP7 ComClassificacaoFiscal(ClassificacaoFiscal classificacaoFiscal)
        {
            _classificacaoFiscalInventario = classificacaoFiscal;
            return this;
        }

        /// <summary>
        /// Returns a copy, so the builder stays usable for further rows.
        /// </summary>
        public ItensInventarioModeloP7 Build()
        {
            return new ItensInventarioModeloP7(
                Codigo, Barras, Ncm, Descricao, TipoItem, Quantidade, PrecoInventario, UnidadeMedida, Total, Aliquota, Tributacao, _classificacaoFiscalInventario);
        }
        /// <summary>
        /// Appends the 15-character code column, Descricao in 43, Quantidade in 13 with 3 decimals,
        /// 5 blanks, UnidadeMedida in 3, PrecoInventario in 20 and Total in 19 with 2 decimals; 15
        /// + 43 + 13 + 5 + 3 + 20 + 19 = 118. Numbers are space-filled and keep their separators,
        /// since formatting removal is off.
        /// </summary>
        public override string Layout()
        {
            var registro = string.Empty;

            // Each case fills 15 characters: Codigo 10 + 5 blanks, Barras 13 + 2, Ncm 8 + 7, each
            // filled with '0'; a classification outside these three writes no code column, making
            // the row 15 characters shorter.
            switch (_classificacaoFiscalInventario)
            {
                case ClassificacaoFiscal.Codigo:
                    registro += Codigo.FormatarNumericoInventario(10, true);
                    registro += Formatos.FormatarAlfanumericoInventario(string.Empty, 5);
                    break;
                case ClassificacaoFiscal.Barras:
                    registro += Barras.FormatarNumericoInventario(13, true);
                    registro += Formatos.FormatarAlfanumericoInventario(string.Empty, 2);
                    break;
                case ClassificacaoFiscal.Ncm:
                    registro += Ncm.FormatarNumericoInventario(8, true);
                    registro += Formatos.FormatarAlfanumericoInventario(string.Empty, 7);
                    break;
            }

            // A longer Descricao keeps its first 43 characters, with trailing spaces trimmed
            // before filling.
            registro += Descricao.FormatarAlfanumericoInventario(43);
            registro += Quantidade.FormatarNumericoInventario(13, 3);
            registro += Formatos.FormatarAlfanumericoInventario(string.Empty, 5);
            registro += UnidadeMedida.FormatarAlfanumericoInventario(3);
            registro += PrecoInventario.FormatarNumericoInventario(20, 2);
            registro += Total.FormatarNumericoInventario(19, 2);

            return registro;
        }

    }
}
