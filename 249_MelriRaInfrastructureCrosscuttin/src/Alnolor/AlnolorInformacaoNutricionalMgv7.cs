/*
 * Holds one item's nutritional data and renders it as a single text record through Layout. Values
 * arrive in one of two ways. The full constructor takes them all at once. Otherwise a fluent chain
 * starts at Criar, sets fields with the Com methods on that one mutable instance, and ends at
 * Build, which copies the current values into a new instance. Layout reads the properties and
 * joins literal pieces with values passed through Formatos and HelperLong. Most serving and
 * nutrient values are written twice: once in a first block, and again after a literal separator,
 * where sugar fields, three flags, lactose and galactose are added.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Functions;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Alnolor;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;
using System;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Alnolor
{
    /// <summary>
    /// Derives from Registro and overrides its REG and Layout members. Every property has a
    /// protected setter, so code outside the class hierarchy changes values only through the
    /// constructors and the Com methods.
    /// </summary>
    public class AlnolorInformacaoNutricionalMgv7 : Registro, IAlnolorInformacaoNutricionalMgv7
    {
        #region Construtores

        /// <summary>
        /// Leaves every property at its type's default. A Layout call on an untouched instance
        /// therefore formats zeros, casts each enum to 0 and writes each flag as 0.
        /// </summary>
        public AlnolorInformacaoNutricionalMgv7()
        {

        }

        /// <summary>
        /// Copies each argument into the property of the same name with no checks. Many
        /// neighbouring parameters are decimal, so a caller that swaps two of them, such as
        /// gordurasTrans and fibraAlimentar, still compiles but stores both values in the wrong
        /// properties.
        /// </summary>
        public AlnolorInformacaoNutricionalMgv7(long codigo, int quantidadePorcao, UnidadePorcao unidadePorcao, int parteInteiraMedidaCaseira, ParteDecimalMedidaCaseira parteDecimalMedidaCaseira, MedidaCaseira medidaCaseira, int valorEnergetico, decimal carboidratos, decimal proteinas, decimal gordurasTotais, decimal gordurasSaturadas, decimal gordurasTrans, decimal fibraAlimentar, decimal sodio, decimal acucaresTotais, decimal acucaresAdicionados, decimal lactose, decimal galactose, int porcoesPorEmbalagem, bool calcularAutomaticamenteQuantidadePorcoesPorEmbalagem, bool altoEmAcucarAdicionado, bool altoEmGorduraSaturada, bool altoEmSodio)
        {
            Codigo = codigo;
            QuantidadePorcao = quantidadePorcao;
            UnidadePorcao = unidadePorcao;
            ParteInteiraMedidaCaseira = parteInteiraMedidaCaseira;
            ParteDecimalMedidaCaseira = parteDecimalMedidaCaseira;
            MedidaCaseira = medidaCaseira;
            ValorEnergetico = valorEnergetico;
            Carboidratos = carboidratos;
            Proteinas = proteinas;
            GordurasTotais = gordurasTotais;
            GordurasSaturadas = gordurasSaturadas;
            GordurasTrans = gordurasTrans;
            FibraAlimentar = fibraAlimentar;
            Sodio = sodio;
            AcucaresTotais = acucaresTotais;
            AcucaresAdicionados = acucaresAdicionados;
            Lactose = lactose;
            Galactose = galactose;
            PorcoesPorEmbalagem = porcoesPorEmbalagem;
            CalcularAutomaticamenteQuantidadePorcoesPorEmbalagem = calcularAutomaticamenteQuantidadePorcoesPorEmbalagem;
            AltoEmAcucarAdicionado = altoEmAcucarAdicionado;
            AltoEmGorduraSaturada = altoEmGorduraSaturada;
            AltoEmSodio = altoEmSodio;
        }

        #endregion

        #region Propriedades

        /// <summary>
        /// Written right after the leading N, through HelperLong.ToStringLeftZero with a width
        /// argument of 6.
        /// </summary>
        public long Codigo { get; protected set; }
        public int QuantidadePorcao { get; protected set; }
        /// <summary>
        /// Appended as its plain integer value. In the second block of Layout, Unidades is written
        /// as Gramas instead, while the first block keeps the value as set.
        /// </summary>
        public UnidadePorcao UnidadePorcao { get; protected set; }
        /// <summary>
        /// Formatted at width 2 in both blocks, with ParteDecimalMedidaCaseira and MedidaCaseira
        /// following it each time.
        /// </summary>
        public int ParteInteiraMedidaCaseira { get; protected set; }
        public ParteDecimalMedidaCaseira ParteDecimalMedidaCaseira { get; protected set; }
        public MedidaCaseira MedidaCaseira { get; protected set; }
        /// <summary>
        /// An int, so unlike the decimal nutrients it goes through the two-argument formatter, at
        /// width 4.
        /// </summary>
        public int ValorEnergetico { get; protected set; }
        public decimal Carboidratos { get; protected set; }
        public decimal Proteinas { get; protected set; }
        public decimal GordurasTotais { get; protected set; }
        public decimal GordurasSaturadas { get; protected set; }
        public decimal GordurasTrans { get; protected set; }
        public decimal FibraAlimentar { get; protected set; }
        public decimal Sodio { get; protected set; }
        /// <summary>
        /// Neither this nor AcucaresAdicionados appears in the first block. Both are written only
        /// in the second block, between carbohydrates and proteins.
        /// </summary>
        public decimal AcucaresTotais { get; protected set; }
        public decimal AcucaresAdicionados { get; protected set; }
        /// <summary>
        /// Written with Galactose at the very end of the record, both through the decimal formatter
        /// with width 5.
        /// </summary>
        public decimal Lactose { get; protected set; }
        public decimal Galactose { get; protected set; }
        /// <summary>
        /// Written at width 3 in the second block whether or not the automatic calculation flag is
        /// set.
        /// </summary>
        public int PorcoesPorEmbalagem { get; protected set; }
        /// <summary>
        /// Written as 1 or 0 just after the literal separator, ahead of PorcoesPorEmbalagem.
        /// </summary>
        public bool CalcularAutomaticamenteQuantidadePorcoesPorEmbalagem { get; protected set; }
        public bool AltoEmAcucarAdicionado { get; protected set; }
        public bool AltoEmGorduraSaturada { get; protected set; }
        public bool AltoEmSodio { get; protected set; }
        /// <summary>
        /// Overrides the base member with an empty string. Layout does not read it and writes its
        /// own leading N.
        /// </summary>
        public override string REG { get => String.Empty; }

        #endregion

        #region Métodos

        /// <summary>
        /// Starts a fluent chain on a fresh instance holding only default values. The Com calls
        /// that follow change this same object.
        /// </summary>
        public static AlnolorInformacaoNutricionalMgv7 Criar()
        {
            return new AlnolorInformacaoNutricionalMgv7();
        }

        /// <summary>
        /// Each Com method overwrites one property on the current instance and returns that
        /// instance. Calls can be chained in any order, and a later call for the same property
        /// replaces the earlier value.
        /// </summary>
        public AlnolorInformacaoNutricionalMgv7 ComCodigo(long codigo)
        {
            Codigo = codigo;
            return this;
        }

        public AlnolorInformacaoNutricionalMgv7 ComQuantidadePorcao(int quantidadePorcao)
        {
            QuantidadePorcao = quantidadePorcao;
            return this;
        }

        public AlnolorInformacaoNutricionalMgv7 ComUnidadePorcao(UnidadePorcao unidadePorcao)
        {
            UnidadePorcao = unidadePorcao;
            return this;
        }

        public AlnolorInformacaoNutricionalMgv7 ComParteInteiraMedidaCaseira(int parteInteiraMedidaCaseira)
        {
            ParteInteiraMedidaCaseira = parteInteiraMedidaCaseira;
            return this;
        }

        public AlnolorInformacaoNutricionalMgv7 ComParteDecimalMedidaCaseira(ParteDecimalMedidaCaseira parteDecimalMedidaCaseira)
        {
            ParteDecimalMedidaCaseira = parteDecimalMedidaCaseira;
            return this;
        }

        public AlnolorInformacaoNutricionalMgv7 ComMedidaCaseira(MedidaCaseira medidaCaseira)
        {
            MedidaCaseira = medidaCaseira;
            return this;
        }

        public AlnolorInformacaoNutricionalMgv7 ComValorEnergetico(int valorEnergetico)
        {
            ValorEnergetico = valorEnergetico;
            return this;
        }

        public AlnolorInformacaoNutricionalMgv7 ComCarboidratos(decimal carboidratos)
        {
            Carboidratos = carboidratos;
            return this;
        }

        public AlnolorInformacaoNutricionalMgv7 ComProteinas(decimal proteinas)
        {
            Proteinas = proteinas;
            return this;
        }

        public AlnolorInformacaoNutricionalMgv7 ComGordurasTotais(decimal gordurasTotais)
        {
            GordurasTotais = gordurasTotais;
            return this;
        }

        public AlnolorInformacaoNutricionalMgv7 ComGordurasSaturadas(decimal gordurasSaturadas)
        {
            GordurasSaturadas = gordurasSaturadas;
            return this;
        }

        public AlnolorInformacaoNutricionalMgv7 ComFibraAlimentar(decimal fibraAlimentar)
        {
            FibraAlimentar = fibraAlimentar;
            return this;
        }

        public AlnolorInformacaoNutricionalMgv7 ComSodio(decimal sodio)
        {
            Sodio = sodio;
            return this;
        }

        public AlnolorInformacaoNutricionalMgv7 ComAcucaresTotais(decimal acucaresTotais)
        {
            AcucaresTotais = acucaresTotais;
            return this;
        }

        public AlnolorInformacaoNutricionalMgv7 ComAcucaresAdicionados(decimal acucaresAdicionados)
        {
            AcucaresAdicionados = acucaresAdicionados;
            return this;
        }

        public AlnolorInformacaoNutricionalMgv7 ComGordurasTrans(decimal gordurasTrans)
        {
            GordurasTrans = gordurasTrans;
            return this;
        }

        public AlnolorInformacaoNutricionalMgv7 ComLactose(decimal lactose)
        {
            Lactose = lactose;
            return this;
        }

        public AlnolorInformacaoNutricionalMgv7 ComGalactose(decimal galactose)
        {
            Galactose = galactose;
            return this;
        }

        /// <summary>
        /// Stored as given, with no link to the automatic-calculation flag set by the next method.
        /// </summary>
        public AlnolorInformacaoNutricionalMgv7 ComPorcoesPorEmbalagem(int porcoesPorEmbalagem)
        {
            PorcoesPorEmbalagem = porcoesPorEmbalagem;
            return this;
        }

        public AlnolorInformacaoNutricionalMgv7 ComCalcularAutomaticamenteQuantidadePorcoesPorEmbalagem(bool calcularAutomaticamenteQuantidadePorcoesPorEmbalagem)
        {
            CalcularAutomaticamenteQuantidadePorcoesPorEmbalagem = calcularAutomaticamenteQuantidadePorcoesPorEmbalagem;
            return this;
        }

        public AlnolorInformacaoNutricionalMgv7 ComAltoEmAcucarAdicionado(bool altoEmAcucarAdicionado)
        {
            AltoEmAcucarAdicionado = altoEmAcucarAdicionado;
            return this;
        }

        public AlnolorInformacaoNutricionalMgv7 ComAltoEmGorduraSaturada(bool altoEmGorduraSaturada)
        {
            AltoEmGorduraSaturada = altoEmGorduraSaturada;
            return this;
        }

        public AlnolorInformacaoNutricionalMgv7 ComAltoEmSodio(bool altoEmSodio)
        {
            AltoEmSodio = altoEmSodio;
            return this;
        }

        /// <summary>
        /// Passes the current values to the full constructor in its declared order and returns that
        /// new, separate instance. Later Com calls on the builder do not reach an instance already
        /// built. The argument order here has to match the constructor's parameter list, because
        /// neighbouring decimal parameters would swap without any error.
        /// </summary>
        public AlnolorInformacaoNutricionalMgv7 Build()
        {
            return new AlnolorInformacaoNutricionalMgv7(Codigo, QuantidadePorcao, UnidadePorcao, ParteInteiraMedidaCaseira, ParteDecimalMedidaCaseira, MedidaCaseira, ValorEnergetico, Carboidratos, Proteinas, GordurasTotais, GordurasSaturadas, GordurasTrans, FibraAlimentar, Sodio, AcucaresTotais, AcucaresAdicionados, Lactose, Galactose, PorcoesPorEmbalagem, CalcularAutomaticamenteQuantidadePorcoesPorEmbalagem, AltoEmAcucarAdicionado, AltoEmGorduraSaturada, AltoEmSodio);
        }

        /// <summary>
        /// Builds the record by plain concatenation, with no separators except the literal block
        /// marker, so each field's width comes only from its formatter arguments. Enums are
        /// appended with a bare int cast and no padding, so each takes one character only while its
        /// value is a single digit.
        /// </summary>
        public override string Layout()
        {
            // Order: N, code, 0, serving quantity, unit, household-measure integer part, decimal
            // part and measure, energy, carbohydrates, proteins, total, saturated and trans fats,
            // fibre, sodium, then 0000|. After that come the auto flag, servings per package, a
            // repeat of the serving data and energy, carbohydrates, total and added sugars, and
            // the remaining nutrients. Three high-in flags follow as 1 or 0, then lactose and
            // galactose. Because most values appear twice, a formatting change made in one block
            // leaves the other unchanged.
            return "N" +
                   HelperLong.ToStringLeftZero(Codigo, 6) +
                   "0" +
                   Formatos.FormatarNumericoBalanca(QuantidadePorcao, 3) +
                   (int)UnidadePorcao +
                   Formatos.FormatarNumericoBalanca(ParteInteiraMedidaCaseira, 2) +
                   (int)ParteDecimalMedidaCaseira +
                   Formatos.FormatarNumericoBalanca((int)MedidaCaseira, 2) +
                   Formatos.FormatarNumericoBalanca(ValorEnergetico, 4) +
                   Formatos.FormatarNumericoBalanca(Carboidratos, 4, 1, true) +
                   Formatos.FormatarNumericoBalanca(Proteinas, 3, 1, true) +
                   Formatos.FormatarNumericoBalanca(GordurasTotais, 3, 1, true) +
                   Formatos.FormatarNumericoBalanca(GordurasSaturadas, 3, 1, true) +
                   Formatos.FormatarNumericoBalanca(GordurasTrans, 3, 1, true) +
                   Formatos.FormatarNumericoBalanca(FibraAlimentar, 3, 1, true) +
                   Formatos.FormatarNumericoBalanca(Sodio, 5, 1, true) +
                   "0000|" +
                   (CalcularAutomaticamenteQuantidadePorcoesPorEmbalagem ? "1" : "0") +
                   Formatos.FormatarNumericoBalanca(PorcoesPorEmbalagem, 3) +
                   Formatos.FormatarNumericoBalanca(QuantidadePorcao, 3) +
                   (int)(UnidadePorcao == UnidadePorcao.Unidades ? UnidadePorcao.Gramas : UnidadePorcao) +
                   Formatos.FormatarNumericoBalanca(ParteInteiraMedidaCaseira, 2) +
                   (int)ParteDecimalMedidaCaseira +
                   Formatos.FormatarNumericoBalanca((int)MedidaCaseira, 2) +
                   Formatos.FormatarNumericoBalanca(ValorEnergetico, 4) +
                   Formatos.FormatarNumericoBalanca(Carboidratos, 4, 1, true) +
                   Formatos.FormatarNumericoBalanca(AcucaresTotais, 3, 1, true) +
                   Formatos.FormatarNumericoBalanca(AcucaresAdicionados, 3, 1, true) +
                   Formatos.FormatarNumericoBalanca(Proteinas, 3, 1, true) +
                   Formatos.FormatarNumericoBalanca(GordurasTotais, 3, 1, true) +
                   Formatos.FormatarNumericoBalanca(GordurasSaturadas, 3, 1, true) +
                   Formatos.FormatarNumericoBalanca(GordurasTrans, 3, 1, true) +
                   Formatos.FormatarNumericoBalanca(FibraAlimentar, 3, 1, true) +
                   Formatos.FormatarNumericoBalanca(Sodio, 5, 1, true) +
                   (AltoEmAcucarAdicionado ? "1" : "0") +
                   (AltoEmGorduraSaturada ? "1" : "0") +
                   (AltoEmSodio ? "1" : "0") +
                   Formatos.FormatarNumericoBalanca(Lactose, 5, 1, true) +
                   Formatos.FormatarNumericoBalanca(Galactose, 5, 1, true);
        }

        #endregion

    }
}
