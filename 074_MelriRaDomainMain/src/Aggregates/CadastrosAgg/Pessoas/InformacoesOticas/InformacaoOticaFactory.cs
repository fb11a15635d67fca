/*
 * Collects, one setter call at a time, every value needed to build an InformacaoOtica, then passes
 * them all to its constructor in Criar. Each Setar method stores its argument in a private field
 * and returns the same factory, so calls can be chained in any order before Criar. Two setters
 * turn a text reference into an ObjectId through HelperObjectId before storing it, while the
 * others keep what they receive. Nothing is validated here: a field never set reaches the
 * constructor with its type's default. Fields survive Criar, so one instance can build several
 * objects sharing values.
 */
using MelriRa.Domain.Core;
using System;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.MateriaisAro;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.FormatosAro;
using MongoDB.Bson;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.InformacoesOticas
{
    public class InformacaoOticaFactory
    {
        /// <summary>
        /// Unset dates reach the constructor as default(DateTime), that is DateTime.MinValue, since
        /// nothing requires SetarDataEmissao or SetarDataEntrada to be called.
        /// </summary>
        private DateTime _dataEmissao;
        private DateTime _dataEntrada;
        /// <summary>
        /// The four prescriptions are split by distance (Perto, Longe) and by side (Esquerdo,
        /// Direito), each with its own setter and constructor argument, and a null passed to a
        /// setter is stored unchanged.
        /// </summary>
        private InformacaoOticaPerto _informacaoOticaPertoEsquerdo;
        private InformacaoOticaLonge _informacaoOticaLongeEsquerdo;
        private InformacaoOticaPerto _informacaoOticaPertoDireito;
        private InformacaoOticaLonge _informacaoOticaLongeDireito;
        private ArmacaoOtica _armacao;
        /// <summary>
        /// Text fields start as null and are handed to the constructor exactly as set, including
        /// null or empty strings.
        /// </summary>
        private string _laboratorio;
        private string _armacaoDescricao;
        private string _produtoServicoEmpresaReferenciaArmacao;
        private string _observacaoPerto;
        private string _observacaoLonge;
        private string _descricaoLenteEsquerda;
        private string _descricaoLenteDireita;
        private string _produtoServicoEmpresaReferenciaLenteEsquerda;
        private string _produtoServicoEmpresaReferenciaLenteDireita;
        private string _objetoLenteEsquerdaDescricao;
        private string _objetoLenteEsquerdaReferencia;
        private string _objetoLenteDireitaReferencia;
        private string _objetoLenteDireitaDescricao;
        private string _objetoArmacaoDescricao;
        private string _objetoArmacaoReferencia;
        private string _tiposTratamento;
        private MaterialAro _materialAro;
        private FormatoAro _formatoAro;
        /// <summary>
        /// ObjectId is a struct, so if the matching setter is never called these two fields hold
        /// ObjectId's default value rather than null.
        /// </summary>
        private ObjectId _prescritorReferencia;
        private string _numeroDavOsGerado;
        private ObjectId _davOsGeradoReferencia;

        /// <summary>
        /// Like every setter below, this overwrites any previous value, so only the last call
        /// counts, and it returns this so calls can be chained.
        /// </summary>
        public virtual InformacaoOticaFactory SetarDataEmissao(DateTime dataEmissao)
        {
            _dataEmissao = dataEmissao;
            return this;
        }

        public virtual InformacaoOticaFactory SetarDataEntrada(DateTime dataEntrada)
        {
            _dataEntrada = dataEntrada;
            return this;
        }

        public virtual InformacaoOticaFactory SetarInformacaoOticaPertoEsquerdo(InformacaoOticaPerto pertoEsquerdo)
        {
            _informacaoOticaPertoEsquerdo = pertoEsquerdo;
            return this;
        }

        public virtual InformacaoOticaFactory SetarInformacaoOticaLongeEsquerdo(InformacaoOticaLonge longeEsquerdo)
        {
            _informacaoOticaLongeEsquerdo = longeEsquerdo;
            return this;
        }

        public virtual InformacaoOticaFactory SetarInformacaoOticaPertoDireito(InformacaoOticaPerto pertoDireito)
        {
            _informacaoOticaPertoDireito = pertoDireito;
            return this;
        }

        public virtual InformacaoOticaFactory SetarInformacaoOticaLongeDireito(InformacaoOticaLonge longeDireito)
        {
            _informacaoOticaLongeDireito = longeDireito;
            return this;
        }

        public virtual InformacaoOticaFactory SetarArmacaoOtica(ArmacaoOtica armacao)
        {
            _armacao = armacao;
            return this;
        }

        public virtual InformacaoOticaFactory SetarLaboratorio(string laboratorio)
        {
            _laboratorio = laboratorio;
            return this;
        }

        public virtual InformacaoOticaFactory SetarArmacaoDescricao(string armacaoDescricao)
        {
            _armacaoDescricao = armacaoDescricao;
            return this;
        }

        public virtual InformacaoOticaFactory SetarProdutoServicoEmpresaReferenciaArmacao(string produtoServicoEmpresaReferenciaArmacao)
        {
            _produtoServicoEmpresaReferenciaArmacao = produtoServicoEmpresaReferenciaArmacao;
            return this;
        }

        public virtual InformacaoOticaFactory SetarObservacaoPerto(string observacaoPerto)
        {
            _observacaoPerto = observacaoPerto;
            return this;
        }

        public virtual InformacaoOticaFactory SetarObservacaoLonge(string observacaoLonge)
        {
            _observacaoLonge = observacaoLonge;
            return this;
        }

        public virtual InformacaoOticaFactory SetarDescricaoLenteEsquerda(string descricaoLenteEsquerda)
        {
            _descricaoLenteEsquerda = descricaoLenteEsquerda;
            return this;
        }

        public virtual InformacaoOticaFactory SetarDescricaoLenteDireita(string descricaoLenteDireita)
        {
            _descricaoLenteDireita = descricaoLenteDireita;
            return this;
        }

        /// <summary>
        /// Lens values come in left and right pairs; calling the Esquerda setter with the right
        /// lens's data sends it to the left-lens constructor argument with no check.
        /// </summary>
        public virtual InformacaoOticaFactory SetarProdutoServicoEmpresaReferenciaLenteEsquerda(string produtoServicoEmpresaReferenciaLenteEsquerda)
        {
            _produtoServicoEmpresaReferenciaLenteEsquerda = produtoServicoEmpresaReferenciaLenteEsquerda;
            return this;
        }

        public virtual InformacaoOticaFactory SetarProdutoServicoEmpresaReferenciaLenteDireita(string produtoServicoEmpresaReferenciaLenteDireita)
        {
            _produtoServicoEmpresaReferenciaLenteDireita = produtoServicoEmpresaReferenciaLenteDireita;
            return this;
        }

        public virtual InformacaoOticaFactory SetarObjetoLenteEsquerdaDescricao(string objetoLenteEsquerdaDescricao)
        {
            _objetoLenteEsquerdaDescricao = objetoLenteEsquerdaDescricao;
            return this;
        }

        public virtual InformacaoOticaFactory SetarObjetoLenteEsquerdaReferencia(string objetoLenteEsquerdaReferencia)
        {
            _objetoLenteEsquerdaReferencia = objetoLenteEsquerdaReferencia;
            return this;
        }

        public virtual InformacaoOticaFactory SetarObjetoLenteDireitaReferencia(string objetoLenteDireitaReferencia)
        {
            _objetoLenteDireitaReferencia = objetoLenteDireitaReferencia;
            return this;
        }

        public virtual InformacaoOticaFactory SetarObjetoLenteDireitaDescricao(string objetoLenteDireitaDescricao)
        {
            _objetoLenteDireitaDescricao = objetoLenteDireitaDescricao;
            return this;
        }

        public virtual InformacaoOticaFactory SetarObjetoArmacaoDescricao(string objetoArmacaoDescricao)
        {
            _objetoArmacaoDescricao = objetoArmacaoDescricao;
            return this;
        }

        public virtual InformacaoOticaFactory SetarObjetoArmacaoReferencia(string objetoArmacaoReferencia)
        {
            _objetoArmacaoReferencia = objetoArmacaoReferencia;
            return this;
        }

        public virtual InformacaoOticaFactory SetarTiposTratamento(string tiposTratamento)
        {
            _tiposTratamento = tiposTratamento;
            return this;
        }

        public virtual InformacaoOticaFactory SetarMaterialAro(MaterialAro materialAro)
        {
            _materialAro = materialAro;
            return this;
        }

        public virtual InformacaoOticaFactory SetarFormatoAro(FormatoAro formatoAro)
        {
            _formatoAro = formatoAro;
            return this;
        }

        /// <summary>
        /// Unlike the plain setters, the text goes through HelperObjectId.TryParseReferencia and
        /// only the resulting ObjectId is kept; the original string is not stored in the factory.
        /// </summary>
        public virtual InformacaoOticaFactory SetarPrescritorReferencia(string prescritorReferencia)
        {
            _prescritorReferencia = HelperObjectId.TryParseReferencia(prescritorReferencia);
            return this;
        }

        public virtual InformacaoOticaFactory SetarNumeroDavOsGerado(string numeroDavOsGerado)
        {
            _numeroDavOsGerado = numeroDavOsGerado;
            return this;
        }

        /// <summary>
        /// Uses the same conversion as SetarPrescritorReferencia; the number from
        /// SetarNumeroDavOsGerado is kept separately as plain text, and the two are never compared
        /// here.
        /// </summary>
        public virtual InformacaoOticaFactory SetarDavOsGeradoReferencia(string davOsGeradoReferencia)
        {
            _davOsGeradoReferencia = HelperObjectId.TryParseReferencia(davOsGeradoReferencia);
            return this;
        }

        /// <summary>
        /// Builds a new InformacaoOtica from the current field values without validating or
        /// clearing them; a second call gives another object with the same values unless setters
        /// ran in between.
        /// </summary>
        public virtual InformacaoOtica Criar()
        {
            // Arguments are positional, and in places their order differs from the field order:
            // lens descriptions and company references alternate by side, and the right lens
            // object description comes before its reference, so any edit here must follow the
            // InformacaoOtica constructor signature.
            return new InformacaoOtica(
                _dataEmissao,
                _dataEntrada,
                _informacaoOticaPertoEsquerdo,
                _informacaoOticaLongeEsquerdo,
                _informacaoOticaPertoDireito,
                _informacaoOticaLongeDireito,
                _armacao,
                _laboratorio,
                _armacaoDescricao,
                _produtoServicoEmpresaReferenciaArmacao,
                _observacaoPerto,
                _observacaoLonge,
                _descricaoLenteEsquerda,
                _produtoServicoEmpresaReferenciaLenteEsquerda,
                _descricaoLenteDireita,
                _produtoServicoEmpresaReferenciaLenteDireita,
                _objetoLenteEsquerdaDescricao,
                _objetoLenteEsquerdaReferencia,
                _objetoLenteDireitaDescricao,
                _objetoLenteDireitaReferencia,
                _objetoArmacaoDescricao,
                _objetoArmacaoReferencia,
                _tiposTratamento,
                _materialAro,
                _formatoAro,
                _prescritorReferencia,
                _numeroDavOsGerado,
                _davOsGeradoReferencia);
        }
    }
}
