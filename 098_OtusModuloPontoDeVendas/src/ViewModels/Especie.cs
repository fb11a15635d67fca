/*
 * Describes a kind with a code, a description and a flag for whether linking is allowed, built
 * step by step from Criar through the Com methods. Each Com method sets its value on the current
 * instance and also returns a new instance copying all three values, so the instances earlier in a
 * chain are changed too.
 */
namespace Otus.Modulo.PontoDeVendas.ViewModels
{
    public class Especie
    {

        public int Codigo { get; protected set; }
        public string Descricao { get; protected set; }
        public bool PermiteVinculado { get; protected set; }

        private Especie()
        {

        }
        private Especie(int codigo, string descricao, bool permiteVinculado)
        {
            Codigo = codigo;
            Descricao = descricao;
            PermiteVinculado = permiteVinculado;
        }

        public static Especie Criar()
        {
            return new Especie();
        }

        /// <summary>
        /// For Criar().ComCodigo(1).ComDescricao("x"), the instance from Criar ends with Codigo 1,
        /// and the one from ComCodigo also gets Descricao "x".
        /// </summary>
        public Especie ComCodigo(int codigo)
        {
            Codigo = codigo;
            return new Especie(Codigo, Descricao, PermiteVinculado);
        }

        public Especie ComDescricao(string descricao)
        {
            Descricao = descricao;
            return new Especie(Codigo, Descricao, PermiteVinculado);
        }

        public Especie ComPermiteVinculado(bool permiteVinculado)
        {
            PermiteVinculado = permiteVinculado;
            return new Especie(Codigo, Descricao, PermiteVinculado);
        }
    }
}
