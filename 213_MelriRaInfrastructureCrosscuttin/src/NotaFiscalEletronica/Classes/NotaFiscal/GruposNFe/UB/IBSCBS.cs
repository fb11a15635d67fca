/*
 * Holds an item's IBSCBS tax group: CST and cClassTrib as zero-padded codes, an optional donation
 * flag, and nested subgroups. XmlSerializer omits each subgroup while it is null, so only the
 * groups that are set appear.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.UB
{
  public class IBSCBS
  {
    [XmlIgnore]
    public int CST { get; set; }

    [XmlElement(ElementName = "CST")]
    public string stringCST
    {
      // Pads to three digits, e.g. 1 becomes "001". The setter's int.Parse drops leading zeros and
      // this getter restores them.
      get { return CST.ToString("000"); }
      set { CST = int.Parse(value); }
    }

    [XmlIgnore]
    public int cClassTrib { get; set; }

    [XmlElement(ElementName = "cClassTrib")]
    public string stringcClassTrib
    {
      // Pads to six digits, e.g. 12 becomes "000012".
      get { return cClassTrib.ToString("000000"); }
      set { cClassTrib = int.Parse(value); }
    }

    [XmlIgnore]
    public bool IndicadorDeDoacao { get; set; }

    [XmlElement(ElementName = "indDoacao")]
    public string indDoacao
    {
      get
      {
        // Only true is written, as "1"; false omits indDoacao.
        if (IndicadorDeDoacao)
        {
          return "1";
        }
        return null;
      }
      set
      {
        // Any text other than "1", including "0" and null, reads back as false.
        IndicadorDeDoacao = !value.IsNull() && value == "1";
      }
    }

    [XmlElement(ElementName = "gIBSCBS")]
    public gIBSCBS gIBSCBS { get; set; }

    [XmlElement(ElementName = "gIBSCBSMono")]
    public gIBSCBSMono gIBSCBSMono { get; set; }

    [XmlElement(ElementName = "gTransfCred")]
    public gTransfCred gTransfCred { get; set; }

    [XmlElement(ElementName = "gAjusteCompet")]
    public gAjusteCompet gAjusteCompet { get; set; }

    [XmlElement(ElementName = "gEstornoCred")]
    public gEstornoCred gEstornoCred { get; set; }

    [XmlElement(ElementName = "gCredPresOper")]
    public gCredPresOper gCredPresOper { get; set; }

    [XmlElement(ElementName = "gCredPresIBSZFM")]
    public gCredPresIBSZFM gCredPresIBSZFM { get; set; }
  }
}
