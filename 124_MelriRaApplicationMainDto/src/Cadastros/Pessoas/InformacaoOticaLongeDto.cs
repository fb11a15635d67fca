/*
 * Holds the distance ("longe") optical readings as six editable strings and combines them into one
 * display line in LongeToText.
 */
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.Cadastros.Pessoas
{
    /// <summary>
    /// Lets a DataContractSerializer accept an InformacaoOticaLongeDtoNull wherever this type is
    /// declared.
    /// </summary>
    [KnownType(typeof(InformacaoOticaLongeDtoNull))]
    public class InformacaoOticaLongeDto
    {
        /// <summary>
        /// Each backing field starts as an empty string, so an unset reading prints as blank in
        /// LongeToText.
        /// </summary>
        private string esferico = string.Empty;
        public virtual string Esferico
        {
            get { return esferico; }
            set { esferico = value; }
        }
        private string cilindrico = string.Empty;
        public virtual string Cilindrico
        {
            get { return cilindrico; }
            set { cilindrico = value; }
        }
        private string eixo = string.Empty;
        public virtual string Eixo
        {
            get { return eixo; }
            set { eixo = value; }
        }
        private string dnp = string.Empty;
        public virtual string Dnp
        {
            get { return dnp; }
            set { dnp = value; }
        }
        private string altura = string.Empty;
        public virtual string Altura
        {
            get { return altura; }
            set { altura = value; }
        }

        private string adicao = string.Empty;
        public virtual string Adicao
        {
            get { return adicao; }
            set { adicao = value; }
        }

        /// <summary>
        /// Reads the virtual properties rather than the fields, so a subclass override shows here;
        /// with Esferico "-1.00" and the rest unset, the output begins "Esférico: -1.00
        /// *Cilíndrico:  *Eixo:".
        /// </summary>
        public string LongeToText => $"Esférico: {Esferico}  *Cilíndrico: {Cilindrico}  *Eixo: {Eixo}  *DNP: {Dnp}  *Altura: {Altura}  *Adição: {Adicao}";
    }
}
