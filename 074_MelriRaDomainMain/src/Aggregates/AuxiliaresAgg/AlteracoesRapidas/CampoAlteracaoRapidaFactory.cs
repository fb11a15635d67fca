/*
 * Fluent builder that gathers the settings for one quick-change field and turns them into the
 * matching CampoAlteracaoRapida subclass. Each Setar method stores one value in a private field
 * and returns the same instance, so calls can be chained before a final Criar. Criar tests the
 * kind flags in a fixed order, then the juro and multa objects by non-null, and builds the first
 * match. The builder keeps its state after Criar, so a second Criar on the same instance builds
 * another field from the same settings.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Juros;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Multas;
using MelriRa.Infrastructure.Crosscutting.Enum.AlteracoesRapidas.CamposAlteracoesRapidas;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.AlteracoesRapidas
{
    public class CampoAlteracaoRapidaFactory
    {
        private int _codigo;
        /// <summary>
        /// Kind flags default to false; Criar reads them in a fixed order, so when several are true
        /// only the first listed in Criar counts.
        /// </summary>
        private bool _isCampoTexto;
        private bool _isCampoReferencia;
        private bool _isCampoCodigoDescricao;
        private bool _isCampoListaReferencia;
        private bool _isCampoDecimal;
        /// <summary>
        /// Value fields are read only by the branch whose flag selects them, so a value set without
        /// its flag is ignored; for example, SetarValorDecimal(5m) alone never reaches a decimal
        /// field.
        /// </summary>
        private string _informacao;
        private string _descricao;
        private decimal _valorDecimal;
        private ObjectId _referencia;
        private IEnumerable<ObjectId> _referencias;
        private OpcaoCampoAlteracaoRapida _campoAlteracaoRapida;
        private bool _isCampoInteiro;
        private int _valorInteiro;
        private IJuro _juro;
        private Multa _multa;
        private bool _iscampoBool;
        private bool _valorBool;

        public virtual CampoAlteracaoRapidaFactory SetarCampoAlteracaoRapida(OpcaoCampoAlteracaoRapida campoAlteracaoRapida)
        {
            _campoAlteracaoRapida = campoAlteracaoRapida;
            return this;
        }

        public virtual CampoAlteracaoRapidaFactory SetarInformacao(string informacao)
        {
            _informacao = informacao;
            return this;
        }

        public virtual CampoAlteracaoRapidaFactory SetarReferencia(string referencia)
        {
            // The text is turned into an ObjectId at once, so a later Criar with the reference
            // flag uses the parsed value.
            _referencia = HelperObjectId.TryParseReferencia(referencia);
            return this;
        }

        public virtual CampoAlteracaoRapidaFactory SetarIsCampoTexto(bool isCampoTexto)
        {
            _isCampoTexto = isCampoTexto;
            return this;
        }

        public virtual CampoAlteracaoRapidaFactory SetarIsCampoReferencia(bool isCampoReferencia)
        {
            _isCampoReferencia = isCampoReferencia;
            return this;
        }

        public virtual CampoAlteracaoRapidaFactory SetarIsCampoCodigoDescricao(bool isCampoCodigoDescricao)
        {
            _isCampoCodigoDescricao = isCampoCodigoDescricao;
            return this;
        }

        public virtual CampoAlteracaoRapidaFactory SetarCodigo(int codigo)
        {
            _codigo = codigo;
            return this;
        }

        public virtual CampoAlteracaoRapidaFactory SetarDescricao(string descricao)
        {
            _descricao = descricao;
            return this;
        }

        public virtual CampoAlteracaoRapidaFactory SetarIsCampoListaReferencia(bool isCampoListaReferencia)
        {
            _isCampoListaReferencia = isCampoListaReferencia;
            return this;
        }

        public virtual CampoAlteracaoRapidaFactory SetarListaReferencias(IEnumerable<string> listaReferencias)
        {
            var listaReferenciaConvertido = listaReferencias.ToListEmptyWhenNull();
            // Select is deferred, so TryParseReferencia runs each time the stored sequence is
            // enumerated, not when this setter is called.
            _referencias = listaReferenciaConvertido.Select(id => HelperObjectId.TryParseReferencia(id));
            return this;
        }

        public virtual CampoAlteracaoRapidaFactory SetarIsCampoDecimal(bool isCampoDecimal)
        {
            _isCampoDecimal = isCampoDecimal;
            return this;
        }

        public virtual CampoAlteracaoRapidaFactory SetarValorDecimal(decimal valorDecimal)
        {
            _valorDecimal = valorDecimal;
            return this;
        }

        public virtual CampoAlteracaoRapidaFactory SetarIsCampoInteiro(bool isCampoInteiro)
        {
            _isCampoInteiro = isCampoInteiro;
            return this;
        }

        public virtual CampoAlteracaoRapidaFactory SetarValorInteiro(int valorInteiro)
        {
            _valorInteiro = valorInteiro;
            return this;
        }

        public virtual CampoAlteracaoRapidaFactory SetarValorJuro(IJuro juro)
        {
            _juro = juro;
            return this;
        }

        public virtual CampoAlteracaoRapidaFactory SetarValorMulta(Multa multa)
        {
            _multa = multa;
            return this;
        }

        public virtual CampoAlteracaoRapidaFactory SetarIsCampoBool(bool iscampoBool)
        {
            _iscampoBool = iscampoBool;
            return this;
        }

        public virtual CampoAlteracaoRapidaFactory SetarValorBool(bool valorBool)
        {
            _valorBool = valorBool;
            return this;
        }

        /// <summary>
        /// Example: with SetarIsCampoTexto(true) and SetarIsCampoDecimal(true) both called, the
        /// text branch comes first and a CampoAlteracaoRapidaTexto is returned.
        /// </summary>
        public virtual CampoAlteracaoRapida Criar()
        {
            if (_isCampoTexto)
            {
                return new CampoAlteracaoRapidaTexto(_campoAlteracaoRapida, _informacao);
            }

            if (_isCampoReferencia)
            {
                return new CampoAlteracaoRapidaReferencia(_campoAlteracaoRapida, _referencia);
            }

            if (_isCampoCodigoDescricao)
            {
                return new CampoAlteracaoRapidaCodigoDescricao(_campoAlteracaoRapida, _codigo, _descricao);
            }

            if (_isCampoListaReferencia)
            {
                return new CampoAlteracaoRapidaListaReferencia(_campoAlteracaoRapida, _referencias);
            }

            if (_isCampoDecimal)
            {
                return new CampoAlteracaoRapidaDecimal(_campoAlteracaoRapida, _valorDecimal);
            }

            if (_isCampoInteiro)
            {
                return new CampoAlteracaoRapidaInteiro(_campoAlteracaoRapida, _valorInteiro);
            }

            if (_iscampoBool)
            {
                return new CampoAlteracaoRapidaBoolean(_campoAlteracaoRapida, _valorBool);
            }

            // Juro and multa have no flag; they are chosen by being non-null, and only after every
            // boolean flag above is false.
            if (_juro.IsNotNull())
            {
                return new CampoAlteracaoRapidaJuro(_campoAlteracaoRapida, _juro);
            }

            if (_multa.IsNotNull())
            {
                return new CampoAlteracaoRapidaMulta(_campoAlteracaoRapida, _multa);
            }

            // Reached when no flag is true and neither juro nor multa was set, such as on a fresh
            // builder.
            throw new System.IndexOutOfRangeException();
        }
    }
}
