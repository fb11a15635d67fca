/*
 * Models a "TSN" fixed-layout line for service tax data, built through a Criar/Com* chain that
 * sets each value on the receiver and returns a fresh copy from Build. Three private values are
 * never written to the line directly: the company municipality, the tax nature and the tax type.
 * They are combined on each read of Tributacao through a helper, so they can be set in any order
 * before ObterLinha. The Municipio written to the line comes from ComMunicipio, which accepts a
 * number and stores text derived from it.
 */
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Classes.NotasFiscaisMercadoria
{
    public class Tsn : IRegistro
    {
        /// <summary>
        /// These feed only the Tributacao getter. Defaults are 0 and the enums' default values
        /// until their Com* methods run.
        /// </summary>
        private int _municipioEmpresa;
        private NaturezaTributacaoIss _naturezaTributacaoIss;
        private TipoTributacaoIss _tipoTributacaoIss;

        /// <summary>
        /// Called only by Build. The three private values come last in the parameter list but are
        /// assigned first.
        /// </summary>
        private Tsn(decimal subtotal, bool construcaocivil, string atividade, decimal aliquota, decimal servicos, 
            string uf, string municipio, string naturezaservicos, string codigoservico, string codigoobra, decimal reducaoiss, int municipioEmpresa, NaturezaTributacaoIss naturezaTributacaoIss, TipoTributacaoIss tipoTributacaoIss)
        {
            _municipioEmpresa = municipioEmpresa;
            _naturezaTributacaoIss = naturezaTributacaoIss;
            _tipoTributacaoIss = tipoTributacaoIss;
            Subtotal = subtotal;
            ConstrucaoCivil = construcaocivil;
            Atividade = atividade;
            Aliquota = aliquota;
            Servicos = servicos;
            Uf = uf;
            Municipio = municipio;
            NaturezaServicos = naturezaservicos;
            CodigoServico = codigoservico;
            CodigoObra = codigoobra;
            ReducaoIss = reducaoiss;
        }

        /// <summary>
        /// Used by Criar, leaving all strings null, ConstrucaoCivil false and the decimals at 0.
        /// </summary>
        private Tsn()
        {
        }

        public string Tipo
        {
            get { return "TSN"; }
        }

        public decimal Subtotal { get; protected set; }
        public bool ConstrucaoCivil { get; protected set; }
        public string Atividade { get; protected set; }

        /// <summary>
        /// Computed on each read from the tax type, the tax nature and the company municipality, so
        /// a later change to any of them is reflected in the next ObterLinha.
        /// </summary>
        public string Tributacao 
        { 
            get
            {
                return MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.FortesFiscal.Helpers
                    .HelperTributacoes.ObterTributacaoIss(_tipoTributacaoIss, _naturezaTributacaoIss, _municipioEmpresa);
            }
        }

        public decimal Aliquota { get; protected set; }
        public decimal Servicos { get; protected set; }
        public string Uf { get; protected set; }
        public string Municipio { get; protected set; }
        public string NaturezaServicos { get; protected set; }
        public string CodigoServico { get; protected set; }
        public string CodigoObra { get; protected set; }
        public decimal ReducaoIss { get; protected set; }

        /// <summary>
        /// The field order here defines the line layout. Tributacao is evaluated at this point, and
        /// a null string property is passed straight to FormatarAlfanumerico.
        /// </summary>
        public string ObterLinha()
        {
            return Tipo +
                Formatos.FormatarNumerico(Subtotal, 2) +
                Formatos.FormatarBoleano(ConstrucaoCivil) +
                Formatos.FormatarAlfanumerico(Atividade, 9) +
                Formatos.FormatarAlfanumerico(Tributacao, 2) +
                Formatos.FormatarNumerico(Aliquota, 2) +
                Formatos.FormatarNumerico(Servicos, 2) +
                Formatos.FormatarAlfanumerico(Uf, 2) +
                Formatos.FormatarAlfanumerico(Municipio, 5) +
                Formatos.FormatarAlfanumerico(NaturezaServicos, 30) +
                Formatos.FormatarAlfanumerico(CodigoServico, 6) +
                Formatos.FormatarAlfanumerico(CodigoObra, 10) +
                Formatos.FormatarNumerico(ReducaoIss, 2);
        }

        /// <summary>
        /// Copies all fields, private ones included, so the ISS inputs set earlier in the chain
        /// carry into each new snapshot.
        /// </summary>
        protected Tsn Build()
        {
            return new Tsn(Subtotal, ConstrucaoCivil, Atividade, Aliquota, Servicos, Uf, Municipio, NaturezaServicos, CodigoServico, CodigoObra, ReducaoIss, _municipioEmpresa, _naturezaTributacaoIss, _tipoTributacaoIss);
        }

        public static Tsn Criar()
        {
            return new Tsn();
        }

        public Tsn ComSubtotal(decimal subtotal)
        {
            Subtotal = subtotal;
            return Build();
        }

        public Tsn ComConstrucaoCivil(bool construcaocivil)
        {
            ConstrucaoCivil = construcaocivil;
            return Build();
        }

        public Tsn ComAtividade(string atividade)
        {
            Atividade = atividade;
            return Build();
        }

        public Tsn ComAliquota(decimal aliquota)
        {
            Aliquota = aliquota;
            return Build();
        }

        public Tsn ComServicos(decimal servicos)
        {
            Servicos = servicos;
            return Build();
        }

        public Tsn ComUf(string uf)
        {
            Uf = uf;
            return Build();
        }

        public Tsn ComNaturezaServicos(string naturezaservicos)
        {
            NaturezaServicos = naturezaservicos;
            return Build();
        }

        public Tsn ComCodigoServico(string codigoservico)
        {
            CodigoServico = codigoservico;
            return Build();
        }

        public Tsn ComCodigoObra(string codigoobra)
        {
            CodigoObra = codigoobra;
            return Build();
        }

        public Tsn ComReducaoIss(decimal reducaoiss)
        {
            ReducaoIss = reducaoiss;
            return Build();
        }

        /// <summary>
        /// Unlike the other setters, this one takes an int and stores the text that
        /// HelperString.CopiarTexto returns for the number's string with 2, 5 and true, rather than
        /// the number itself.
        /// </summary>
        public Tsn ComMunicipio(int municipio)
        {
            Municipio = HelperString.CopiarTexto(municipio.ToString(), 2, 5, true);
            return Build();
        }

        public Tsn ComTipoTributacaoIss(TipoTributacaoIss tipoTributacaoIss)
        {
            _tipoTributacaoIss = tipoTributacaoIss;
            return Build();
        }

        public Tsn ComNaturezaTributacaoIss(NaturezaTributacaoIss naturezaTributacaoIss)
        {
            _naturezaTributacaoIss = naturezaTributacaoIss;
            return Build();
        }

         /// <summary>
         /// Sets the municipality used only for computing Tributacao. It is separate from the
         /// Municipio property that ComMunicipio sets and that is printed on the line.
         /// </summary>
         public Tsn ComMunicipioEmpresa(int municipioEmpresa)
        {
            _municipioEmpresa = municipioEmpresa;
            return Build();
        }
    }
}
