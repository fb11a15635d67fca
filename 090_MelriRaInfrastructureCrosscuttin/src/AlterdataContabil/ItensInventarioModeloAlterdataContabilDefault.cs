/*
 * Represents one type "2" item row of the AlterdataContabil inventory layout and builds itself
 * fluently. Criar returns a blank instance through the private constructor, and each Com method
 * sets one field on that same instance and returns it. Build copies the fields into a new instance
 * through the public constructor, so later Com calls leave the built row unchanged. Layout writes
 * the row as fixed-width fields.
 */
using MelriRa.Infrastructure.Crosscutting.Inventario.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Inventario.Types;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using Formatos = MelriRa.Infrastructure.Crosscutting.Inventario.Types.Formatos;

namespace MelriRa.Infrastructure.Crosscutting.Inventario.AlterdataContabil 
{
    public class ItensInventarioModeloAlterdataContabilDefault : Registro, IItensInventarioModeloAlterdataContabil
    {
        private ItensInventarioModeloAlterdataContabilDefault()
        {

        }

        /// <summary>
        /// Sets every field at once; Build relies on it, and callers may also use it directly
        /// instead of the builder.
        /// </summary>
        public ItensInventarioModeloAlterdataContabilDefault(string codigo, string descricao,
            string tipoItem, decimal quantidade, decimal precoInventario, string unidadeMedida,
            decimal total, decimal aliquota, string tributacao)
        {
            Codigo = codigo;
            Descricao = descricao;
            TipoItem = tipoItem;
            Quantidade = quantidade;
            PrecoInventario = precoInventario;
            UnidadeMedida = unidadeMedida;
            Total = total;
            Aliquota = aliquota;
            Tributacao = tributacao;
        }

        public string Codigo { get; protected set; }

        public string Descricao { get; protected set; }

        public string TipoItem { get; protected set; }

        public decimal Quantidade { get; protected set; }

        public decimal PrecoInventario { get; protected set; }

        public string UnidadeMedida { get; protected set; }

        public decimal Total { get; protected set; }

        public decimal Aliquota { get; protected set; }

        public string Tributacao { get; protected set; }

        public override string REG
        {
            get { return "2"; }
        }

        /// <summary>
        /// A property, so each read yields a new blank builder whose strings are null and decimals
        /// zero until Com calls fill them.
        /// </summary>
        public static ItensInventarioModeloAlterdataContabilDefault Criar
        {
            get
            {
                return new ItensInventarioModeloAlterdataContabilDefault();
            }
        }

        public ItensInventarioModeloAlterdataContabilDefault ComCodigo(string codigo)
        {
            Codigo = codigo;
            return this;
        }
        public ItensInventarioModeloAlterdataContabilDefault ComDescricao(string descricao)
        {
            Descricao = descricao;
            return this;
        }
        public ItensInventarioModeloAlterdataContabilDefault ComTipoItem(string tipoItem)
        {
            TipoItem = tipoItem;
            return this;
        }
        public ItensInventarioModeloAlterdataContabilDefault ComQuantidade(decimal quantidade)
        {
            Quantidade = quantidade;
            return this;
        }
        public ItensInventarioModeloAlterdataContabilDefault ComPrecoInventario(decimal precoInventario)
        {
            PrecoInventario = precoInventario;
            return this;
        }
        public ItensInventarioModeloAlterdataContabilDefault ComUnidadeMedida(string unidadeMedida)
        {
            UnidadeMedida = unidadeMedida;
            return this;
        }
        public ItensInventarioModeloAlterdataContabilDefault ComTotal(decimal total)
        {
            Total = total;
            return this;
        }
        public ItensInventarioModeloAlterdataContabilDefault ComAliquota(decimal aliquota)
        {
            Aliquota = aliquota;
            return this;
        }
        public ItensInventarioModeloAlterdataContabilDefault ComTributacao(string tributacao)
        {
            Tributacao = tributacao;
            return this;
        }
        /// <summary>
        /// Copies the current values, so the same builder can be changed and built again for
        /// further rows.
        /// </summary>
        public ItensInventarioModeloAlterdataContabilDefault Build()
        {
            return new ItensInventarioModeloAlterdataContabilDefault(Codigo, Descricao, TipoItem,
                Quantidade, PrecoInventario, UnidadeMedida, Total, Aliquota, Tributacao);
        }

        public override string Layout()
        {
            // Fields in order: type, Codigo in 5, 20 blanks, UnidadeMedida in 3, literal 1, 14 and
            // 40 blanks, Descricao in 35, Quantidade in 10 plus "00", PrecoInventario in 12,
            // Aliquota in 4, literal 1, 18 blanks, Codigo in 7, Descricao in 53; 226 characters
            // when every field fills its width. The decimals go through
            // HelperDecimal.FormatarCampoValor, lose any . / ( ) º ª , - (a minus sign included)
            // and are filled with '0' on the Esquerda side, leaving the decimal places implied.
            // Null strings become blanks.
            return REG + Codigo.FormatarNumericoInventario(5) +
                   Formatos.FormatarAlfanumericoInventario("", 20) + UnidadeMedida.FormatarAlfanumericoInventario(3) +
                   "1" + Formatos.FormatarAlfanumericoInventario("", 14) +
                   Formatos.FormatarAlfanumericoInventario("", 40) +
                   Formatos.FormatarAlfanumericoInventario(Descricao, 35) +
                   Quantidade.FormatarNumericoInventario(10, 2, true, true) + "00" +
                   PrecoInventario.FormatarNumericoInventario(12, 2, true, true) +
                   Aliquota.FormatarNumericoInventario(4, 2, true, true) +
                   "1" + Formatos.FormatarAlfanumericoInventario("", 18) + Codigo.FormatarNumericoInventario(7)
                   + Formatos.FormatarAlfanumericoInventario(Descricao, 53);
        }
    }
}
