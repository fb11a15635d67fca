/*
 * Collects the options for a Sintegra fiscal file through chained setter calls and turns them into
 * a ParametrosArquivoSintegra in Criar. Each Setar method overwrites one private field and returns
 * the same factory, so callers can chain any subset of setters in any order, and the last call for
 * a field wins. Criar reads every field at that moment, together with the inherited Id, and passes
 * them by position to the constructor. A field whose setter was never called reaches the
 * constructor with its type's default value.
 */
namespace MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ArquivosFiscais {
    using System;
    using MoreLinq;
    using MongoDB.Bson;
    using Infrastructure.Crosscutting.Sintegra.Types;
    using Infrastructure.Crosscutting.Enum;
    using Infrastructure.Crosscutting.ValueObject.CadastrosVO.UFs;
    using MelriRa.Domain.Core;
    /// <summary>
    /// Instances are mutable, and Criar does not clear them. A factory reused for a second Criar
    /// call carries over every value from the first one unless that value is set again.
    /// </summary>
    public class ParametrosArquivoSintegraFactory : EntityBaseFactory<ParametrosArquivoSintegraFactory> {

        /// <summary>
        /// Holds whatever HelperObjectId.TryParseReferencia returned for the last string given to
        /// SetarEmpresaReferencia. If that setter is never called, it stays default(ObjectId).
        /// </summary>
        private ObjectId _empresaReferencia;
        /// <summary>
        /// Enum fields such as this one start at the enum's zero value. Criar passes that zero on
        /// unchanged when the setter was skipped.
        /// </summary>
        private Finalidade _finalidadeArquivo;
        /// <summary>
        /// Every Boolean flag in this factory defaults to false, so an option whose setter is never
        /// called reaches the constructor switched off.
        /// </summary>
        private Boolean _escriturarRegistro60D;
        private Boolean _escriturarRegistro60R;
        private Boolean _escriturarRegistro60I;
        private Boolean _escriturarNotaFiscalConsumidor;
        private Boolean _escriturarExportacaoRegistro85E86;
        private Boolean _escriturarRegistro51;
        private Boolean _escriturarRegistro53;
        private Boolean _escriturarRegistro88Ean;
        private Boolean _gerarInventario;
        private ValorEscriturarInventario _valorEscriturarInventario;
        private Boolean _adicionarProdutosComEstoqueZeradoOuNegativo;
        private UF _uFArquivo;
        private Boolean _zerarValoresIcmsEntradas;
        private Boolean _escriturarReducaoComoIsentoNaoTributado;
        private Boolean _gerarValorTotalDiarioComoIsentoNaoTributadoRegistro61;
        private Boolean _escriturarFcpNoRegistro54;
        private Boolean _escriturarPisCofinsNoRegistro54;
        /// <summary>
        /// Stored as free text with no check. It stays null until SetarTipoGeracaoArquivo is
        /// called, and whatever it holds goes straight to the constructor.
        /// </summary>
        private String _tipoGeracaoArquivo;
        /// <summary>
        /// Converts the text reference with HelperObjectId.TryParseReferencia and keeps only the
        /// result, not the string. What an unparseable string yields is decided by that helper.
        /// </summary>
        public virtual ParametrosArquivoSintegraFactory SetarEmpresaReferencia(String empresaReferencia) {
            this._empresaReferencia = HelperObjectId.TryParseReferencia(empresaReferencia);
            return this;
        }
        /// <summary>
        /// Calling this twice keeps only the second value, as with every other setter here.
        /// </summary>
        public virtual ParametrosArquivoSintegraFactory SetarFinalidadeArquivo(Finalidade finalidadeArquivo) {
            this._finalidadeArquivo = finalidadeArquivo;
            return this;
        }
        public virtual ParametrosArquivoSintegraFactory SetarEscriturarRegistro60D(Boolean escriturarRegistro60D) {
            this._escriturarRegistro60D = escriturarRegistro60D;
            return this;
        }
        public virtual ParametrosArquivoSintegraFactory SetarEscriturarRegistro60R(Boolean escriturarRegistro60R) {
            this._escriturarRegistro60R = escriturarRegistro60R;
            return this;
        }
        public virtual ParametrosArquivoSintegraFactory SetarEscriturarRegistro60I(Boolean escriturarRegistro60I) {
            this._escriturarRegistro60I = escriturarRegistro60I;
            return this;
        }
        public virtual ParametrosArquivoSintegraFactory SetarEscriturarNotaFiscalConsumidor(Boolean escriturarNotaFiscalConsumidor) {
            this._escriturarNotaFiscalConsumidor = escriturarNotaFiscalConsumidor;
            return this;
        }
        public virtual ParametrosArquivoSintegraFactory SetarEscriturarExportacaoRegistro85E86(Boolean escriturarExportacaoRegistro85E86) {
            this._escriturarExportacaoRegistro85E86 = escriturarExportacaoRegistro85E86;
            return this;
        }
        public virtual ParametrosArquivoSintegraFactory SetarEscriturarRegistro51(Boolean escriturarRegistro51) {
            this._escriturarRegistro51 = escriturarRegistro51;
            return this;
        }
        public virtual ParametrosArquivoSintegraFactory SetarEscriturarRegistro53(Boolean escriturarRegistro53) {
            this._escriturarRegistro53 = escriturarRegistro53;
            return this;
        }
        public virtual ParametrosArquivoSintegraFactory SetarEscriturarRegistro88Ean(Boolean escriturarRegistro88Ean) {
            this._escriturarRegistro88Ean = escriturarRegistro88Ean;
            return this;
        }
        public virtual ParametrosArquivoSintegraFactory SetarGerarInventario(Boolean gerarInventario) {
            this._gerarInventario = gerarInventario;
            return this;
        }
        public virtual ParametrosArquivoSintegraFactory SetarValorEscriturarInventario(ValorEscriturarInventario valorEscriturarInventario) {
            this._valorEscriturarInventario = valorEscriturarInventario;
            return this;
        }
        public virtual ParametrosArquivoSintegraFactory SetarAdicionarProdutosComEstoqueZeradoOuNegativo(Boolean adicionarProdutosComEstoqueZeradoOuNegativo) {
            this._adicionarProdutosComEstoqueZeradoOuNegativo = adicionarProdutosComEstoqueZeradoOuNegativo;
            return this;
        }
        public virtual ParametrosArquivoSintegraFactory SetarUFArquivo(UF uFArquivo) {
            this._uFArquivo = uFArquivo;
            return this;
        }
        public virtual ParametrosArquivoSintegraFactory SetarZerarValoresIcmsEntradas(Boolean zerarValoresIcmsEntradas) {
            this._zerarValoresIcmsEntradas = zerarValoresIcmsEntradas;
            return this;
        }
        public virtual ParametrosArquivoSintegraFactory SetarEscriturarReducaoComoIsentoNaoTributado(Boolean escriturarReducaoComoIsentoNaoTributado) {
            this._escriturarReducaoComoIsentoNaoTributado = escriturarReducaoComoIsentoNaoTributado;
            return this;
        }
        public virtual ParametrosArquivoSintegraFactory SetarGerarValorTotalDiarioComoIsentoNaoTributadoRegistro61(Boolean gerarValorTotalDiarioComoIsentoNaoTributadoRegistro61) {
            this._gerarValorTotalDiarioComoIsentoNaoTributadoRegistro61 = gerarValorTotalDiarioComoIsentoNaoTributadoRegistro61;
            return this;
        }
        public virtual ParametrosArquivoSintegraFactory SetarEscriturarFcpNoRegistro54(Boolean escriturarFcpNoRegistro54) {
            this._escriturarFcpNoRegistro54 = escriturarFcpNoRegistro54;
            return this;
        }
        public virtual ParametrosArquivoSintegraFactory SetarEscriturarPisCofinsNoRegistro54(Boolean escriturarPisCofinsNoRegistro54) {
            this._escriturarPisCofinsNoRegistro54 = escriturarPisCofinsNoRegistro54;
            return this;
        }
        public virtual ParametrosArquivoSintegraFactory SetarTipoGeracaoArquivo(String tipoGeracaoArquivo) {
            this._tipoGeracaoArquivo = tipoGeracaoArquivo;
            return this;
        }
        /// <summary>
        /// Builds a new ParametrosArquivoSintegra from the current field values and the inherited
        /// Id, with no validation and no reset of the factory. The twenty fields plus Id are passed
        /// by position, so a new field needs its argument placed where the constructor expects it.
        /// Swapping two neighbouring Booleans, such as _escriturarRegistro51 and
        /// _escriturarRegistro53, would still compile and silently exchange the two options.
        /// </summary>
        public virtual ParametrosArquivoSintegra Criar() {
            return new ParametrosArquivoSintegra(this._empresaReferencia, this._finalidadeArquivo, this._escriturarRegistro60D, this._escriturarRegistro60R, this._escriturarRegistro60I, this._escriturarNotaFiscalConsumidor, this._escriturarExportacaoRegistro85E86, this._escriturarRegistro51, this._escriturarRegistro53, this._escriturarRegistro88Ean, this._gerarInventario, this._valorEscriturarInventario, this._adicionarProdutosComEstoqueZeradoOuNegativo, this._uFArquivo, this._zerarValoresIcmsEntradas, this._escriturarReducaoComoIsentoNaoTributado, this._gerarValorTotalDiarioComoIsentoNaoTributadoRegistro61, this._escriturarFcpNoRegistro54, this._escriturarPisCofinsNoRegistro54, this._tipoGeracaoArquivo, this.Id);
        }
    }
}
