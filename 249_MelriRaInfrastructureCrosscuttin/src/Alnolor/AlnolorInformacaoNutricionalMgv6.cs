/*
 * Builds one nutrition record for the Alnolor scale file and renders it as a single line that
 * starts with the letter N. Unlike the item and department classes, both constructors here are
 * public. A caller can fill all fourteen values at once, or use Criar, the Com* methods that set a
 * property and return the same object, and Build, which copies everything into a new instance.
 * Layout reads the properties when called and joins them in a fixed column order, passing them
 * through Formatos and HelperLong with the widths given.
 */
namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Alnolor
{
    using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Functions;
    using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Alnolor;
    using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Types;
    using MelriRa.Infrastructure.Crosscutting.Helper;
    using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

    /// <summary>
    /// Informações nutricionais do arquivo da balança do tipo Alnolor.
    /// </summary>
    public class AlnolorInformacaoNutricionalMgv6 : Registro, IAlnolorInformacaoNutricionalMgv6
    {
        /// <summary>
        /// Leaves the numbers at 0 and each enum at the value 0; Criar starts from this
        /// constructor.
        /// </summary>
        public AlnolorInformacaoNutricionalMgv6()
        {
        }

        /// <summary>
        /// Construtor da classe.
        /// </summary>
        public AlnolorInformacaoNutricionalMgv6(long codigo, int quantidadePorcao, UnidadePorcao unidadePorcao, int parteInteiraMedidaCaseira, ParteDecimalMedidaCaseira parteDecimalMedidaCaseira, MedidaCaseira medidaCaseira, int valorEnergetico, decimal carboidratos, decimal proteinas, decimal gordurasTotais, decimal gordurasSaturadas, decimal gordurasTrans, decimal fibraAlimentar, decimal sodio)
        {
            // Parameter order matches the column order of Layout, with gordurasTrans before
            // fibraAlimentar and sodio; since all of these are decimal, two arguments swapped by a
            // caller would compile and land in the wrong columns.
            this.Codigo = codigo;
            this.QuantidadePorcao = quantidadePorcao;
            this.UnidadePorcao = unidadePorcao;
            this.ParteInteiraMedidaCaseira = parteInteiraMedidaCaseira;
            this.ParteDecimalMedidaCaseira = parteDecimalMedidaCaseira;
            this.MedidaCaseira = medidaCaseira;
            this.ValorEnergetico = valorEnergetico;
            this.Carboidratos = carboidratos;
            this.Proteinas = proteinas;
            this.GordurasTotais = gordurasTotais;
            this.GordurasSaturadas = gordurasSaturadas;
            this.GordurasTrans = gordurasTrans;
            this.FibraAlimentar = fibraAlimentar;
            this.Sodio = sodio;
        }

        /// <summary>
        /// Código da informação nutricional.
        /// </summary>
        public long Codigo { get; protected set; }

        /// <summary>
        /// Quantidade das porções.
        /// </summary>
        public int QuantidadePorcao { get; protected set; }

        /// <summary>
        /// Unidade da porção.
        /// </summary>
        public UnidadePorcao UnidadePorcao { get; protected set; }

        /// <summary>
        /// Parte inteira da medida caseira.
        /// </summary>
        public int ParteInteiraMedidaCaseira { get; protected set; }

        /// <summary>
        /// Parte decimal da medida caseira.
        /// </summary>
        public ParteDecimalMedidaCaseira ParteDecimalMedidaCaseira { get; protected set; }

        /// <summary>
        /// Medida caseira.
        /// </summary>
        public MedidaCaseira MedidaCaseira { get; protected set; }

        /// <summary>
        /// Valor energético da informação nutricional.
        /// </summary>
        public int ValorEnergetico { get; protected set; }

        /// <summary>
        /// Carboidratos da informação nutricional.
        /// </summary>
        public decimal Carboidratos { get; protected set; }

        /// <summary>
        /// Proteínas da informação nutricional.
        /// </summary>
        public decimal Proteinas { get; protected set; }

        /// <summary>
        /// Gorduras totais da informação nutricional.
        /// </summary>
        public decimal GordurasTotais { get; protected set; }

        /// <summary>
        /// Gorduras saturadas da informação nutricional.
        /// </summary>
        public decimal GordurasSaturadas { get; protected set; }

        /// <summary>
        /// Gorduras trans da informação nutricional.
        /// </summary>
        public decimal GordurasTrans { get; protected set; }

        /// <summary>
        /// Fibra alimentar da informação nutricional.
        /// </summary>
        public decimal FibraAlimentar { get; protected set; }

        /// <summary>
        /// Sódio da informação nutricional.
        /// </summary>
        public decimal Sodio { get; protected set; }

        /// <inheritdoc />
        public override string REG => string.Empty;

        /// <inheritdoc />
        public static AlnolorInformacaoNutricionalMgv6 Criar()
        {
            // Criar is static, so a chain begins here, for example
            // Criar().ComCodigo(12).ComValorEnergetico(150).Build().
            return new AlnolorInformacaoNutricionalMgv6();
        }

        /// <inheritdoc />
        public AlnolorInformacaoNutricionalMgv6 ComCodigo(long codigo)
        {
            // Codigo is a long; Layout passes it to HelperLong.ToStringLeftZero with width 6.
            this.Codigo = codigo;

            return this;
        }

        /// <inheritdoc />
        public AlnolorInformacaoNutricionalMgv6 ComQuantidadePorcao(int quantidadePorcao)
        {
            this.QuantidadePorcao = quantidadePorcao;

            return this;
        }

        /// <inheritdoc />
        public AlnolorInformacaoNutricionalMgv6 ComUnidadePorcao(UnidadePorcao unidadePorcao)
        {
            // Layout writes this enum as its raw numeric value right after the portion quantity,
            // with no width argument.
            this.UnidadePorcao = unidadePorcao;

            return this;
        }

        /// <inheritdoc />
        public AlnolorInformacaoNutricionalMgv6 ComParteInteiraMedidaCaseira(int parteInteiraMedidaCaseira)
        {
            this.ParteInteiraMedidaCaseira = parteInteiraMedidaCaseira;

            return this;
        }

        /// <inheritdoc />
        public AlnolorInformacaoNutricionalMgv6 ComParteDecimalMedidaCaseira(ParteDecimalMedidaCaseira parteDecimalMedidaCaseira)
        {
            this.ParteDecimalMedidaCaseira = parteDecimalMedidaCaseira;

            return this;
        }

        /// <inheritdoc />
        public AlnolorInformacaoNutricionalMgv6 ComMedidaCaseira(MedidaCaseira medidaCaseira)
        {
            // MedidaCaseira is handled differently: Layout casts it to int and then formats it
            // with width 2, unlike UnidadePorcao and ParteDecimalMedidaCaseira.
            this.MedidaCaseira = medidaCaseira;

            return this;
        }

        /// <inheritdoc />
        public AlnolorInformacaoNutricionalMgv6 ComValorEnergetico(int valorEnergetico)
        {
            // ValorEnergetico is an int formatted with width 4 and no decimal arguments, while the
            // nutrient amounts after it are decimals.
            this.ValorEnergetico = valorEnergetico;

            return this;
        }

        /// <inheritdoc />
        public AlnolorInformacaoNutricionalMgv6 ComCarboidratos(decimal carboidratos)
        {
            // In Layout, Carboidratos uses arguments 4, 1, true, one wider than proteins, fats and
            // fibre, which use 3, 1, true.
            this.Carboidratos = carboidratos;

            return this;
        }

        /// <inheritdoc />
        public AlnolorInformacaoNutricionalMgv6 ComProteinas(decimal proteinas)
        {
            this.Proteinas = proteinas;

            return this;
        }

        /// <inheritdoc />
        public AlnolorInformacaoNutricionalMgv6 ComGordurasTotais(decimal gordurasTotais)
        {
            this.GordurasTotais = gordurasTotais;

            return this;
        }

        /// <inheritdoc />
        public AlnolorInformacaoNutricionalMgv6 ComGordurasSaturadas(decimal gordurasSaturadas)
        {
            this.GordurasSaturadas = gordurasSaturadas;

            return this;
        }

        /// <inheritdoc />
        public AlnolorInformacaoNutricionalMgv6 ComFibraAlimentar(decimal fibraAlimentar)
        {
            this.FibraAlimentar = fibraAlimentar;

            return this;
        }

        /// <inheritdoc />
        public AlnolorInformacaoNutricionalMgv6 ComSodio(decimal sodio)
        {
            // Sodio gets the widest nutrient field, with arguments 5, 1, true.
            this.Sodio = sodio;

            return this;
        }

        /// <inheritdoc />
        public AlnolorInformacaoNutricionalMgv6 ComGordurasTrans(decimal gordurasTrans)
        {
            // The Com* methods can be called in any order; only Layout and the full constructor
            // fix the column order.
            this.GordurasTrans = gordurasTrans;

            return this;
        }

        /// <inheritdoc />
        public AlnolorInformacaoNutricionalMgv6 Build()
        {
            // Build copies all fourteen values through the full constructor into a new object, so
            // the builder can be reused or changed without touching the result.
            return new AlnolorInformacaoNutricionalMgv6(this.Codigo, this.QuantidadePorcao, this.UnidadePorcao, this.ParteInteiraMedidaCaseira, this.ParteDecimalMedidaCaseira, this.MedidaCaseira, this.ValorEnergetico, this.Carboidratos, this.Proteinas, this.GordurasTotais, this.GordurasSaturadas, this.GordurasTrans, this.FibraAlimentar, this.Sodio);
        }

        /// <summary>
        /// Layout adds no separator or line ending of its own.
        /// </summary>
        public override string Layout()
        {
            // Columns: N, code (6), a literal 0, portion quantity (3), portion unit, integer part
            // of the household measure (2), its decimal part, household measure (2), energy (4),
            // then carbohydrates, proteins, total, saturated and trans fats, fibre and sodium. The
            // two enums written without a width take as many characters as their numeric value has
            // digits.
            return $"N{HelperLong.ToStringLeftZero(this.Codigo, 6)}0{Formatos.FormatarNumericoBalanca(this.QuantidadePorcao, 3)}{(int)this.UnidadePorcao}{Formatos.FormatarNumericoBalanca(this.ParteInteiraMedidaCaseira, 2)}{(int)this.ParteDecimalMedidaCaseira}{Formatos.FormatarNumericoBalanca((int)this.MedidaCaseira, 2)}{Formatos.FormatarNumericoBalanca(this.ValorEnergetico, 4)}{Formatos.FormatarNumericoBalanca(this.Carboidratos, 4, 1, true)}{Formatos.FormatarNumericoBalanca(this.Proteinas, 3, 1, true)}{Formatos.FormatarNumericoBalanca(this.GordurasTotais, 3, 1, true)}{Formatos.FormatarNumericoBalanca(this.GordurasSaturadas, 3, 1, true)}{Formatos.FormatarNumericoBalanca(this.GordurasTrans, 3, 1, true)}{Formatos.FormatarNumericoBalanca(this.FibraAlimentar, 3, 1, true)}{Formatos.FormatarNumericoBalanca(this.Sodio, 5, 1, true)}";
        }
    }
}
