/*
 * Self-typed fluent builder base for sale receipts. Every Setar or Adicionar method stores its
 * argument in a protected field and returns this cast to T, so calls chain on the derived factory,
 * which reads the fields when it builds the document. Several setters normalise text on the way
 * in: they trim through LimparEspacos, and for the customer name and delivery address they also
 * remove accents behind a null guard. Production and test identifiers are kept side by side, and
 * IsAmbienteTeste tells whether a test setup is present. Setters only store values, so they can
 * run in any order, and a repeated call overwrites the earlier value.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.WA01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico.GruposCFe.Z01;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico
{
    using File = System.IO.File;

    /// <summary>
    /// T must be the deriving class itself; otherwise the (T)this cast in each setter throws
    /// InvalidCastException at run time.
    /// </summary>
    public abstract class CFeBaseFactory<T> where T : CFeBaseFactory<T>
    {
        protected int NumeroCaixa;
        protected string AssinaturaAplicativoComercial;

        protected string CnpjEmitente;
        protected string IeEmitente;
        protected string ImEmitente;

        protected string DocumentoCliente;
        protected string NomeCliente;

        protected string LogradouroEntrega;
        protected string NumeroEntrega;
        protected string BairroEntrega;
        protected string ComplementoEntrega;
        protected string MunicipioEntrega;
        protected string UfEntrega;

        protected InfAdic InformacaoAdicional;
        protected IEnumerable<ObsFisco> ObsFisco;
        protected IEnumerable<MP> Pgtos;

        /// <summary>
        /// Test-only identifiers are stored as given, without trimming, and nothing in this class
        /// chooses between them and the production fields.
        /// </summary>
        protected string CnpjEmitenteTeste;
        protected string IeEmitenteTeste;
        protected string AssinaturaAplicativoComercialTeste;
        protected string CnpjSoftwareHouseTeste;

        /// <summary>
        /// Subtotal surcharge and discount are stored as given, with no sign or range check.
        /// </summary>
        protected decimal AcrescimoSubtotal;
        protected decimal DescontoSubtotal;

        protected VersaoLayoutXml VersaoLayoutXml;

        protected bool IsMfe;

        /// <summary>
        /// Re-read from AmbienteTeste.IsValid on every access.
        /// </summary>
        private bool ParametroTesteValido => AmbienteTeste.IsValid;

        /// <summary>
        /// True when the test parameters are valid or any of three marker files (SatTesteDimep.xml,
        /// SatTesteSweda.xml, SatTeste.xml) sits in the directory of the executing assembly. It is
        /// recomputed on each read and checks the file system unless the parameter check already
        /// returned true, since || short-circuits.
        /// </summary>
        protected bool IsAmbienteTeste
        {
            get
            { 
                return ParametroTesteValido ||
                       File.Exists($"{Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)}\\SatTesteDimep.xml") ||
                       File.Exists($"{Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)}\\SatTesteSweda.xml") ||
                       File.Exists($"{Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)}\\SatTeste.xml");
            }
        }

        public T SetarNumeroCaixa(int numeroCaixa)
        {
            NumeroCaixa = numeroCaixa;
            return (T) this;
        }

        public T SetarAssinaturaAplicativoComercial(string assinaturaAplicativoComercial)
        {
            // Setters without an IsNull guard pass the argument straight to LimparEspacos, so
            // their null handling is whatever that helper does.
            AssinaturaAplicativoComercial = assinaturaAplicativoComercial.LimparEspacos();
            return (T) this;
        }

        public T SetarCnpjEmitente(string cnpjEmitente)
        {
            // The CNPJ is stored untouched, unlike the IE and IM set below.
            CnpjEmitente = cnpjEmitente;
            return (T) this;
        }

        public T SetarIeEmitente(string ieEmitente)
        {
            IeEmitente = ieEmitente.LimparEspacos();
            return (T) this;
        }

        public T SetarImEmitente(string imEmitente)
        {
            ImEmitente = imEmitente.LimparEspacos();
            return (T) this;
        }

        public T SetarDocumentoCliente(string documentoCliente)
        {
            DocumentoCliente = documentoCliente.LimparEspacos();
            return (T) this;
        }

        public T SetarNomeCliente(string nomeCliente)
        {
            // Null stays null; other text has accents removed first and is then passed through
            // LimparEspacos. The same rule applies to street, district, complement and city.
            NomeCliente = nomeCliente.IsNull() ? null : nomeCliente.RemoverAcentos().LimparEspacos();
            return (T) this;
        }

        public T SetarLogradouroEntrega(string logradouroEntrega)
        {
            LogradouroEntrega = logradouroEntrega.IsNull() ? null : logradouroEntrega.RemoverAcentos().LimparEspacos();
            return (T) this;
        }

        public T SetarNumeroEntrega(string numeroEntrega)
        {
            NumeroEntrega = numeroEntrega.LimparEspacos();
            return (T) this;
        }

        public T SetarBairroEntrega(string bairroEntrega)
        {
            BairroEntrega = bairroEntrega.IsNull() ? null : bairroEntrega.RemoverAcentos().LimparEspacos();
            return (T) this;
        }

        public T SetarComplementoEntrega(string complementoEntrega)
        {
            ComplementoEntrega = complementoEntrega.IsNull() ? null : complementoEntrega.RemoverAcentos().LimparEspacos();
            return (T) this;
        }

        public T SetarMunicipioEntrega(string municipioEntrega)
        {
            MunicipioEntrega = municipioEntrega.IsNull() ? null : municipioEntrega.RemoverAcentos().LimparEspacos();
            return (T) this;
        }

        public T SetarUfEntrega(string ufEntrega)
        {
            // The state code is stored as given.
            UfEntrega = ufEntrega;
            return (T) this;
        }

        public T SetarInformacaoAdicional(InfAdic informacaoAdicional)
        {
            InformacaoAdicional = informacaoAdicional;
            return (T) this;
        }

        public T AdicionarObsFisco(IEnumerable<ObsFisco> obsFisco)
        {
            // Where runs lazily, so entries with null or empty xTexto are dropped only when the
            // builder enumerates, and changes to the source made before then are seen. A null
            // argument throws ArgumentNullException here.
            ObsFisco = obsFisco.Where(x => !string.IsNullOrEmpty(x.xTexto));
            return (T) this;
        }

        public T AdicionarPagamentos(IEnumerable<MP> pgtos)
        {
            // Keeps only payments with a positive vMP, also lazily; for amounts 10.00, 0 and
            // -5.00, only the 10.00 entry survives.
            Pgtos = pgtos.Where(x => x.vMP > 0);
            return (T) this;
        }

        public T SetarCnpjEmitenteTeste(string cnpjEmitenteTeste)
        {
            CnpjEmitenteTeste = cnpjEmitenteTeste;
            return (T) this;
        }

        public T SetarIeEmitenteTeste(string ieEmitenteTeste)
        {
            IeEmitenteTeste = ieEmitenteTeste;
            return (T) this;
        }

        public T SetarAssinaturaAplicativoComercialTeste(string assinaturaAplicativoComercialTeste)
        {
            AssinaturaAplicativoComercialTeste = assinaturaAplicativoComercialTeste;
            return (T) this;
        }

        public T SetarCnpjSoftwareHouseTeste(string cnpjSoftwareHouseTeste)
        {
            CnpjSoftwareHouseTeste = cnpjSoftwareHouseTeste;
            return (T) this;
        }

        public T SetarAcrescimoSubtotal(decimal acrescimoSubtotal)
        {
            AcrescimoSubtotal = acrescimoSubtotal;
            return (T) this;
        }

        public T SetarDescontoSubtotal(decimal descontoSubtotal)
        {
            DescontoSubtotal = descontoSubtotal;
            return (T) this;
        }

        public T SetarVersaoLayoutXml(VersaoLayoutXml versaoLayoutXml)
        {
            VersaoLayoutXml = versaoLayoutXml;
            return (T) this;
        }

        public T SetarIsMfe(bool isMfe)
        {
            IsMfe = isMfe;
            return (T) this;
        }
    }
}
