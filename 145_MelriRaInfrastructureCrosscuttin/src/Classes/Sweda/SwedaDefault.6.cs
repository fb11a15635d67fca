using System;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Ecf.Exceptions;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Sweda
{
	/// <summary>
	/// Classe para comunicação com ECFs Sweda
	/// </summary>
	/// <remarks>
	/// Obs.
	/// 1. Esta classe é o default para as implementações do BIBLIOTECAS.ECF.SWEDA.XXX
	/// </remarks>
	public partial class SwedaDefault :
		EcfDefault
	{
		/// <param name="tipo">Tipo de Tributação</param>
		/// <param name="percentual">Percentual da aliquota.</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void CadastrarAliquota(Tributacao tipo, decimal percentual)
		{
			int retorno = 0;

			base.CadastrarAliquota(tipo, percentual);

			//Programar totalizador parcial
			retorno = SwedaDeclaracoes.ECF_ProgramaAliquota(Convert.ToDecimal(percentual.ToString("N2")).ToString("N2").Replace(",", "").Replace(".", "").PadLeft(4, '0'), (tipo == Tributacao.ICMS) ? 0 : 1);
			TratarRetornoDoComando(retorno);
		}
		
		
		/// <summary>
		/// Cadastra um uma forma de pagamento
		/// </summary>
		/// <param name="permiteVinculado">
		///		<para>true: há a possibilidade de vinculo</para>
		///		<para>false: não há a possibilidade de vinculo</para>
		/// </param>
		/// <param name="descricao">Descrição da forma de pagamento</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void CadastrarEspeciePagamento(bool permiteVinculado, string descricao)
		{
			int retorno;
			
			//Ajusta o tamanho da descrição para maximo de 15 posições
			descricao = descricao.CopiarTexto(Sentido.Direita, 15);

			// The description is truncated before the base call, so the base and the device both
			// receive the same 15 characters.
			base.CadastrarEspeciePagamento(permiteVinculado, descricao);

			//Converte booleano para string
			string permiteStr = (permiteVinculado == true) ? "1" : "0";
			
			retorno = SwedaDeclaracoes.ECF_ProgramaFormaPagamentoMFD(descricao, permiteStr);
			TratarRetornoDoComando(retorno);
		}

		/// <param name="descricao">Descrição do totalizador não fiscal</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void CadastrarTotalizadorNaoFiscal(string descricao, bool entrada = true)
		{
			int retorno;

			//Ajusta o tamanho da descrição para ter no maximo 13 posições
			descricao = descricao.CopiarTexto(Sentido.Direita, 13);
			
			// The free index is picked after the base call, from the list as it stands then.
			base.CadastrarTotalizadorNaoFiscal(descricao, entrada);

			retorno = SwedaDeclaracoes.ECF_NomeiaTotalizadorNaoSujeitoIcms(RetornarProximoIndiceTotalizadorNaoFiscal(), descricao);
			TratarRetornoDoComando(retorno);
		}

		/// <summary>
		/// Seleciona o próximo indice que é usado para programar o totalizador não fiscal
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private int RetornarProximoIndiceTotalizadorNaoFiscal()
		{
			// A total without a description is not programmed. When every non-tax total is
			// already programmed or the list is empty, FirstOrDefault
			// on int yields 0, and index 0 is sent to the device.
			return TotalizadoresNaoFiscais.Where(t => string.IsNullOrWhiteSpace(t.Descricao)).Select(t => t.Id).FirstOrDefault();
		}
		
		/// <param name="descricao">Descrição do relatorio gerencial</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void CadastrarRelatorioGerencial(string descricao)
		{
			int retorno;

			if (string.IsNullOrEmpty(descricao))
			{
				throw new EcfInformacaoInvalidaException("Descrição"); 
			}
			
			//Ajusta o tamanho da descrição para ter no maximo 13 posições
			descricao = descricao.CopiarTexto(Sentido.Direita, 13);

			// The reports are reloaded before the duplicate check, so the comparison uses the
			// current list rather than a stale one.
			CarregarRelatoriosGerenciais();

			if (RelatoriosGerenciais.Any(r => r.Descricao == descricao))
			{
				// The check uses the truncated text, so two long descriptions with the same last
				// 13 characters count as duplicates and nothing is sent.
				return;
			}
			
			//Função seleciona o próximo indice que é usado para programar o relatório gerencial
			retorno = SwedaDeclaracoes.ECF_NomeiaRelatorioGerencialMFD(RetornarProximoNomeRelatorioGerencial(), descricao);
			TratarRetornoDoComando(retorno);
		}

		/// <summary>
		/// Seleciona o próximo nome que é usado para programar o relatório gerencial
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		private string RetornarProximoNomeRelatorioGerencial()
		{
			// A report without a description is not programmed. Yields null when every report is
			// already programmed; that null is then passed
			// to the device call.
			return RelatoriosGerenciais.Where(r => string.IsNullOrWhiteSpace(r.Descricao)).Select(r => r.Indice).FirstOrDefault();
		}
		
		/// <summary>
		/// Aciona a gaveta
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void AcionarGaveta()
		{
			int retorno = SwedaDeclaracoes.ECF_AcionaGaveta();
			TratarRetornoDoComando(retorno);
		}
		

		
		/// <summary>
		/// Retorna o contador do relatório gerencial
		/// </summary>
		/// <param name="sequencia">Sequencia</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int RetornarCer(int sequencia)
		{
			CarregarRelatoriosGerenciais();
			
			//Pesquisa o Relatório Gerencial
			IEcfRelatorioGerencial relatorioGerencial = RelatoriosGerenciais.FirstOrDefault(r => r.Id == sequencia);
			if (relatorioGerencial == null)
			{
				// An unknown sequence returns 0, the same value as a report with a zero count.
				return 0;
			}
		
			//Retorna o contador do relatório gerencial
			return relatorioGerencial.Contador;
		}
	
		
		/// <summary>
		/// Retorna o contador do comprovante não fiscal
		/// </summary>
		/// <param name="sequencia">Sequencia</param>
		[MethodImpl(MethodImplOptions.NoInlining)]
		public override int RetornarCon(int sequencia)
		{
			CarregarTotalizadoresNaoFiscais();
			
			//Pesquisa o Totalizador Não fiscal
			IEcfComprovanteNaoFiscal totalizadorNaoFiscal = TotalizadoresNaoFiscais.FirstOrDefault(r => r.Id == sequencia);
			if (totalizadorNaoFiscal == null)
			{
				// An unknown sequence returns 0, the same value as a total with a zero count.
				return 0;
			}
		
			//Retorna o cont dos comprovantes não fiscais
			return totalizadorNaoFiscal.Contador;
		}
	}
}
