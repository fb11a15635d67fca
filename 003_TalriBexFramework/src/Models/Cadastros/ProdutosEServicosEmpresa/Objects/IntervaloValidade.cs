/*
 * Holds a validity setting as a month flag plus a length, and uses ToDefaultInt to turn a null
 * length into 0. The Null variant is false with a length of 0, so it reads the same as an absent
 * setting.
 */
using static TalriBex.Framework.Helpers.HelperExtensions;

namespace TalriBex.Framework.Models.Cadastros.ProdutosEServicosEmpresa.Objects
{
    public class IntervaloValidadeNull : IntervaloValidade
    {
        public IntervaloValidadeNull() : base(false, 0) { }
    }
    public class IntervaloValidade
    {
        public IntervaloValidade(bool mesValidade, int? tempoValidade)
        {
            MesValidade = mesValidade;
            TempoValidade = ToDefaultInt(tempoValidade, 0);
        }

        public bool MesValidade { get; }
        public int TempoValidade { get; }
    }
}
