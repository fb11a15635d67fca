/*
 * Models a nutrition facts record, including serving size, household measure, energy, nutrients,
 * servings per package and three "high in" flags, stored as an Entity in a collection named by its
 * attribute. The full constructor requires a non-empty description, copies every argument into a
 * property, and then passes the description's words to AdicionarInformacaoPesquisa. Once built,
 * the record can change only through SetarCodigo or through subclasses, since every setter is
 * protected. Duplicar rebuilds an equivalent record by feeding the current values into an
 * InformacaoNutricionalFactory chain built by IniciarFactory.
 */
using System;
using MongoDB.Bson;
using MongoDB.Bson.Serialization.Attributes;
using MelriRa.Domain.Core;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Validation;
using MelriRa.Domain.Main.Resources;
using MelriRa.Infrastructure.Crosscutting.ArquivoBalanca.Types;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.InformacoesNutricionais
{
    /// <summary>
    /// The collection name is given explicitly, so renaming the class does not change the name this
    /// attribute supplies.
    /// </summary>
    [CollectionName("InformacoesNutricionais")]
    public class InformacaoNutricional : Entity
    {
        #region Constructors
        /// <summary>
        /// The trailing optional arguments go straight to the base Entity. If a caller omits them,
        /// the record is active, has a zero TimeSpan as its version, and gets a freshly constructed
        /// ObjectId. Every nutrient and flag argument is stored unchanged, with no range check, so
        /// negative amounts or zero servings are accepted as given.
        /// </summary>
        public InformacaoNutricional(long codigo,
                                     string descricao,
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
                                     bool altoEmSodio,
                                     Boolean ativo = true,
                                     TimeSpan versao = new TimeSpan(),
                                     ObjectId id = new ObjectId())
            : base(id, ativo, versao)
        {
            // This check runs before any property is set and enforces a minimum length of one
            // character, so an empty description is rejected. The failure message names the
            // "Descricao" field and the runtime type name, which is the subclass name when a
            // subclass is constructed.
            AssertionConcern.AssertArgumentLength(descricao, 1, int.MaxValue, string.Format(Messages.exception_Invalido, "Descricao", GetType().Name));
            Codigo = codigo;

            Descricao = descricao;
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

            // Split() with no arguments splits on whitespace, so "Leite integral" is passed as the
            // two words "Leite" and "integral". Consecutive spaces produce empty entries in that
            // array. This step reads the Descricao property rather than the parameter, so it must
            // stay after the assignments above.
            AdicionarInformacaoPesquisa(Descricao.Split());
        }

        /// <summary>
        /// This constructor does not call the description check or AdicionarInformacaoPesquisa.
        /// Every property keeps its type default, for example a null Descricao and zero amounts,
        /// until something assigns it.
        /// </summary>
        public InformacaoNutricional()
        {
        }
        #endregion

        #region Properties
        /// <summary>
        /// The uniqueness attribute names the same property it decorates, "Codigo".
        /// </summary>
        [UniqueProperty("Codigo")]
        public virtual Int64 Codigo { get; protected set; }
        public virtual String Descricao { get; protected set; }
        public virtual Int32 QuantidadePorcao { get; protected set; }
        public virtual UnidadePorcao UnidadePorcao { get; protected set; }
        public virtual Int32 ParteInteiraMedidaCaseira { get; protected set; }
        public virtual ParteDecimalMedidaCaseira ParteDecimalMedidaCaseira { get; protected set; }
        public virtual MedidaCaseira MedidaCaseira { get; protected set; }
        public virtual Int32 ValorEnergetico { get; protected set; }
        public virtual Decimal Carboidratos { get; protected set; }
        public virtual Decimal Proteinas { get; protected set; }
        public virtual Decimal GordurasTotais { get; protected set; }
        public virtual Decimal GordurasSaturadas { get; protected set; }
        public virtual Decimal GordurasTrans { get; protected set; }
        public virtual Decimal FibraAlimentar { get; protected set; }
        public virtual Decimal Sodio { get; protected set; }
        public virtual Decimal AcucaresTotais { get; protected set; }
        public virtual Decimal AcucaresAdicionados { get; protected set; }
        public virtual Decimal Lactose { get; protected set; }
        public virtual Decimal Galactose { get; protected set; }
        public virtual Int32 PorcoesPorEmbalagem { get; protected set; }
        public virtual Boolean CalcularAutomaticamenteQuantidadePorcoesPorEmbalagem { get; protected set; }
        public virtual Boolean AltoEmAcucarAdicionado { get; protected set; }
        public virtual Boolean AltoEmGorduraSaturada { get; protected set; }
        public virtual Boolean AltoEmSodio { get; protected set; }
        #endregion

        #region Methods
        /// <summary>
        /// This is the only public way to replace Codigo after construction, and it accepts any
        /// value without checking it.
        /// </summary>
        public virtual void SetarCodigo(Int64 codigo) { Codigo = codigo; }

        /// <summary>
        /// The copy is produced entirely by the factory chain below, so it carries only the values
        /// that chain sets. Codigo, id, ativo and versao are not passed, and the copy gets whatever
        /// the factory's Criar supplies for them. The cast assumes Criar returns an
        /// InformacaoNutricional or a subclass of it.
        /// </summary>
        public virtual InformacaoNutricional Duplicar()
        {
            return (InformacaoNutricional)IniciarFactory().Criar();
        }

        /// <summary>
        /// Each Setar call returns the factory so the calls can be chained, and every nutritional
        /// property except Codigo is forwarded. Because this method is protected virtual, a
        /// subclass can override it to add its own values before Duplicar calls Criar. A property
        /// added to this class must also be added here, or duplicates will silently lose it.
        /// </summary>
        protected virtual InformacaoNutricionalFactory IniciarFactory()
        {
            return InformacaoNutricionalFactory.Init()
                                               .SetarDescricao(Descricao)
                                               .SetarQuantidadePorcao(QuantidadePorcao)
                                               .SetarUnidadePorcao(UnidadePorcao)
                                               .SetarParteInteiraMedidaCaseira(ParteInteiraMedidaCaseira)
                                               .SetarParteDecimalMedidaCaseira(ParteDecimalMedidaCaseira)
                                               .SetarMedidaCaseira(MedidaCaseira)
                                               .SetarValorEnergetico(ValorEnergetico)
                                               .SetarCarboidratos(Carboidratos)
                                               .SetarProteinas(Proteinas)
                                               .SetarGordurasTotais(GordurasTotais)
                                               .SetarGordurasSaturadas(GordurasSaturadas)
                                               .SetarGordurasTrans(GordurasTrans)
                                               .SetarFibraAlimentar(FibraAlimentar)
                                               .SetarSodio(Sodio)
                                               .SetarAcucaresTotais(AcucaresTotais)
                                               .SetarAcucaresAdicionados(AcucaresAdicionados)
                                               .SetarLactose(Lactose)
                                               .SetarGalactose(Galactose)
                                               .SetarPorcoesPorEmbalagem(PorcoesPorEmbalagem)
                                               .SetarCalcularAutomaticamenteQuantidadePorcoesPorEmbalagem(CalcularAutomaticamenteQuantidadePorcoesPorEmbalagem)
                                               .SetarAltoEmAcucarAdicionado(AltoEmAcucarAdicionado)
                                               .SetarAltoEmGorduraSaturada(AltoEmGorduraSaturada)
                                               .SetarAltoEmSodio(AltoEmSodio);
        }
        #endregion
    }
}
