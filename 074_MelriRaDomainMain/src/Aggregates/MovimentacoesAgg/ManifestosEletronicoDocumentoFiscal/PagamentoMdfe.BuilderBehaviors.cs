/*
 * Supplies fluent setters for a PagamentoMdfe payment. Each Com method writes one property on the
 * instance it is called on, then calls Build, which copies all sixteen properties into a new
 * object through the private full constructor. The caller gets that copy back, so in a chained
 * call such as Criar().ComAVista(true).ComValorContrato(1500m) every earlier value carries
 * forward. The object the call started from also keeps the change. Because the methods and Build
 * are virtual, a subclass can change how a step or the copy works.
 */
using System.Collections;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal
{
    public partial class PagamentoMdfe
    {
		/// <summary>
		/// The receiver is changed before Build runs, so both the returned copy and the receiver
		/// hold the new AVista value. Code that still holds the receiver sees the change too.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual PagamentoMdfe ComAVista(bool avista)
        {
            AVista = avista;
            return Build();
        }
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual PagamentoMdfe ComResponsavel(string responsavel)
        {
            Responsavel = responsavel;
            return Build();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual PagamentoMdfe ComDocumento(string documento)
        {
            Documento = documento;
            return Build();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual PagamentoMdfe ComEstrangeiro(bool estrangeiro)
        {
            Estrangeiro = estrangeiro;
            return Build();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual PagamentoMdfe ComValorContrato(decimal valorcontrato)
        {
            ValorContrato = valorcontrato;
            return Build();
        }

        /// <summary>
        /// Only the reference is stored, so the copy from Build and this instance share the same
        /// sequence. A later change to the underlying collection shows through both, and null is
        /// stored without a check.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual PagamentoMdfe ComParcelas(IEnumerable<ParcelaPagamentoMdfe> parcelas)
        {
            Parcelas = parcelas;
            return Build();
        }

        /// <summary>
        /// As with Parcelas, the given sequence is kept by reference and passed unchanged into the
        /// copy.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual PagamentoMdfe ComComponentes(IEnumerable<ComponentePagamentoMdfe> componentes)
        {
            Componentes = componentes;
            return Build();
        }
		
		/// <summary>
		/// No range check is made on the bank code; any int, including zero or a negative number,
		/// is copied as given.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual PagamentoMdfe ComCodigoBanco(int codigobanco)
        {
            CodigoBanco = codigobanco;
            return Build();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual PagamentoMdfe ComAgencia(string agencia)
        {
            Agencia = agencia;
            return Build();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual PagamentoMdfe ComCnpjIPEF(string cnpjipef)
        {
            CnpjIPEF = cnpjipef;
            return Build();
        }
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual PagamentoMdfe ComQuantidadeViagens(int quantidadeViagens)
        {
            QuantidadeViagens = quantidadeViagens;
            return Build();
        }
		
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual PagamentoMdfe ComNumeroReferenciaViagem(int numeroReferenciaViagem)
        {
            NumeroReferenciaViagem = numeroReferenciaViagem;
            return Build();
        }
		
		/// <summary>
		/// IsEvento is carried into the copy like every other property, and nothing in these
		/// setters reacts to its value.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual PagamentoMdfe ComEvento(bool isEvento)
        {
            IsEvento = isEvento;
            return Build();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual PagamentoMdfe ComIdentificadorMeioPagamento(string identificadorMeioPagamento)
        {
            IdentificadorMeioPagamento = identificadorMeioPagamento;
            return Build();
        }

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual PagamentoMdfe ComChavePix(string chavePix)
        {
            ChavePix = chavePix;
            return Build();
        }

        /// <summary>
        /// Strings such as this one are copied as given, with no trimming or format check, so a
        /// null or empty Pix identifier reaches the copy unchanged.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual PagamentoMdfe ComIdentificadorPix(string identificadorPix)
        {
            IdentificadorPix = identificadorPix;
            return Build();
        }
    }
}
