using MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;

namespace MelriRa.Infrastructure.Crosscutting.ValueObject.CadastrosVO.Municipios
{
    /// <summary>
    /// A municipality: its IBGE code, its name and its state.
    /// </summary>
    public class Municipio
    {
        public Municipio(int codigoIbge, string nome, UF uf)
        {
            CodigoIbge = codigoIbge;
            Nome = nome;
            Uf = uf;
        }

        public int CodigoIbge { get; }

        public string Nome { get; }

        public UF Uf { get; }
    }
}
