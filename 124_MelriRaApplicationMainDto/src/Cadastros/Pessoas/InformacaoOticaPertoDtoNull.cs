/*
 * A null-object InformacaoOticaPertoDto whose six reading getters always return an empty string.
 */
using System;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    public class InformacaoOticaPertoDtoNull : InformacaoOticaPertoDto
    {
        /// <summary>
        /// Each getter returns String.Empty regardless of any stored value, so this object always
        /// reads as blank.
        /// </summary>
        public override string Esferico => String.Empty;
        public override string Cilindrico => String.Empty;
        public override string Eixo => String.Empty;
        public override string Dnp => String.Empty;
        public override string Altura => String.Empty;
        public override string Adicao => String.Empty;
    }
}
