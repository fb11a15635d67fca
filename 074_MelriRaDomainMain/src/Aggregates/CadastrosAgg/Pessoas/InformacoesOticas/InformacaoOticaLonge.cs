/*
 * Builds an InformacaoOticaLonge record of optical values through a chainable factory whose Setar
 * methods each store one string and return the same instance. Criar hands the six stored values to
 * the constructor, which copies them into properties settable only from within the class
 * hierarchy. Values stay as text with no parsing or checks, and any value not set arrives as null.
 */
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.InformacoesOticas
{
    public class InformacaoOticaLongeFactory
    {
        string _esferico;
        string _cilindro;
        string _eixo;
        string _dnp;
        string _altura;
        string _adicao;

        public virtual InformacaoOticaLongeFactory SetarEsferico(string esferico)
        {
            _esferico = esferico;

            return this;
        }

        /// <summary>
        /// The method name says Cilindrico while the field is _cilindro; it still feeds the
        /// Cilindrico property.
        /// </summary>
        public virtual InformacaoOticaLongeFactory SetarCilindrico(string cilindro)
        {
            _cilindro = cilindro;

            return this;
        }

        public virtual InformacaoOticaLongeFactory SetarEixo(string eixo)
        {
            _eixo = eixo;

            return this;
        }

        public virtual InformacaoOticaLongeFactory SetarDnp(string dnp)
        {
            _dnp = dnp;

            return this;
        }

        public virtual InformacaoOticaLongeFactory SetarAltura(string altura)
        {
            _altura = altura;

            return this;
        }

        public virtual InformacaoOticaLongeFactory SetarAdicao(string adicao)
        {
            _adicao = adicao;

            return this;
        }

        /// <summary>
        /// Each call builds a new object from the current fields, so calling Criar twice without
        /// changes yields two objects with equal values.
        /// </summary>
        public virtual InformacaoOticaLonge Criar()
        {
            return new InformacaoOticaLonge(_esferico, _cilindro, _eixo, _dnp, _altura, _adicao);
        }
    }

    public class InformacaoOticaLonge
    {
        public InformacaoOticaLonge(string esferico, string cilindrico, string eixo, string dnp, string altura, string adicao)
        {
            Esferico = esferico;
            Cilindrico = cilindrico;
            Eixo = eixo;
            Dnp = dnp;
            Altura = altura;
            Adicao = adicao;
        }

        /// <summary>
        /// Leaves every property null. After this constructor only a subclass can assign them,
        /// since the setters are protected.
        /// </summary>
        public InformacaoOticaLonge()
        {
            
        }

        #region Propriedades
        public virtual string Esferico { get; protected set; }
        public virtual string Cilindrico { get; protected set; }
        public virtual string Eixo { get; protected set; }
        public virtual string Dnp { get; protected set; }
        public virtual string Altura { get; protected set; }        
        public virtual string Adicao { get; protected set; }
        #endregion
    }
}
