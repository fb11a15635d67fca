/*
 * Holds the unit a label price refers to and builds the label text from its description. The null
 * subclass answers zero or empty from every getter, and KnownType lets a DataContractSerializer
 * accept that subclass wherever the base type is declared.
 */
using System.Runtime.Serialization;
using NullGuard;

namespace MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos
{
    [KnownType(typeof(ReferenciaPrecoEtiquetaDtoNull))]
    public class ReferenciaPrecoEtiquetaDto
    {
        #region Propriedades
        [AllowNull]
        public virtual int Codigo { get; set; }
        public virtual string Descricao { get; set; }
        [AllowNull]
        public virtual decimal BaseCalculo { get; set; }
        public virtual string ToText
        {
            // ToLower uses the current culture, so a Descricao of "KG" gives "Preço por kg".
            // Descricao must be set, because ToLower throws on a null value.
            get { return string.Format("Preço por {0}", Descricao.ToLower()); }
        }
        #endregion
    }

    #region Nulos
    public class ReferenciaPrecoEtiquetaDtoNull : ReferenciaPrecoEtiquetaDto
    {
        #region Propriedades
        public override int Codigo
        {
            get { return 0; }
        }

        public override string Descricao
        {
            get { return string.Empty; }
        }

        public override decimal BaseCalculo
        {
            get { return decimal.Zero; }
        }

        public override string ToText
        {
            get { return string.Empty; }
        }
        #endregion
    }
    #endregion
}
