using MelriRa.Domain.Core;
using MongoDB.Bson;
using System;

namespace MelriRa.Domain.Main.Aggregates.CadastrosAgg.DePagar
{
    /// <summary>
    /// Factory do agregado DePagarRetorno.
    /// </summary>
    public class DePagarRetornoFactory : FactoryEntityBase<DePagarRetornoFactory>
    {
        /// <summary>
        /// Every field starts at its type default, so an unset string stays null, an unset date
        /// stays DateTime.MinValue (making PossuiDataPagamento false), Processado false and
        /// Tentativas 0.
        /// </summary>
        private ObjectId _empresaReferencia;
        private string _idDePagar;
        private string _status;
        private string _valor;
        private string _valorPago;
        /// <summary>
        /// Stored as given; no time zone conversion happens here, so the caller decides whether
        /// this is local or UTC.
        /// </summary>
        private DateTime _dataPagamento;
        private string _nossoNumero;
        private string _nossoNumeroFormatado;
        private string _seuNumero;
        private string _erro;
        private string _payload;
        private DateTime _dataRecebimento;
        /// <summary>
        /// Setting this to true builds a notice already processed without recording
        /// DataProcessamento, unless SetarDataProcessamento is also called.
        /// </summary>
        private bool _processado;
        /// <summary>
        /// Lets a notice be rebuilt with an earlier attempt count; RegistrarFalha later adds one to
        /// whatever value is set here.
        /// </summary>
        private int _tentativas;
        /// <summary>
        /// Holds either the last error or, after MarcarProcessado, its observation, so the same
        /// field is used for both outcomes.
        /// </summary>
        private string _ultimoErro;
        private DateTime _dataProcessamento;

        #region [ Methods ]

        /// <summary>
        /// Seta a propriedade EmpresaReferencia do agregado.
        /// </summary>
        /// <param name="empresaReferencia">Valor da propriedade</param>
        public virtual DePagarRetornoFactory SetarEmpresaReferencia(ObjectId empresaReferencia)
        {
            // Each setter stores the value and returns the same factory so calls can be chained;
            // calling a setter twice keeps only the last value.
            this._empresaReferencia = empresaReferencia;
            return this;
        }

        /// <summary>
        /// Seta a propriedade IdDePagar do agregado.
        /// </summary>
        /// <param name="idDePagar">Valor da propriedade</param>
        public virtual DePagarRetornoFactory SetarIdDePagar(string idDePagar)
        {
            this._idDePagar = idDePagar;
            return this;
        }

        /// <summary>
        /// Seta a propriedade Status do agregado.
        /// </summary>
        /// <param name="status">Valor da propriedade</param>
        public virtual DePagarRetornoFactory SetarStatus(string status)
        {
            this._status = status;
            return this;
        }

        /// <summary>
        /// Seta a propriedade Valor do agregado.
        /// </summary>
        /// <param name="valor">Valor da propriedade</param>
        public virtual DePagarRetornoFactory SetarValor(string valor)
        {
            this._valor = valor;
            return this;
        }

        /// <summary>
        /// Seta a propriedade ValorPago do agregado.
        /// </summary>
        /// <param name="valorPago">Valor da propriedade</param>
        public virtual DePagarRetornoFactory SetarValorPago(string valorPago)
        {
            this._valorPago = valorPago;
            return this;
        }

        /// <summary>
        /// Seta a propriedade DataPagamento do agregado.
        /// </summary>
        /// <param name="dataPagamento">Valor da propriedade</param>
        public virtual DePagarRetornoFactory SetarDataPagamento(DateTime dataPagamento)
        {
            this._dataPagamento = dataPagamento;
            return this;
        }

        /// <summary>
        /// Seta a propriedade NossoNumero do agregado.
        /// </summary>
        /// <param name="nossoNumero">Valor da propriedade</param>
        public virtual DePagarRetornoFactory SetarNossoNumero(string nossoNumero)
        {
            this._nossoNumero = nossoNumero;
            return this;
        }

        /// <summary>
        /// Seta a propriedade NossoNumeroFormatado do agregado.
        /// </summary>
        /// <param name="nossoNumeroFormatado">Valor da propriedade</param>
        public virtual DePagarRetornoFactory SetarNossoNumeroFormatado(string nossoNumeroFormatado)
        {
            this._nossoNumeroFormatado = nossoNumeroFormatado;
            return this;
        }

        /// <summary>
        /// Seta a propriedade SeuNumero do agregado.
        /// </summary>
        /// <param name="seuNumero">Valor da propriedade</param>
        public virtual DePagarRetornoFactory SetarSeuNumero(string seuNumero)
        {
            this._seuNumero = seuNumero;
            return this;
        }

        /// <summary>
        /// Seta a propriedade Erro do agregado.
        /// </summary>
        /// <param name="erro">Valor da propriedade</param>
        public virtual DePagarRetornoFactory SetarErro(string erro)
        {
            this._erro = erro;
            return this;
        }

        /// <summary>
        /// Seta a propriedade Payload do agregado.
        /// </summary>
        /// <param name="payload">Valor da propriedade</param>
        public virtual DePagarRetornoFactory SetarPayload(string payload)
        {
            // The raw received message is kept as a string, unparsed, so it can be inspected or
            // reprocessed later.
            this._payload = payload;
            return this;
        }

        /// <summary>
        /// Seta a propriedade DataRecebimento do agregado.
        /// </summary>
        /// <param name="dataRecebimento">Valor da propriedade</param>
        public virtual DePagarRetornoFactory SetarDataRecebimento(DateTime dataRecebimento)
        {
            this._dataRecebimento = dataRecebimento;
            return this;
        }

        /// <summary>
        /// Seta a propriedade Processado do agregado.
        /// </summary>
        /// <param name="processado">Valor da propriedade</param>
        public virtual DePagarRetornoFactory SetarProcessado(bool processado)
        {
            this._processado = processado;
            return this;
        }

        /// <summary>
        /// Seta a propriedade Tentativas do agregado.
        /// </summary>
        /// <param name="tentativas">Valor da propriedade</param>
        public virtual DePagarRetornoFactory SetarTentativas(int tentativas)
        {
            this._tentativas = tentativas;
            return this;
        }

        /// <summary>
        /// Seta a propriedade UltimoErro do agregado.
        /// </summary>
        /// <param name="ultimoErro">Valor da propriedade</param>
        public virtual DePagarRetornoFactory SetarUltimoErro(string ultimoErro)
        {
            this._ultimoErro = ultimoErro;
            return this;
        }

        /// <summary>
        /// Seta a propriedade DataProcessamento do agregado.
        /// </summary>
        /// <param name="dataProcessamento">Valor da propriedade</param>
        public virtual DePagarRetornoFactory SetarDataProcessamento(DateTime dataProcessamento)
        {
            this._dataProcessamento = dataProcessamento;
            return this;
        }

        /// <summary>
        /// Cria um novo DePagarRetorno com as propriedades informadas.
        /// </summary>
        public virtual DePagarRetorno Criar()
        {
            // Arguments follow the constructor's parameter order exactly; several neighbours share
            // the string type, so swapping two of them compiles but stores values in the wrong
            // fields.
            return new DePagarRetorno(
                this._empresaReferencia,
                this._idDePagar,
                this._status,
                this._valor,
                this._valorPago,
                this._dataPagamento,
                this._nossoNumero,
                this._nossoNumeroFormatado,
                this._seuNumero,
                this._erro,
                this._payload,
                this._dataRecebimento,
                this._processado,
                this._tentativas,
                this._ultimoErro,
                this._dataProcessamento,
                this.Ativo,
                this.Versao,
                this.Id);
        }

        #endregion
    }
}
