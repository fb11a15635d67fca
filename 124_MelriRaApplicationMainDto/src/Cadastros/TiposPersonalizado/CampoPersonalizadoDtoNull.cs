/*
 * Null-object custom field whose getters return blank defaults, with a fresh
 * TipoPersonalizadoDtoNull on each read.
 */
namespace MelriRa.Application.Main.Dto.Cadastros.TiposPersonalizado
{
    public class CampoPersonalizadoDtoNull : CampoPersonalizadoDto
    {
        /// <summary>
        /// A new instance on each read means two reads never return the same reference.
        /// </summary>
        public override TipoPersonalizadoDto TipoPersonalizado { get { return new TipoPersonalizadoDtoNull(); } }
        public override System.DateTime ValorDataHora { get { return System.DateTime.MinValue; } }
        public override int ValorInteiro { get { return 0; } }
        public override decimal ValorNumerico { get { return 0; } }
        public override bool ValorBooleano { get { return false; } }
        public override string ValorTexto { get { return string.Empty; } }
        /// <summary>
        /// Because this is true, PersonalizadoDto.CamposToText still includes this field's ToText,
        /// while ValorParaImpressao stays empty.
        /// </summary>
        public override bool ExibirImpressao { get { return true; } }

        public override string ValorParaImpressao
        {
            get
            {
                return string.Empty;
            }
        }
    }
}
