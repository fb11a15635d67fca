/*
 * Systel nutrition record, built like the other Systel records. Criar gives an empty instance,
 * each Com method sets one property and returns that instance, and Build copies all twenty-three
 * values into a new one. Layout emits one line that starts with "N", followed by the code, a fixed
 * '0', the portion and household-measure fields, and the nutrient amounts from energy through
 * sodium. Each field has a fixed width and no separator. Enum fields are written as their integer
 * values; some are appended raw and one is zero-filled to two positions.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Functions;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Interfaces.Systel;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.NetFramework.File;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Systel
{
    public class SystelInformacaoNutricional : Registro, ISystelInformacaoNutricional
    {
        /// <summary>
        /// Every numeric property starts at 0, every bool at false and every enum at its zero value
        /// until the Com calls set them.
        /// </summary>
        public SystelInformacaoNutricional()
        {
            //Criação pelo Builder
        }

        /// <summary>
        /// Build passes its arguments by position, and eleven decimals sit side by side here.
        /// Swapping two of them in either place would compile and silently exchange two nutrients.
        /// </summary>
        public SystelInformacaoNutricional(
            long codigo,
            int quantidadePorcao,
            UnidadePorcao unidadePorcao,
            int parteInteiraMedidaCaseira,
            ParteDecimalMedidaCaseira parteDecimalMedidaCaseira,
            MedidaCaseira medidaCaseira,
            int valorEnergetico,
            decimal carboidratos,
            decimal proteinas,
            decimal gordurasTotais,
            decimal gordurasSaturadas,
            decimal gordurasTrans,
            decimal fibraAlimentar,
            decimal sodio,
            decimal acucaresTotais,
            decimal acucaresAdicionados,
            decimal lactose,
            decimal galactose,
            int porcoesPorEmbalagem,
            bool calcularAutomaticamenteQuantidadePorcoesPorEmbalagem,
            bool altoEmAcucarAdicionado,
            bool altoEmGorduraSaturada,
            bool altoEmSodio)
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

        /// <summary>
        /// Setters are protected, so outside code changes these values only through the Com
        /// methods.
        /// </summary>
        public long Codigo { get; protected set; }
        public int QuantidadePorcao { get; protected set; }
        public UnidadePorcao UnidadePorcao { get; protected set; }
        public int ParteInteiraMedidaCaseira { get; protected set; }
        public ParteDecimalMedidaCaseira ParteDecimalMedidaCaseira { get; protected set; }
        public MedidaCaseira MedidaCaseira { get; protected set; }
        public int ValorEnergetico { get; protected set; }
        public decimal Carboidratos { get; protected set; }
        public decimal Proteinas { get; protected set; }
        public decimal GordurasTotais { get; protected set; }
        public decimal GordurasSaturadas { get; protected set; }
        public decimal GordurasTrans { get; protected set; }
        public decimal FibraAlimentar { get; protected set; }
        public decimal Sodio { get; protected set; }
        public decimal AcucaresTotais { get; protected set; }
        public decimal AcucaresAdicionados { get; protected set; }
        public decimal Lactose { get; protected set; }
        public decimal Galactose { get; protected set; }
        public int PorcoesPorEmbalagem { get; protected set; }
        public bool CalcularAutomaticamenteQuantidadePorcoesPorEmbalagem { get; protected set; }
        public bool AltoEmAcucarAdicionado { get; protected set; }
        public bool AltoEmGorduraSaturada { get; protected set; }
        public bool AltoEmSodio { get; protected set; }

        /// <summary>
        /// REG returns an empty string for this record, as it does in the other Systel records.
        /// </summary>
        public override string REG => string.Empty;

        /// <summary>
        /// Every Com call changes this same instance, so a builder reused across items keeps
        /// earlier values unless they are overwritten.
        /// </summary>
        public static SystelInformacaoNutricional Criar() => new SystelInformacaoNutricional();

        public SystelInformacaoNutricional ComCodigo(long codigo)
        {
            Codigo = codigo;
            return this;
        }

        public SystelInformacaoNutricional ComQuantidadePorcao(int quantidadePorcao)
        {
            QuantidadePorcao = quantidadePorcao;
            return this;
        }

        /// <summary>
        /// The enum's integer is written raw, with no padding, so its digit count sets how many
        /// positions it takes.
        /// </summary>
        public SystelInformacaoNutricional ComUnidadePorcao(UnidadePorcao unidadePorcao)
        {
            UnidadePorcao = unidadePorcao;
            return this;
        }

        /// <summary>
        /// This is a two-digit field: 123 is rendered as "123" and Formatar cuts it to "12".
        /// </summary>
        public SystelInformacaoNutricional ComParteInteiraMedidaCaseira(int parteInteiraMedidaCaseira)
        {
            ParteInteiraMedidaCaseira = parteInteiraMedidaCaseira;
            return this;
        }

        /// <summary>
        /// Like UnidadePorcao, this enum is appended raw without padding.
        /// </summary>
        public SystelInformacaoNutricional ComParteDecimalMedidaCaseira(ParteDecimalMedidaCaseira parteDecimalMedidaCaseira)
        {
            ParteDecimalMedidaCaseira = parteDecimalMedidaCaseira;
            return this;
        }

        /// <summary>
        /// Unlike the other two enums, this one is cast to int and formatted to two positions with
        /// '0' fill.
        /// </summary>
        public SystelInformacaoNutricional ComMedidaCaseira(MedidaCaseira medidaCaseira)
        {
            MedidaCaseira = medidaCaseira;
            return this;
        }

        /// <summary>
        /// This field has four positions: 12345 becomes "1234" because Substring keeps the leftmost
        /// characters.
        /// </summary>
        public SystelInformacaoNutricional ComValorEnergetico(int valorEnergetico)
        {
            ValorEnergetico = valorEnergetico;
            return this;
        }

        /// <summary>
        /// Written with one decimal place in four positions. Any separator FormatarCampoValor
        /// produces is stripped before the width applies.
        /// </summary>
        public SystelInformacaoNutricional ComCarboidratos(decimal carboidratos)
        {
            Carboidratos = carboidratos;
            return this;
        }

        public SystelInformacaoNutricional ComProteinas(decimal proteinas)
        {
            Proteinas = proteinas;
            return this;
        }

        public SystelInformacaoNutricional ComGordurasTotais(decimal gordurasTotais)
        {
            GordurasTotais = gordurasTotais;
            return this;
        }

        public SystelInformacaoNutricional ComGordurasSaturadas(decimal gordurasSaturadas)
        {
            GordurasSaturadas = gordurasSaturadas;
            return this;
        }

        public SystelInformacaoNutricional ComFibraAlimentar(decimal fibraAlimentar)
        {
            FibraAlimentar = fibraAlimentar;
            return this;
        }

        public SystelInformacaoNutricional ComSodio(decimal sodio)
        {
            Sodio = sodio;
            return this;
        }

        public SystelInformacaoNutricional ComAcucaresTotais(decimal acucaresTotais)
        {
            AcucaresTotais = acucaresTotais;
            return this;
        }

        public SystelInformacaoNutricional ComAcucaresAdicionados(decimal acucaresAdicionados)
        {
            AcucaresAdicionados = acucaresAdicionados;
            return this;
        }

        public SystelInformacaoNutricional ComGordurasTrans(decimal gordurasTrans)
        {
            GordurasTrans = gordurasTrans;
            return this;
        }

        public SystelInformacaoNutricional ComLactose(decimal lactose)
        {
            Lactose = lactose;
            return this;
        }

        public SystelInformacaoNutricional ComGalactose(decimal galactose)
        {
            Galactose = galactose;
            return this;
        }

        public SystelInformacaoNutricional ComPorcoesPorEmbalagem(int porcoesPorEmbalagem)
        {
            PorcoesPorEmbalagem = porcoesPorEmbalagem;
            return this;
        }

        public SystelInformacaoNutricional ComCalcularAutomaticamenteQuantidadePorcoesPorEmbalagem(bool calcularAutomaticamenteQuantidadePorcoesPorEmbalagem)
        {
            CalcularAutomaticamenteQuantidadePorcoesPorEmbalagem = calcularAutomaticamenteQuantidadePorcoesPorEmbalagem;
            return this;
        }

        public SystelInformacaoNutricional ComAltoEmAcucarAdicionado(bool altoEmAcucarAdicionado)
        {
            AltoEmAcucarAdicionado = altoEmAcucarAdicionado;
            return this;
        }

        public SystelInformacaoNutricional ComAltoEmGorduraSaturada(bool altoEmGorduraSaturada)
        {
            AltoEmGorduraSaturada = altoEmGorduraSaturada;
            return this;
        }

        public SystelInformacaoNutricional ComAltoEmSodio(bool altoEmSodio)
        {
            AltoEmSodio = altoEmSodio;
            return this;
        }

        /// <summary>
        /// Builds a detached copy, so the builder can keep changing afterwards without affecting
        /// it.
        /// </summary>
        public SystelInformacaoNutricional Build() =>
            new SystelInformacaoNutricional(Codigo, QuantidadePorcao, UnidadePorcao, ParteInteiraMedidaCaseira, ParteDecimalMedidaCaseira, MedidaCaseira, ValorEnergetico, Carboidratos, Proteinas, GordurasTotais, GordurasSaturadas, GordurasTrans, FibraAlimentar, Sodio, AcucaresTotais, AcucaresAdicionados, Lactose, Galactose, PorcoesPorEmbalagem, CalcularAutomaticamenteQuantidadePorcoesPorEmbalagem, AltoEmAcucarAdicionado, AltoEmGorduraSaturada, AltoEmSodio);

        /// <summary>
        /// The requested widths add up to 45 characters when UnidadePorcao and
        /// ParteDecimalMedidaCaseira are single digits. A larger enum value shifts every field
        /// after it.
        /// </summary>
        public override string Layout()
        {
            // The "N" prefix and the '0' char literal are constants; joined to a string, the char
            // adds the single character 0. MedidaCaseira is cast to int because the Formatos
            // overloads take int, while the other two enums are appended raw. Each decimal
            // nutrient passes a width and one decimal place to the decimal overload, which runs
            // FormatarCampoValor and then strips separators. That gives Carboidratos four
            // positions and Sodio five.
            return
                "N" +
                Codigo.ToStringLeftZero(6) +
                '0' +
                QuantidadePorcao.FormatarNumericoBalanca(3) +
                (int)UnidadePorcao +
                ParteInteiraMedidaCaseira.FormatarNumericoBalanca(2) +
                (int)ParteDecimalMedidaCaseira +
                ((int)MedidaCaseira).FormatarNumericoBalanca(2) +
                ValorEnergetico.FormatarNumericoBalanca(4) +
                Carboidratos.FormatarNumericoBalanca(4, 1) +
                Proteinas.FormatarNumericoBalanca(3, 1) +
                GordurasTotais.FormatarNumericoBalanca(3, 1) +
                GordurasSaturadas.FormatarNumericoBalanca(3, 1) +
                GordurasTrans.FormatarNumericoBalanca(3, 1) +
                FibraAlimentar.FormatarNumericoBalanca(3, 1) +
                Sodio.FormatarNumericoBalanca(5, 1);
        }
    }
}
