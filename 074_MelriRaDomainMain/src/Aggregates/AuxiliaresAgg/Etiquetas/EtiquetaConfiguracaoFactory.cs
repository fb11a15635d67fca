/*
 * Builds an EtiquetaConfiguracao. Chained setters each store one value and return the same
 * factory, and Criar passes everything to the constructor together with Ativo, Versao and Id from
 * the base class. Setters can be called in any order and repeated: the last value wins. Fields are
 * the exception, and they accumulate.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;
using MelriRa.Infrastructure.Crosscutting.Model.OrigensDadosEtiqueta;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Etiquetas
{
    public class EtiquetaConfiguracaoFactory : FactoryEntityBase<EtiquetaConfiguracaoFactory>
    {
        private string descricao;
        private Pagina pagina;
        private Etiqueta etiqueta;
        /// <summary>
        /// Created once in the constructor and only appended to, so successive
        /// AdicionarCampo/AdicionarCampos calls add up; Criar passes this list object to the
        /// constructor.
        /// </summary>
        private readonly List<CampoEtiqueta> campos;
        private ObjectId empresaReferencia;
        private OrigemDadosEtiqueta origemDados;

        public EtiquetaConfiguracaoFactory()
            : base()
        {
            campos = new List<CampoEtiqueta>();
        }

        public virtual EtiquetaConfiguracaoFactory SetarDescricao(string descricao)
        {
            this.descricao = descricao;
            return this;
        }

        public virtual EtiquetaConfiguracaoFactory SetarCodigoOrigemDado(int codigoOrigemDado)
        {
            // The code is resolved into an origin object now, not at Criar, and replaces any
            // earlier origin.
            this.origemDados = OrigensDadosEtiqueta.ObterOrigemDadosEtiquetaPorCodigo(codigoOrigemDado);
            return this;
        }

        public virtual EtiquetaConfiguracaoFactory SetarPagina(Pagina pagina)
        {
            this.pagina = pagina;
            return this;
        }

        public virtual EtiquetaConfiguracaoFactory SetarEtiqueta(Etiqueta etiqueta)
        {
            this.etiqueta = etiqueta;
            return this;
        }

        public virtual EtiquetaConfiguracaoFactory AdicionarCampos(IEnumerable<CampoEtiqueta> campos)
        {
            // A null collection leaves the list unchanged. AdicionarCampo does no such check, so a
            // null campo is added as an element.
            if (HelperObject.IsNull(campos)) return this;

            this.campos.AddRange(campos);
            return this;
        }

        public virtual EtiquetaConfiguracaoFactory AdicionarCampo(CampoEtiqueta campo)
        {
            this.campos.Add(campo);
            return this;
        }

        public virtual EtiquetaConfiguracaoFactory SetarEmpresaReferencia(string empresaReferencia)
        {
            // The boolean result is ignored. An invalid string still overwrites the field with
            // whatever TryParse writes on failure rather than keeping the previous value.
            ObjectId.TryParse(empresaReferencia, out this.empresaReferencia);
            return this;
        }

        public virtual EtiquetaConfiguracao Criar()
        {
            // Criar itself checks nothing, and fields never set go in as their defaults (null or
            // zero).
            return new EtiquetaConfiguracao(descricao, origemDados, pagina, etiqueta, campos, empresaReferencia, Ativo, this.Versao, this.Id);
        }
    }
}
