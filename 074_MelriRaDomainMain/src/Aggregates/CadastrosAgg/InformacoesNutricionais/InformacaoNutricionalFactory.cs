/*
 * Collects the values of a nutrition label in private fields and builds an InformacaoNutricional
 * from them. Each Setar method assigns one field and returns this same factory, so calls chain in
 * any order, and a repeated call overwrites the earlier value. No setter checks its input, so any
 * rules are left to the entity constructor. Criar calls that constructor with every field plus the
 * Ativo, Versao and Id held by the base factory. Fields never set reach the entity as zero, false,
 * null or the enum's zero value.
 */
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Types;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.InformacoesNutricionais
{
    public class InformacaoNutricionalFactory : FactoryEntityBase<InformacaoNutricionalFactory>
    {
        /// <summary>
        /// This is the only text field, and it stays null if SetarDescricao is never called.
        /// </summary>
        private string _descricao;
        /// <summary>
        /// Portion size is a whole number, read together with the unit in _unidadePorcao, so no
        /// fractional portion can be stored here.
        /// </summary>
        private int _quantidadePorcao;
        private UnidadePorcao _unidadePorcao;
        /// <summary>
        /// The household measure is kept in three parts: the integer amount here, the fraction as a
        /// ParteDecimalMedidaCaseira value, and the kind of measure in _medidaCaseira.
        /// </summary>
        private int _parteInteiraMedidaCaseira;
        private ParteDecimalMedidaCaseira _parteDecimalMedidaCaseira;
        private MedidaCaseira _medidaCaseira;
        /// <summary>
        /// Energy value is an int while the nutrient amounts below are decimal, so a fractional
        /// energy value cannot be passed through this factory.
        /// </summary>
        private int _valorEnergetico;
        private decimal _carboidratos;
        private decimal _proteinas;
        private decimal _gordurasTotais;
        private decimal _gordurasSaturadas;
        private decimal _gordurasTrans;
        private decimal _fibraAlimentar;
        private decimal _sodio;
        /// <summary>
        /// Declared after the nutrients but passed first to the entity constructor; field order
        /// here has no effect on Criar.
        /// </summary>
        private long _codigo;
        /// <summary>
        /// The sugar breakdown fields are forwarded as given, and no relation between total, added,
        /// lactose and galactose is enforced here.
        /// </summary>
        private decimal _acucaresTotais;
        private decimal _acucaresAdicionados;
        private decimal _lactose;
        private decimal _galactose;
        /// <summary>
        /// The explicit portion count and the flag below both reach the entity unchanged; the
        /// factory does not choose between them.
        /// </summary>
        private int _porcoesPorEmbalagem;
        private bool _calcularAutomaticamenteQuantidadePorcoesPorEmbalagem;
        /// <summary>
        /// The three "alto em" flags come from the caller, and nothing here derives them from the
        /// sugar, saturated fat or sodium amounts.
        /// </summary>
        private bool _altoEmAcucarAdicionado;
        private bool _altoEmGorduraSaturada;
        private bool _altoEmSodio;

        public virtual InformacaoNutricionalFactory SetarCodigo(long codigo)
        {
            _codigo = codigo;
            return this;
        }

        public virtual InformacaoNutricionalFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        /// <summary>
        /// Like every setter, this assigns without validation, so zero or negative values pass
        /// straight through to Criar.
        /// </summary>
        public virtual InformacaoNutricionalFactory SetarQuantidadePorcao(int quantidadePorcao)
        {
            _quantidadePorcao = quantidadePorcao;
            return this;
        }

        public virtual InformacaoNutricionalFactory SetarUnidadePorcao(UnidadePorcao unidadePorcao)
        {
            _unidadePorcao = unidadePorcao;
            return this;
        }

        public virtual InformacaoNutricionalFactory SetarParteInteiraMedidaCaseira(int parteInteiraMedidaCaseira)
        {
            _parteInteiraMedidaCaseira = parteInteiraMedidaCaseira;
            return this;
        }

        public virtual InformacaoNutricionalFactory SetarParteDecimalMedidaCaseira(ParteDecimalMedidaCaseira parteDecimalMedidaCaseira)
        {
            _parteDecimalMedidaCaseira = parteDecimalMedidaCaseira;
            return this;
        }

        public virtual InformacaoNutricionalFactory SetarMedidaCaseira(MedidaCaseira medidaCaseira)
        {
            _medidaCaseira = medidaCaseira;
            return this;
        }

        public virtual InformacaoNutricionalFactory SetarValorEnergetico(int valorEnergetico)
        {
            _valorEnergetico = valorEnergetico;
            return this;
        }

        public virtual InformacaoNutricionalFactory SetarCarboidratos(decimal carboidratos)
        {
            _carboidratos = carboidratos;
            return this;
        }

        public virtual InformacaoNutricionalFactory SetarProteinas(decimal proteinas)
        {
            _proteinas = proteinas;
            return this;
        }

        public virtual InformacaoNutricionalFactory SetarGordurasTotais(decimal gordurasTotais)
        {
            _gordurasTotais = gordurasTotais;
            return this;
        }

        public virtual InformacaoNutricionalFactory SetarGordurasSaturadas(decimal gordurasSaturadas)
        {
            _gordurasSaturadas = gordurasSaturadas;
            return this;
        }

        public virtual InformacaoNutricionalFactory SetarGordurasTrans(decimal gordurasTrans)
        {
            _gordurasTrans = gordurasTrans;
            return this;
        }

        public virtual InformacaoNutricionalFactory SetarFibraAlimentar(decimal fibraAlimentar)
        {
            _fibraAlimentar = fibraAlimentar;
            return this;
        }

        public virtual InformacaoNutricionalFactory SetarSodio(decimal sodio)
        {
            _sodio = sodio;
            return this;
        }

        public virtual InformacaoNutricionalFactory SetarAcucaresTotais(decimal acucaresTotais)
        {
            _acucaresTotais = acucaresTotais;
            return this;
        }

        public virtual InformacaoNutricionalFactory SetarAcucaresAdicionados(decimal acucaresAdicionados)
        {
            _acucaresAdicionados = acucaresAdicionados;
            return this;
        }

        public virtual InformacaoNutricionalFactory SetarLactose(decimal lactose)
        {
            _lactose = lactose;
            return this;
        }

        public virtual InformacaoNutricionalFactory SetarGalactose(decimal galactose)
        {
            _galactose = galactose;
            return this;
        }

        public virtual InformacaoNutricionalFactory SetarPorcoesPorEmbalagem(int porcoesPorEmbalagem)
        {
            _porcoesPorEmbalagem = porcoesPorEmbalagem;
            return this;
        }

        public virtual InformacaoNutricionalFactory SetarCalcularAutomaticamenteQuantidadePorcoesPorEmbalagem(bool calcularAutomaticamenteQuantidadePorcoesPorEmbalagem)
        {
            _calcularAutomaticamenteQuantidadePorcoesPorEmbalagem = calcularAutomaticamenteQuantidadePorcoesPorEmbalagem;
            return this;
        }

        public virtual InformacaoNutricionalFactory SetarAltoEmAcucarAdicionado(bool altoEmAcucarAdicionado)
        {
            _altoEmAcucarAdicionado = altoEmAcucarAdicionado;
            return this;
        }

        public virtual InformacaoNutricionalFactory SetarAltoEmGorduraSaturada(bool altoEmGorduraSaturada)
        {
            _altoEmGorduraSaturada = altoEmGorduraSaturada;
            return this;
        }

        public virtual InformacaoNutricionalFactory SetarAltoEmSodio(bool altoEmSodio)
        {
            _altoEmSodio = altoEmSodio;
            return this;
        }
        
        /// <summary>
        /// Arguments are positional and must follow the InformacaoNutricional constructor's
        /// parameter order. Many neighbouring arguments are decimal, so swapping two such as
        /// _gordurasSaturadas and _gordurasTrans would still compile but store the wrong values.
        /// Each call builds a new entity from the current fields, so one factory can produce
        /// several entities with small changes between calls.
        /// </summary>
        public virtual InformacaoNutricional Criar()
        {
            return new InformacaoNutricional(_codigo, _descricao, _quantidadePorcao, _unidadePorcao, _parteInteiraMedidaCaseira,
                _parteDecimalMedidaCaseira, _medidaCaseira, _valorEnergetico, _carboidratos, _proteinas, _gordurasTotais, _gordurasSaturadas, _gordurasTrans,
                _fibraAlimentar, _sodio, _acucaresTotais, _acucaresAdicionados, _lactose, _galactose, _porcoesPorEmbalagem, _calcularAutomaticamenteQuantidadePorcoesPorEmbalagem,
                _altoEmAcucarAdicionado, _altoEmGorduraSaturada, _altoEmSodio, Ativo, Versao, Id);
        }
    }
}
