/*
 * Models a TCE line of the Fortes Fiscal export for an ISS service entry and renders it as one
 * fixed-width string through ObterLinha, starting with the TCE tag. Criar returns an empty
 * instance, and each Com method sets a value on the current instance and returns a fresh copy from
 * Build. Tributacao is derived at read time from the ISS type, ISS nature and company municipality
 * held in private fields, so those three can be set in any order.
 */
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.CuponsFiscaisEletronicos
{
    public class Tce : IRegistro
    {
        /// <summary>
        /// These three fields only feed the Tributacao lookup and are not written to the line
        /// directly.
        /// </summary>
        private int _municipioEmpresa;

        private NaturezaTributacaoIss _naturezaTributacaoIss;

        private TipoTributacaoIss _tipoTributacaoIss;

        /// <summary>
        /// Used only by Criar. Unset strings stay null and decimals zero until a Com method fills
        /// them.
        /// </summary>
        private Tce()
        {
            
        }

        /// <summary>
        /// Full-state constructor for Build. Build's argument order must match, since several
        /// adjacent parameters share the string or decimal type.
        /// </summary>
        private Tce(string servico, string atividade, decimal servicos, decimal subtotal, decimal percentualreducaoiss, decimal aliquota, string ufmunicipio, string municipio,
            string naturezaservicos, string codigoobra, int municipioEmpresa, NaturezaTributacaoIss naturezaTributacaoIss, TipoTributacaoIss tipoTributacaoIss)
        {
            _municipioEmpresa = municipioEmpresa;
            _naturezaTributacaoIss = naturezaTributacaoIss;
            _tipoTributacaoIss = tipoTributacaoIss;

            Servico = servico;
            Atividade = atividade;
            Servicos = servicos;
            Subtotal = subtotal;
            PercentualReducaoIss = percentualreducaoiss;
            Aliquota = aliquota;
            UfMunicipio = ufmunicipio;
            Municipio = municipio;
            NaturezaServicos = naturezaservicos;
            CodigoObra = codigoobra;
        }

        public string Tipo
        {
            get { return "TCE"; }
        }

        public string Servico { get; protected set; }

        public string Atividade { get; protected set; }

        public decimal Servicos { get; protected set; }

        public decimal Subtotal { get; protected set; }

        public decimal PercentualReducaoIss { get; protected set; }

        public decimal Aliquota { get; protected set; }

        /// <summary>
        /// Computed on each read through HelperTributacoes and written into a two-character field.
        /// </summary>
        public string Tributacao
        {
            get
            {
                return HelperTributacoes.ObterTributacaoIss(_tipoTributacaoIss,_naturezaTributacaoIss,
                    _municipioEmpresa);
            }
        }

        public string UfMunicipio { get; protected set; }

        /// <summary>
        /// No Com method takes a string for this property; ComMunicipio fills it from an int.
        /// </summary>
        public string Municipio { get; protected set; }

        public string NaturezaServicos { get; protected set; }

        public string CodigoObra { get; protected set; }

        /// <summary>
        /// The field order and widths here define the layout. Each field's start depends on the
        /// lengths of all earlier ones, so changing a width shifts everything after it.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo
                + Servico.FormatarAlfanumerico(6)
                + Subtotal.FormatarNumerico(2)
                + Atividade.FormatarAlfanumerico(9)
                + Servicos.FormatarNumerico(2)
                + Subtotal.FormatarNumerico(2)
                + PercentualReducaoIss.FormatarNumerico(2)
                + Aliquota.FormatarNumerico(2)
                + Tributacao.FormatarAlfanumerico(2)
                + UfMunicipio.FormatarAlfanumerico(2)
                + Municipio.FormatarAlfanumerico(5)
                + NaturezaServicos.FormatarAlfanumerico(30)
                + CodigoObra.FormatarAlfanumerico(10);
        }

        /// <summary>
        /// Copies all properties and private fields into a new instance. A new field must be added
        /// here and to the constructor, or the next Com call drops it.
        /// </summary>
        protected Tce Build()
        {
            return new Tce(Servico, Atividade, Servicos, Subtotal, PercentualReducaoIss, Aliquota, UfMunicipio, Municipio, NaturezaServicos,
                CodigoObra, _municipioEmpresa, _naturezaTributacaoIss, _tipoTributacaoIss);
        }

        public static Tce Criar()
        {
            return new Tce();
        }

        /// <summary>
        /// Each Com method changes this instance and returns a separate copy, so both the receiver
        /// and the result carry the value.
        /// </summary>
        public Tce ComServico(string servico)
        {
            Servico = servico;
            return Build();
        }

        public Tce ComAtividade(string atividade)
        {
            Atividade = atividade;
            return Build();
        }

        public Tce ComServicos(decimal servicos)
        {
            Servicos = servicos;
            return Build();
        }

        public Tce ComSubtotal(decimal subtotal)
        {
            Subtotal = subtotal;
            return Build();
        }

        public Tce ComPercentualReducaoIss(decimal percentualreducaoiss)
        {
            PercentualReducaoIss = percentualreducaoiss;
            return Build();
        }

        public Tce ComAliquota(decimal aliquota)
        {
            Aliquota = aliquota;
            return Build();
        }

        public Tce ComUfMunicipio(string ufmunicipio)
        {
            UfMunicipio = ufmunicipio;
            return Build();
        }

        /// <summary>
        /// Takes the municipality as an int, converts it to decimal text and stores what
        /// CopiarTexto(2, 5, true) returns for it. ObterLinha writes the result in a five-character
        /// field.
        /// </summary>
        public Tce ComMunicipio(int municipio)
        {
            Municipio = municipio.ToString().CopiarTexto(2, 5, true);
            return Build();
        }

        /// <summary>
        /// Inputs to Tributacao only, stored without any checks.
        /// </summary>
        public Tce ComTipoTributacaoIss(TipoTributacaoIss tipoTributacaoIss)
        {
            _tipoTributacaoIss = tipoTributacaoIss;
            return Build();
        }

        public Tce ComNaturezaTributacaoIss(NaturezaTributacaoIss naturezaTributacaoIss)
        {
            _naturezaTributacaoIss = naturezaTributacaoIss;
            return Build();
        }

        public Tce ComMunicipioEmpresa(int municipioEmpresa)
        {
            _municipioEmpresa = municipioEmpresa;
            return Build();
        }

        public Tce ComNaturezaServicos(string naturezaservicos)
        {
            NaturezaServicos = naturezaservicos;
            return Build();
        }

        public Tce ComCodigoObra(string codigoobra)
        {
            CodigoObra = codigoobra;
            return Build();
        }
       
    }
}
