/*
 * Holds one payment entry of a manifest as a data contract: the responsible party and document,
 * contract value, installments, components, bank and Pix details, and trip counts. Its string and
 * collection members are backed by fields set to string.Empty or to empty sequences. A freshly
 * built instance therefore yields no null from them until a setter assigns one. Every member is
 * virtual, so subclasses such as PagamentoMdfeDtoNull can override any of them.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace MelriRa.Application.Main.Dto.ManifestosEletronicoDocumentoFiscal
{
    /// <summary>
    /// KnownType lets DataContractSerializer accept a PagamentoMdfeDtoNull wherever a
    /// PagamentoMdfeDto is declared; without it, serializing that subclass through this type fails.
    /// </summary>
    [KnownType(typeof(PagamentoMdfeDtoNull))]
    public class PagamentoMdfeDto
    {
        #region Propriedades

        private string _responsavel = string.Empty;
        private string _documento = string.Empty;
        private IEnumerable<ParcelaPagamentoMdfeDto> _parcelas = Enumerable.Empty<ParcelaPagamentoMdfeDto>();
        private IEnumerable<ComponentePagamentoMdfeDto> _componentes = Enumerable.Empty<ComponentePagamentoMdfeDto>();

        public virtual bool AVista { get; set; }

        public virtual string Responsavel 
        {
            get { return _responsavel; }
            set { _responsavel = value; }
        }

        public virtual string Documento 
        {
            get { return _documento; }
            set { _documento = value; }
        }

        public virtual bool Estrangeiro { get; set; }

        public virtual decimal ValorContrato { get; set; }

        /// <summary>
        /// The setter keeps the reference it is given, so later changes to a mutable collection
        /// passed in show through Parcelas; Componentes behaves the same.
        /// </summary>
        public virtual IEnumerable<ParcelaPagamentoMdfeDto> Parcelas 
        {
            get { return _parcelas; }
            set { _parcelas = value; }
        }

        public virtual IEnumerable<ComponentePagamentoMdfeDto> Componentes 
        {
            get { return _componentes; }
            set { _componentes = value; }
        }

        public virtual int CodigoBanco { get; set; }

        private string _agencia = string.Empty;

        public virtual string Agencia 
        {
            get { return _agencia; }
            set { _agencia = value; }
        }

        private string _cnpjIpef = string.Empty;

        public virtual string CnpjIPEF 
        {
            get { return _cnpjIpef; }
            set { _cnpjIpef = value; }
        }

        public virtual int QuantidadeViagens { get; set; }
        
        public virtual int NumeroReferenciaViagem { get; set; }

        public virtual bool IsEvento { get; set; }

        /// <summary>
        /// Derived from AVista on each read, true gives "Sim" and false gives "Não"; it has no
        /// setter.
        /// </summary>
        public virtual string AVistaToText => AVista ? "Sim" : "Não";


        private string _identificadorMeioPagamento = string.Empty;
        public virtual string IdentificadorMeioPagamento
        {
            get { return _identificadorMeioPagamento; }
            set { _identificadorMeioPagamento = value; }
        }

        private string _chavePix = string.Empty;
        public virtual string ChavePix
        {
            get { return _chavePix; }
            set { _chavePix = value; }
        }

        private string _identificadorPix = string.Empty;
        public virtual string IdentificadorPix
        {
            get { return _identificadorPix; }
            set { _identificadorPix = value; }
        }
        #endregion
    }
}
