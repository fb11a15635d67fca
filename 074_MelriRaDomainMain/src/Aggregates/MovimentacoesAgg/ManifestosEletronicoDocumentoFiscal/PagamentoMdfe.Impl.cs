/*
 * Holds the payment's state and the two ways to get an instance. Criar returns an empty one, and
 * Build returns a copy of the current values, which is what the Com setters hand back.
 */
using System.Collections.Generic;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal
{
    public partial class PagamentoMdfe
    {		
        /// <summary>
        /// The setters are protected, so outside code changes values only through the Com methods,
        /// each of which also yields a copy.
        /// </summary>
        public virtual bool AVista { get; protected set; }
		
        public virtual string Responsavel { get; protected set; }
		
        public virtual string Documento { get; protected set; }
		
        public virtual bool Estrangeiro { get; protected set; }
		
        public virtual decimal ValorContrato { get; protected set; }
		
        public virtual IEnumerable<ParcelaPagamentoMdfe> Parcelas { get; protected set; }
		
        public virtual IEnumerable<ComponentePagamentoMdfe> Componentes { get; protected set; }
		
        public virtual int CodigoBanco { get; protected set; }
		
        public virtual string Agencia { get; protected set; }

        public virtual string IdentificadorMeioPagamento { get; protected set; }

        public virtual string ChavePix { get; protected set; }

        public virtual string IdentificadorPix { get; protected set; }

        public virtual string CnpjIPEF { get; protected set; }
		
        public virtual int QuantidadeViagens { get; protected set; }
		
        public virtual int NumeroReferenciaViagem { get; protected set; }
		
        public virtual bool IsEvento { get; protected set; }
		
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual PagamentoMdfe Build()
        {
            // The arguments follow the constructor's order, not the declaration order above: here
            // CnpjIPEF and the two trip counts come before IdentificadorMeioPagamento.
            return new PagamentoMdfe(AVista,
             Responsavel ,
             Documento ,
             Estrangeiro ,
             ValorContrato ,
             Parcelas,
             Componentes,
             CodigoBanco ,
             Agencia ,
             CnpjIPEF ,
             QuantidadeViagens ,
             NumeroReferenciaViagem ,
             IsEvento,
             IdentificadorMeioPagamento,
             ChavePix,
             IdentificadorPix);
        }
		
        /// <summary>
        /// Starts from defaults: false for the flags, zero for ValorContrato and the ints, and null
        /// for the strings and both sequences. A chain such as Criar().ComAVista(true) therefore
        /// returns a copy with only AVista set.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		public static PagamentoMdfe Criar()
        {
            return new PagamentoMdfe();
        }
    }
}
