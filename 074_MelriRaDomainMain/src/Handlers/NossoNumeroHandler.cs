/*
 * Fills in the NossoNumero of a receivable boleto installment just before installments are added,
 * but only when it is still empty. A sequence value is first drawn from the repository for the
 * installment's AgenciaBoleto. Then either both identifier fields are set to "0" for a "DePagar"
 * transmission type, or the identifier is generated from that sequence value.
 */
using MelriRa.Domain.Core.Events;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.Contas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas;
using MelriRa.Domain.Main.Aggregates.FinanceirosAgg.PagamentosRecebimentos.Parcelas.Recebimentos;
using MelriRa.Domain.Main.Events.FinanceirosEv;
using MelriRa.Infrastructure.Crosscutting.Attribute;
using MelriRa.Infrastructure.Crosscutting.Model;

namespace MelriRa.Domain.Main.Handlers
{
	[DoNotVirtualize]
	public class NossoNumeroHandler : IDomainEventHandler<AntesDeAdicionarParcelasDomainEvent>
	{
		readonly ISequenciaNossoNumeroRepositoryWrite _sequenciaNossoNumeroRepositoryWrite;

		public NossoNumeroHandler( 
			ISequenciaNossoNumeroRepositoryWrite sequenciaNossoNumeroRepositoryWrite )
		{
			_sequenciaNossoNumeroRepositoryWrite = sequenciaNossoNumeroRepositoryWrite;
		}

		public void Handle( AntesDeAdicionarParcelasDomainEvent domainEvent )
		{
			if( string.IsNullOrEmpty( domainEvent.ParcelaRecebimentoBoleto.NossoNumero ) )
			{
				long sequenciaNossoNumero = _sequenciaNossoNumeroRepositoryWrite.Proximo( domainEvent.ParcelaRecebimentoBoleto.AgenciaBoleto, 1 );
				var agenciaBoleto = domainEvent.ParcelaRecebimentoBoleto.Conta as AgenciaBoleto;
				// If Conta is not an AgenciaBoleto, or has no TipoTransmissao, the comparison sees
				// null and control falls through to GerarNossoNumero.
				if( agenciaBoleto?.TipoTransmissao?.Descricao == "DePagar" )
				{
					domainEvent.ParcelaRecebimentoBoleto.SetarNossoNumeroNossoNumeroFormatado( "0", "0" );
					return;
				}
				domainEvent.ParcelaRecebimentoBoleto.GerarNossoNumero( sequenciaNossoNumero );
			}
		}
	}
}
