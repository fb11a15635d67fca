/*
 * Holds one product row for a divergence listing: active flag, internal code, description, stock
 * and physical quantities, and a divergence flag. Layout turns these fields into a
 * semicolon-separated record. Callers start with Criar, fill the object through the chained Com
 * methods, which change the same instance and return it, and then call Build to get a separate
 * copy. Boolean inputs are stored as the text "SIM" or "NÃO", so Layout writes them without any
 * further conversion.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace MelriRa.Infrastructure.Crosscutting.NetFramework.File
{
    public partial class ProdutoDivergente : Registro
    {
        public const string Delimitador = ";";
        private readonly string _Reg;

        /// <summary>
        /// These private auto-properties back the public properties below, whose setters are
        /// protected, so outside code can change values only through the Com methods.
        /// </summary>
        private string _Ativo { get; set; }
        private string _CodigoInterno { get; set; }
        private string _Descricao { get; set; }
        private decimal _QuantidadeEstoque { get; set; }
        private decimal _QuantidadeFisico { get; set; }
        private string _Divergente { get; set; }

        #region Construtor

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ProdutoDivergente()
        {
        }

        /// <summary>
        /// Only Build uses this constructor, to copy every field into a new object.
        /// </summary>
        private ProdutoDivergente(string ativo, string codigoInterno, string descricao, decimal quantidadeEstoque, decimal quantidadeFisico, string divergente)
        {
            Ativo = ativo;
            CodigoInterno = codigoInterno;
            Descricao = descricao;
            QuantidadeEstoque = quantidadeEstoque;
            QuantidadeFisico = quantidadeFisico;
            Divergente = divergente;
        }

        #endregion

        #region Propriedades

        public string Ativo
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _Ativo;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _Ativo = value;
            }
        }

        public string CodigoInterno
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _CodigoInterno;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _CodigoInterno = value;
            }
        }

        public string Descricao
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _Descricao;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _Descricao = value;
            }
        }

        public decimal QuantidadeEstoque
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _QuantidadeEstoque;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _QuantidadeEstoque = value;
            }
        }

        public decimal QuantidadeFisico
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _QuantidadeFisico;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _QuantidadeFisico = value;
            }
        }

        public string Divergente
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _Divergente;
            }
            [MethodImpl(MethodImplOptions.NoInlining)]
            protected set
            {
                _Divergente = value;
            }
        }

        #endregion

        #region Métodos

        /// <summary>
        /// The new instance holds only default values: null strings and zero quantities. Calling
        /// Layout on it right away gives ";;;0;0;;".
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static ProdutoDivergente Criar()
        {
            return new ProdutoDivergente();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoDivergente ComAtivo(bool ativo)
        {
            // "SIM" for true and "NÃO" for false; this text goes into the record unchanged.
            this.Ativo = ativo ? "SIM" : "NÃO";
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoDivergente ComCodigoInterno(string codigoInterno)
        {
            this.CodigoInterno = codigoInterno;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoDivergente ComDescricao(string descricao)
        {
            // The description is passed through HelperString.RemoverQuebraDeLinha, and the
            // helper's result is what gets stored and later written by Layout.
            this.Descricao = HelperString.RemoverQuebraDeLinha(descricao);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoDivergente ComQuantidadeEstoque(decimal quantidadeEstoque)
        {
            this.QuantidadeEstoque = quantidadeEstoque;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoDivergente ComQuantidadeFisico(decimal quantidadeFisico)
        {
            this.QuantidadeFisico = quantidadeFisico;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoDivergente ComDivergente(bool divergente)
        {
            this.Divergente = divergente ? "SIM" : "NÃO";
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ProdutoDivergente Build()
        {
            // The returned object is separate from the builder, so Com calls made after Build do
            // not change it.
            return new ProdutoDivergente(this.Ativo, this.CodigoInterno, this.Descricao, this.QuantidadeEstoque, this.QuantidadeFisico, this.Divergente);
        }

        #endregion

        #region Overrides

        public override string REG
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return _Reg;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string Layout()
        {
            // Every field, the last one included, is followed by ";". Decimals use the invariant
            // culture, so they always have a dot separator. For example, "SIM", "123", "Caneta",
            // 10.5, 9 and "NÃO" give "SIM;123;Caneta;10.5;9;NÃO;". A null string field adds
            // nothing between its delimiters.
            return this.Ativo + ProdutoDivergente.Delimitador +
                   this.CodigoInterno + ProdutoDivergente.Delimitador +
                   this.Descricao + ProdutoDivergente.Delimitador +
                   this.QuantidadeEstoque.ToString(CultureInfo.InvariantCulture) + ProdutoDivergente.Delimitador +
                   this.QuantidadeFisico.ToString(CultureInfo.InvariantCulture) + ProdutoDivergente.Delimitador +
                   this.Divergente + ProdutoDivergente.Delimitador;
        }

        #endregion
    }
}
