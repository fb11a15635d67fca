/*
 * Declares the two private constructors of PagamentoMdfe, so instances can only come from Criar or
 * from Build inside the class.
 */
using System.Collections;
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting;

namespace MelriRa.Domain.Main.Aggregates.MovimentacoesAgg.ManifestosEletronicoDocumentoFiscal
{
    public partial class PagamentoMdfe
    {
		/// <summary>
		/// Used by Criar. It runs Creating, which the full constructor does not call, so copies
		/// made by Build skip that step.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private PagamentoMdfe()
		{
            this.Creating();
        }
		
		/// <summary>
		/// The parameters are positional and several share a type (seven strings, three ints, three
		/// bools), so Build must pass them in exactly this order. Swapping quantidadeViagens and
		/// numeroReferenciaViagem would still compile and silently swap the values.
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private PagamentoMdfe(
        bool avista,
        string responsavel,
        string documento,
        bool estrangeiro,
        decimal valorcontrato,
        IEnumerable<ParcelaPagamentoMdfe> parcelas,
        IEnumerable<ComponentePagamentoMdfe> componentes,
        int codigobanco,
        string agencia,
        string cnpjipef,
        int quantidadeViagens,
        int numeroReferenciaViagem,
        bool isEvento,
        string identificadorMeioPagamento,
        string chavePix,
        string identificadorPix)
		{
            AVista = avista;
            Responsavel = responsavel;
            Documento = documento;
            Estrangeiro = estrangeiro;
            ValorContrato = valorcontrato;
            Parcelas = parcelas;
            Componentes = componentes;
            CodigoBanco = codigobanco;
            Agencia = agencia;
            CnpjIPEF = cnpjipef;
            QuantidadeViagens = quantidadeViagens;
            NumeroReferenciaViagem = numeroReferenciaViagem;
            IsEvento = isEvento;
            IdentificadorMeioPagamento = identificadorMeioPagamento;
            ChavePix = chavePix;
            IdentificadorPix = identificadorPix;
        }
		
    }
}
