/*
 * Builds near-vision prescription records. InformacaoOticaPertoFactory gathers the six values
 * through chained Setar calls, each storing one string and returning the same factory, and Criar
 * passes them on to the InformacaoOticaPerto constructor. Values stay as the strings given;
 * nothing is parsed or checked.
 */
namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.InformacoesOticas
{
    /// <summary>
    /// Setar calls may come in any order and may repeat; the last value set for a field wins, and a
    /// field never set reaches Criar as null.
    /// </summary>
    public class InformacaoOticaPertoFactory
    {
        string _esferico;
        string _cilindro;
        string _eixo;
        string _dnp;
        string _altura;
        string _adicao;

        public virtual InformacaoOticaPertoFactory SetarEsferico(string esferico)
        {
            _esferico = esferico;

            return this;
        }

        public virtual InformacaoOticaPertoFactory SetarCilindrico(string cilindro)
        {
            _cilindro = cilindro;

            return this;
        }

        public virtual InformacaoOticaPertoFactory SetarEixo(string eixo)
        {
            _eixo = eixo;

            return this;
        }

        public virtual InformacaoOticaPertoFactory SetarDnp(string dnp)
        {
            _dnp = dnp;

            return this;
        }

        public virtual InformacaoOticaPertoFactory SetarAltura(string altura)
        {
            _altura = altura;

            return this;
        }

        public virtual InformacaoOticaPertoFactory SetarAdicao(string adicao)
        {
            _adicao = adicao;

            return this;
        }

        /// <summary>
        /// Each call builds a new object from the current fields, so one factory can create several
        /// prescriptions, and later Setar calls don't alter ones already made.
        /// </summary>
        public virtual InformacaoOticaPerto Criar()
        {
            return new InformacaoOticaPerto(_esferico, _cilindro, _eixo, _dnp, _altura, _adicao);
        }
    }

    /// <summary>
    /// Near-vision lens prescription, held as the strings typed in, as the distance one is.
    /// </summary>
    public class InformacaoOticaPerto
    {
        public InformacaoOticaPerto(string esferico, string cilindrico, string eixo, string dnp, string altura, string adicao)
        {
            Esferico = esferico;
            Cilindrico = cilindrico;
            Eixo = eixo;
            Dnp = dnp;
            Altura = altura;
            Adicao = adicao;
        }

        /// <summary>
        /// Leaves every value null; the protected setters mean only this class or a subclass can
        /// fill them afterwards.
        /// </summary>
        public InformacaoOticaPerto()
        {
        }

        public virtual string Esferico { get; protected set; }
        public virtual string Cilindrico { get; protected set; }
        public virtual string Eixo { get; protected set; }
        public virtual string Dnp { get; protected set; }
        public virtual string Altura { get; protected set; }
        public virtual string Adicao { get; protected set; }
    }
}
