/*
 * Holds the identification group of an electronic invoice for XmlSerializer. Typed properties are
 * marked XmlIgnore and keep the values the code works with. Paired string properties carry the XML
 * form: they format when serializing and parse when deserializing. Each string wrapper returns
 * null to leave its element out, so absence is marked by sentinels: -1 for indPag,
 * DateTime.MinValue for dates, and 0 for the municipality and operation-location codes. tpNFDebito
 * and tpNFCredito depend on finNFe, and indIntermed depends on indPres, tpAmb and the current day,
 * so set those fields before serializing.
 */
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Model;
using MelriRa.Infrastructure.Crosscutting.DFe.Util;
using System;
using System.Collections.Generic;
using System.Xml.Serialization;

namespace MelriRa.Infrastructure.Crosscutting.DFe.NotaFiscalEletronica.Classes.NotaFiscal.GruposNFe.B01
{
  public class Ide
  {
    /// <summary>
    /// Backing value for indIntermed. It is kept even while the getter withholds it, so it is
    /// written again once indPres qualifies.
    /// </summary>
    string _indIntermed;
    /// <summary>
    /// Raw values are stored unpadded here; the two-digit padding is applied only in the getters.
    /// </summary>
    string _tpNFCredito;
    string _tpNFDebito;

    public Ide()
    {
      // Starts as an empty list so callers can add references directly. XmlElement on a list
      // writes one element per item with no wrapper, so an empty list writes nothing.
      NFref = new List<NFref>();

      // Built from the release returned by InformacoesSistema.ObterReleaseSistema with a fixed
      // prefix. Callers may overwrite it.
      verProc = string.Format("ZenriZo_{0}", InformacoesSistema.ObterReleaseSistema());
      // -1 marks indPag as unset, so stringIndPag returns null and the element is omitted.
      indPag = -1;
    }

    [XmlElement(ElementName = "cUF")]
    public int cUF { get; set; }

    [XmlElement(ElementName = "cNF")]
    public string cNF { get; set; }

    [XmlElement(ElementName = "natOp")]
    public string natOp { get; set; }

    [XmlIgnore]
    public int indPag { get; set; }

    [XmlElement(ElementName = "indPag")]
    public string stringIndPag
    {
      get
      {
        // Any negative value counts as unset. 0 is a real value and is written as "0".
        if (indPag > -1)
        {
          return indPag.ToString();
        }

        return null;
      }
      set { indPag = HelperString.ToInt(value); }
    }

    [XmlElement(ElementName = "mod")]
    public string mod { get; set; }

    [XmlElement(ElementName = "serie")]
    public int serie { get; set; }

    [XmlElement(ElementName = "nNF")]
    public long nNF { get; set; }

    [XmlIgnore]
    public DateTime dhEmi { get; set; }

    [XmlElement(ElementName = "dhEmi")]
    public string stringDhEmi
    {
      get
      {
        // Compares the whole value, so only the exact default DateTime counts as absent.
        if (dhEmi != DateTime.MinValue)
        {
          // Writes the date and time joined by T, followed by the offset from the zzz specifier,
          // e.g. ending in -03:00. The same value is passed three times so each part gets its own
          // format.
          return string.Format("{0:yyyy-MM-dd}T{1:HH:mm:ss}{2:zzz}", dhEmi, dhEmi, dhEmi);
        }
        return null;
      }
      set { dhEmi = FormatoDataHora.FormatarDataHora(value, '-', 'T', ':'); }
    }

    [XmlIgnore]
    public DateTime dEmi { get; set; }

    [XmlElement(ElementName = "dEmi")]
    public string stringDEmi
    {
      get
      {
        if (dEmi != DateTime.MinValue)
        {
          // Writes the date only, with no time or offset, unlike stringDhEmi.
          return dEmi.ToString("yyyy-MM-dd");
        }
        return null;
      }
      set { dEmi = FormatoDataHora.FormatarData(value, '-'); }
    }

    [XmlIgnore]
    public DateTime dhSaiEnt { get; set; }

    [XmlElement(ElementName = "dhSaiEnt")]
    public string stringDhSaiEnt
    {
      get
      {
        // Compares only the date part, so any time on the first day of year 1 still counts as
        // unset. stringDhEmi and stringDhCont compare the whole value instead.
        if (dhSaiEnt.Date != DateTime.MinValue.Date)
        {
          return string.Format("{0:yyyy-MM-dd}T{1:HH:mm:ss}{2:zzz}", dhSaiEnt, dhSaiEnt, dhSaiEnt);
        }
        return null;
      }
      set { dhSaiEnt = FormatoDataHora.FormatarDataHora(value, '-', 'T', ':'); }
    }

    [XmlIgnore]
    public DateTime dPrevEntrega { get; set; }

    [XmlElement(ElementName = "dPrevEntrega")]
    public string stringdPrevEntrega
    {
      get
      {
        if (dPrevEntrega.Date != DateTime.MinValue.Date)
        {
          return string.Format("{0:yyyy-MM-dd}", dPrevEntrega);
        }
        return null;
      }
      set { dPrevEntrega = FormatoDataHora.FormatarData(value, '-'); }
    }

    [XmlElement(ElementName = "tpNF")]
    public int tpNF { get; set; }

    [XmlElement(ElementName = "idDest")]
    public int? idDest { get; set; }

    [XmlElement(ElementName = "cMunFG")]
    public int cMunFG { get; set; }

    [XmlIgnore]
    public int CodigoMunicipioConsumo { get; set; }

    [XmlElement(ElementName = "cMunFGIBS")]
    public string cMunFGIBS
    {
      get
      {
        // 0 means no consumption municipality and omits cMunFGIBS.
        if (CodigoMunicipioConsumo != 0)
          return CodigoMunicipioConsumo.ToString();

        return null;
      }
      // Null maps back to 0. Non-numeric text makes Convert.ToInt32 throw FormatException.
      set { CodigoMunicipioConsumo = value == null ? 0 : Convert.ToInt32(value); }
    }

    [XmlElement(ElementName = "tpImp")]
    public int tpImp { get; set; }

    [XmlElement(ElementName = "tpEmis")]
    public int tpEmis { get; set; }

    [XmlElement(ElementName = "cDV")]
    public int cDV { get; set; }

    [XmlElement(ElementName = "tpAmb")]
    public int tpAmb { get; set; }

    [XmlElement(ElementName = "finNFe")]
    public int finNFe { get; set; }

    [XmlElement(ElementName = "tpNFDebito")]
    public string tpNFDebito
    {
      get
      {
        // Written only when finNFe is 6 and a value is stored. A single digit is padded, so "1"
        // becomes "01". With any other finNFe the stored value stays but is not serialized.
        if (finNFe == 6 && !_tpNFDebito.IsNullOrEmpty())
          return _tpNFDebito.PadLeft(2, '0');
        return null;
      }
      set { _tpNFDebito = value; }
    }

    [XmlElement(ElementName = "tpNFCredito")]
    public string tpNFCredito
    {
      get
      {
        // Same rule as tpNFDebito, but tied to finNFe 5.
        if (finNFe == 5 && !_tpNFCredito.IsNullOrEmpty())
          return _tpNFCredito.PadLeft(2, '0');
        return null;
      }
      set { _tpNFCredito = value; }
    }

    [XmlElement(ElementName = "indFinal")]
    public int indFinal { get; set; }

    [XmlElement(ElementName = "indPres")]
    public int indPres { get; set; }

    [XmlElement(ElementName = "indIntermed")]
    public string indIntermed
    {
      get
      {
        // The stored value is emitted only while DeveGerarIndIntermed holds; otherwise the element
        // is left out even when set.
        if (DeveGerarIndIntermed)
          return _indIntermed;
        return null;
      }
      set { _indIntermed = value; }
    }

    [XmlIgnore]
    public int CodigoIndicadorLocalOperacao { get; set; }

    [XmlElement(ElementName = "cIndOp")]
    public string cIndOp
    {
      get
      {
        // Nonzero codes go through PreencherComCaractereEsquerda with width 6 and '0'; 0 omits
        // cIndOp.
        if (CodigoIndicadorLocalOperacao != 0)
          return CodigoIndicadorLocalOperacao.ToString().PreencherComCaractereEsquerda(6, '0');

        return null;
      }
      // Null reads back as 0, so an absent cIndOp round-trips to the omitted state.
      set { CodigoIndicadorLocalOperacao = value == null ? 0 : Convert.ToInt32(value); }
    }

    [XmlElement(ElementName = "procEmi")]
    public int procEmi { get; set; }

    [XmlElement(ElementName = "verProc")]
    public string verProc { get; set; }

    [XmlIgnore]
    public DateTime dhCont { get; set; }

    [XmlElement(ElementName = "dhCont")]
    public string stringDhCont
    {
      get
      {
        if (dhCont != DateTime.MinValue)
        {
          return string.Format("{0:yyyy-MM-dd}T{1:HH:mm:ss}{2:zzz}", dhCont, dhCont, dhCont);
        }
        return null;
      }
      set { dhCont = FormatoDataHora.FormatarDataHora(value, '-', 'T', ':'); }
    }

    [XmlElement(ElementName = "xJust")]
    public string xJust { get; set; }

    [XmlElement(ElementName = "NFref")]
    public List<NFref> NFref { get; set; }

    [XmlElement(ElementName = "gCompraGov")]
    public gCompraGov gCompraGov { get; set; }

    /// <summary>
    /// A geração do grupo indIntermed deve ser:
    /// - Tornar a informação facultativa a partir de 3 de maio de 2021 quando do preenchimento do campo [indPres] com os valores: 2 – Operação não presencial, pela internet; 3 - Operação não presencial, teleatendimento; 4 - NFC-e em operação com entrega a domicílio e 9 - Operação não presencial, outros.
    /// - Tornar obrigatória a informação quando do preenchimento do campo [indPres] com os valores: 2 – Operação não presencial, pela internet; 3 - Operação não presencial, teleatendimento; 4 - NFC-e em operação com entrega a domicílio e 9 - Operação não presencial, outros a partir de 1 de setembro de 2021.
    /// </summary>
    bool DeveGerarIndIntermed
    {
      get
      {
        // Only indPres 2, 3, 4 and 9 can produce the element. Any other value returns false
        // whatever the environment or day.
        var indPresValidos = (indPres == 2 || indPres == 3 || indPres == 4 || indPres == 9);
        var datasParaTpAmb2 = this.tpAmb == 2 && DateTime.Today.Date >= new DateTime(2021, 5, 3).Date;
        if (indPresValidos)
        {
          // Example: indPres 2 with tpAmb 1 skips the earlier cutoff and depends only on today
          // reaching the later one. With tpAmb 2 and today past the earlier cutoff, it returns
          // true at once. DateTime.Today reads the local clock, so the result can change between
          // calls.
          if (datasParaTpAmb2)
            return true;
          else
            return DateTime.Today.Date >= new DateTime(2021, 9, 1).Date;
        }
        return false;
      }
    }

    /// <summary>
    /// The argument always ends up stored as gCompraGov. Passing null leaves the group unset, so it
    /// is not serialized.
    /// </summary>
    public void SetarGrupoCompraGovernamental(gCompraGov grupoCompraGovernamental)
    {
      this.gCompraGov = new gCompraGov();
      this.gCompraGov = grupoCompraGovernamental;
    }
  }
}
