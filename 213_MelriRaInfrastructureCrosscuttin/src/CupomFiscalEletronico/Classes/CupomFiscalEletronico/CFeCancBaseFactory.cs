/*
 * Self-typed fluent builder base for cancellations: each setter stores its argument in a protected
 * field and returns this cast to T, so a derived factory can chain the setters and then read the
 * fields. It holds the checkout number, the application signature and its test counterpart, the
 * test software-house CNPJ, the access key of the receipt to cancel, the layout version and the
 * MFE flag.
 */
using System.IO;
using System.Reflection;
using MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Types;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Util;

namespace MelriRa.Infrastructure.Crosscutting.DFe.CupomFiscalEletronico.Classes.CupomFiscalEletronico

{
    using File = System.IO.File;

    public abstract class CFeCancBaseFactory<T> where T : CFeCancBaseFactory<T>
    {
        protected int NumeroCaixa;
        protected string AssinaturaAplicativoComercial;
        protected string AssinaturaAplicativoComercialTeste;
        protected string CnpjSoftwareHouseTeste;

        protected string ChaveAcesso;

        protected VersaoLayoutXml VersaoLayoutXml;

        protected bool IsMfe;

        private bool ParametroTesteValido => AmbienteTeste.IsValid;

        /// <summary>
        /// Narrower than the sale builder's check: apart from the test parameters, only
        /// SatTesteDimep.xml next to the executing assembly switches to test mode. The value is
        /// recomputed on each read.
        /// </summary>
        protected bool IsAmbienteTeste =>
            ParametroTesteValido ||
            File.Exists($"{Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location)}\\SatTesteDimep.xml");

        public T SetarNumeroCaixa(int numeroCaixa)
        {
            NumeroCaixa = numeroCaixa;
            return (T) this;
        }

        public T SetarAssinaturaAplicativoComercial(string assinaturaAplicativoComercial)
        {
            AssinaturaAplicativoComercial = assinaturaAplicativoComercial.LimparEspacos();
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

        public T SetarChaveAcesso(string chaveAcesso)
        {
            // The key passes through LimparEspacos before it is kept; the production signature
            // above gets the same treatment, but the test values do not.
            ChaveAcesso = chaveAcesso.LimparEspacos();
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
