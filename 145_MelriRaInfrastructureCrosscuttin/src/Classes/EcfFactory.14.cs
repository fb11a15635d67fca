using System;
using System.Diagnostics.Contracts;
using System.Xml.Serialization;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Ecf.Classes;
using MelriRa.Infrastructure.Crosscutting.Ecf.Events;

namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes
{
	public partial class EcfFactory<T> : IEcfFactory
		where T : IEcfMarcaFactory, new() 
	{
		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesCancelarCupomFiscalEvent(EventArgs eventArgs)
		{
			if (AntesCancelarCupomFiscalEvent != null)
				AntesCancelarCupomFiscalEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisCancelarCupomFiscalEvent(EcfDepoisCancelarCupomFiscalEventArgs eventArgs)
		{
			if (DepoisCancelarCupomFiscalEvent != null)
				DepoisCancelarCupomFiscalEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesCancelarItemCupomFiscalEvent(EventArgs eventArgs)
		{
			if (AntesCancelarItemCupomFiscalEvent != null)
				AntesCancelarItemCupomFiscalEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisCancelarItemCupomFiscalEvent(EcfDepoisCancelarItemCupomFiscalEventArgs eventArgs)
		{
			if (DepoisCancelarItemCupomFiscalEvent != null)
				DepoisCancelarItemCupomFiscalEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesAbrirComprovanteNaoFiscalEvent(EventArgs eventArgs)
		{
			if (AntesAbrirComprovanteNaoFiscalEvent != null)
				AntesAbrirComprovanteNaoFiscalEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisAbrirComprovanteNaoFiscalEvent(EcfDepoisAbrirComprovanteNaoFiscalEventArgs eventArgs)
		{
			if (DepoisAbrirComprovanteNaoFiscalEvent != null)
				DepoisAbrirComprovanteNaoFiscalEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesRegistrarItemComprovanteNaoFiscalEvent(EventArgs eventArgs)
		{
			if (AntesRegistrarItemComprovanteNaoFiscalEvent != null)
				AntesRegistrarItemComprovanteNaoFiscalEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventargs">Objeto contendo os dados passados à classe através do argumento <b>eventargs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisRegistrarItemComprovanteNaoFiscalEvent(EcfDepoisRegistrarItemComprovanteNaoFiscalEventArgs eventargs)
		{
			if (DepoisRegistrarItemComprovanteNaoFiscalEvent != null)
				DepoisRegistrarItemComprovanteNaoFiscalEvent(this, eventargs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesTotalizarComprovanteNaoFiscalEvent(EventArgs eventArgs)
		{
			if (AntesTotalizarComprovanteNaoFiscalEvent != null)
				AntesTotalizarComprovanteNaoFiscalEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventargs">Objeto contendo os dados passados à classe através do argumento <b>eventargs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisTotalizarComprovanteNaoFiscalEvent(EcfDepoisTotalizarComprovanteNaoFiscalEventArgs eventargs)
		{
			if (DepoisTotalizarComprovanteNaoFiscalEvent != null)
				DepoisTotalizarComprovanteNaoFiscalEvent(this, eventargs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesEfetuarPagamentoComprovanteNaoFiscalEvent(EventArgs eventArgs)
		{
			if (AntesEfetuarPagamentoComprovanteNaoFiscalEvent != null)
				AntesEfetuarPagamentoComprovanteNaoFiscalEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventargs">Objeto contendo os dados passados à classe através do argumento <b>eventargs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisEfetuarPagamentoComprovanteNaoFiscalEvent(EcfDepoisEfetuarPagamentoComprovanteNaoFiscalEventArgs eventargs)
		{
			if (DepoisEfetuarPagamentoComprovanteNaoFiscalEvent != null)
				DepoisEfetuarPagamentoComprovanteNaoFiscalEvent(this, eventargs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesEncerrarComprovanteNaoFiscalEvent(EventArgs eventArgs)
		{
			if (AntesEncerrarComprovanteNaoFiscalEvent != null)
				AntesEncerrarComprovanteNaoFiscalEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventargs">Objeto contendo os dados passados à classe através do argumento <b>eventargs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisEncerrarComprovanteNaoFiscalEvent(EcfDepoisEncerrarComprovanteNaoFiscalEventArgs eventargs)
		{
			if (DepoisEncerrarComprovanteNaoFiscalEvent != null)
				DepoisEncerrarComprovanteNaoFiscalEvent(this, eventargs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesCancelarComprovanteNaoFiscalEvent(EventArgs eventArgs)
		{
			if (AntesCancelarComprovanteNaoFiscalEvent != null)
				AntesCancelarComprovanteNaoFiscalEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventargs">Objeto contendo os dados passados à classe através do argumento <b>eventargs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisCancelarComprovanteNaoFiscalEvent(EcfDepoisCancelarComprovanteNaoFiscalEventArgs eventargs)
		{
			if (DepoisCancelarComprovanteNaoFiscalEvent != null)
				DepoisCancelarComprovanteNaoFiscalEvent(this, eventargs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesCancelarItemComprovanteNaoFiscalEvent(EventArgs eventArgs)
		{
			if (AntesCancelarItemComprovanteNaoFiscalEvent != null)
				AntesCancelarItemComprovanteNaoFiscalEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventargs">Objeto contendo os dados passados à classe através do argumento <b>eventargs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisCancelarItemComprovanteNaoFiscalEvent(EcfDepoisCancelarItemComprovanteNaoFiscalEventArgs eventargs)
		{
			if (DepoisCancelarItemComprovanteNaoFiscalEvent != null)
				DepoisCancelarItemComprovanteNaoFiscalEvent(this, eventargs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesAbrirComprovanteCreditoDebitoEvent(EventArgs eventArgs)
		{
			if (AntesAbrirComprovanteCreditoDebitoEvent != null)
				AntesAbrirComprovanteCreditoDebitoEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisAbrirComprovanteCreditoDebitoEvent(EcfDepoisAbrirComprovanteCreditoDebitoEventArgs eventArgs)
		{
			if (DepoisAbrirComprovanteCreditoDebitoEvent != null)
				DepoisAbrirComprovanteCreditoDebitoEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesImprimirComprovanteCreditoDebitoEvent(EventArgs eventArgs)
		{
			if (AntesImprimirComprovanteCreditoDebitoEvent != null)
				AntesImprimirComprovanteCreditoDebitoEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisImprimirComprovanteCreditoDebitoEvent(EventArgs eventArgs)
		{
			if (DepoisImprimirComprovanteCreditoDebitoEvent != null)
				DepoisImprimirComprovanteCreditoDebitoEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesFecharComprovanteCreditoDebitoEvent(EventArgs eventArgs)
		{
			if (AntesFecharComprovanteCreditoDebitoEvent != null)
				AntesFecharComprovanteCreditoDebitoEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisFecharComprovanteCreditoDebitoEvent(DataHoraEventArgs eventArgs)
		{
			if (DepoisFecharComprovanteCreditoDebitoEvent != null)
				DepoisFecharComprovanteCreditoDebitoEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesEmitirLeituraXEvent(EventArgs eventArgs)
		{
			if (AntesEmitirLeituraXEvent != null)
				AntesEmitirLeituraXEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisEmitirLeituraXEvent(EcfDepoisEmitirLeituraXEventArgs eventArgs)
		{
			if (DepoisEmitirLeituraXEvent != null)
				DepoisEmitirLeituraXEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesEmitirReducaoZEvent(EcfAntesEmitirReducaoZEventArgs eventArgs)
		{
			if (AntesEmitirReducaoZEvent != null)
				AntesEmitirReducaoZEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisEmitirReducaoZEvent(EcfDepoisEmitirReducaoZEventArgs eventArgs)
		{
			if (DepoisEmitirReducaoZEvent != null)
				DepoisEmitirReducaoZEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesEmitirLeituraMemoriaFiscalEvent(EventArgs eventArgs)
		{
			if (AntesEmitirLeituraMemoriaFiscalEvent != null)
				AntesEmitirLeituraMemoriaFiscalEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisEmitirLeituraMemoriaFiscalEvent(EcfDepoisEmitirLeituraMemoriaFiscalEventArgs eventArgs)
		{
			if (DepoisEmitirLeituraMemoriaFiscalEvent != null)
				DepoisEmitirLeituraMemoriaFiscalEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesGerarArquivoMemoriaFiscalEvent(EventArgs eventArgs)
		{
			if (AntesGerarArquivoMemoriaFiscalEvent != null)
				AntesGerarArquivoMemoriaFiscalEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisGerarArquivoMemoriaFiscalEvent(EcfDepoisGerarArquivoMemoriaFiscalEventArgs eventArgs)
		{
			if (DepoisGerarArquivoMemoriaFiscalEvent != null)
				DepoisGerarArquivoMemoriaFiscalEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesGerarArquivoMemoriaFitaDetalheEvent(EventArgs eventArgs)
		{
			if (AntesGerarArquivoMemoriaFitaDetalheEvent != null)
				AntesGerarArquivoMemoriaFitaDetalheEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisGerarArquivoMemoriaFitaDetalheEvent(EcfDepoisGerarArquivoMemoriaFitaDetalheEventArgs eventArgs)
		{
			if (DepoisGerarArquivoMemoriaFitaDetalheEvent != null)
				DepoisGerarArquivoMemoriaFitaDetalheEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesGerarArquivoMemoriaTotalEvent(EventArgs eventArgs)
		{
			if (AntesGerarArquivoMemoriaTotalEvent != null)
				AntesGerarArquivoMemoriaTotalEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisGerarArquivoMemoriaTotalEvent(EcfDepoisGerarArquivoMemoriaTotalEventArgs eventArgs)
		{
			if (DepoisGerarArquivoMemoriaTotalEvent != null)
				DepoisGerarArquivoMemoriaTotalEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesGerarArquivoEspelhoMemoriaFitaDetalheEvent(EventArgs eventArgs)
		{
			if (AntesGerarArquivoEspelhoMemoriaFitaDetalheEvent != null)
				AntesGerarArquivoEspelhoMemoriaFitaDetalheEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisGerarArquivoEspelhoMemoriaFitaDetalheEvent(EcfDepoisGerarArquivoEspelhoMemoriaFitaDetalheEventArgs eventArgs)
		{
			if (DepoisGerarArquivoEspelhoMemoriaFitaDetalheEvent != null)
				DepoisGerarArquivoEspelhoMemoriaFitaDetalheEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesGerarArquivoBinarioMemoriaFiscalEvent()
		{
			if (AntesGerarArquivoBinarioMemoriaFiscalEvent != null)
				AntesGerarArquivoBinarioMemoriaFiscalEvent(this, EventArgs.Empty);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="e">Objeto contendo os dados passados à classe através do argumento <b>e</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisGerarArquivoBinarioMemoriaFiscalEvent(EcfDepoisGerarArquivoBinarioMemoriaFiscalEventArgs e)
		{
			if (DepoisGerarArquivoBinarioMemoriaFiscalEvent != null)
				DepoisGerarArquivoBinarioMemoriaFiscalEvent(this, e);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesGerarArquivoBinarioMemoriaFitaDetalheEvent()
		{
			if (AntesGerarArquivoBinarioMemoriaFitaDetalheEvent != null)
				AntesGerarArquivoBinarioMemoriaFitaDetalheEvent(this, EventArgs.Empty);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="e">Objeto contendo os dados passados à classe através do argumento <b>e</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisGerarArquivoBinarioMemoriaFitaDetalheEvent(EcfDepoisGerarArquivoBinarioMemoriaFitaDetalheEventArgs e)
		{
			if (DepoisGerarArquivoBinarioMemoriaFitaDetalheEvent != null)
				DepoisGerarArquivoBinarioMemoriaFitaDetalheEvent(this, e);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesAbrirRelatorioGerencialEvent(EventArgs eventArgs)
		{
			if (AntesAbrirRelatorioGerencialEvent != null)
				AntesAbrirRelatorioGerencialEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisAbrirRelatorioGerencialEvent(EcfDepoisAbrirRelatorioGerencialEventArgs eventArgs)
		{
			if (DepoisAbrirRelatorioGerencialEvent != null)
				DepoisAbrirRelatorioGerencialEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesImprimirRelatorioGerencialEvent(EventArgs eventArgs)
		{
			if (AntesImprimirRelatorioGerencialEvent != null)
				AntesImprimirRelatorioGerencialEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisImprimirRelatorioGerencialEvent(EventArgs eventArgs)
		{
			if (DepoisImprimirRelatorioGerencialEvent != null)
				DepoisImprimirRelatorioGerencialEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesFecharRelatorioGerencialEvent(EventArgs eventArgs)
		{
			if (AntesFecharRelatorioGerencialEvent != null)
				AntesFecharRelatorioGerencialEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisFecharRelatorioGerencialEvent(DataHoraEventArgs eventArgs)
		{
			if (DepoisFecharRelatorioGerencialEvent != null)
				DepoisFecharRelatorioGerencialEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesEmitirSangriaEvent(EventArgs eventArgs)
		{
			if (AntesEmitirSangriaEvent != null)
				AntesEmitirSangriaEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisEmitirSangriaEvent(EcfDepoisEmitirSangriaEventArgs eventArgs)
		{
			if (DepoisEmitirSangriaEvent != null)
				DepoisEmitirSangriaEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesEmitirSuprimentoEvent(EventArgs eventArgs)
		{
			if (AntesEmitirSuprimentoEvent != null)
				AntesEmitirSuprimentoEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisEmitirSuprimentoEvent(EcfDepoisEmitirSuprimentoEventArgs eventArgs)
		{
			if (DepoisEmitirSuprimentoEvent != null)
				DepoisEmitirSuprimentoEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesAcionarGavetaEvent(EventArgs eventArgs)
		{
			if (AntesAcionarGavetaEvent != null)
				AntesAcionarGavetaEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisAcionarGavetaEvent(EventArgs eventArgs)
		{
			if (DepoisAcionarGavetaEvent != null)
				DepoisAcionarGavetaEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesCadastrarAliquotaEvent(EventArgs eventArgs)
		{
			if (AntesCadastrarAliquotaEvent != null)
				AntesCadastrarAliquotaEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisCadastrarAliquotaEvent(EventArgs eventArgs)
		{
			if (DepoisCadastrarAliquotaEvent != null)
				DepoisCadastrarAliquotaEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesCadastrarEspeciePagamentoEvent(EventArgs eventArgs)
		{
			if (AntesCadastrarEspeciePagamentoEvent != null)
				AntesCadastrarEspeciePagamentoEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisCadastrarEspeciePagamentoEvent(EventArgs eventArgs)
		{
			if (DepoisCadastrarEspeciePagamentoEvent != null)
				DepoisCadastrarEspeciePagamentoEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesCadastrarTotalizadorNaoFiscalEvent(EventArgs eventArgs)
		{
			if (AntesCadastrarTotalizadorNaoFiscalEvent != null)
				AntesCadastrarTotalizadorNaoFiscalEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisCadastrarTotalizadorNaoFiscalEvent(EventArgs eventArgs)
		{
			if (DepoisCadastrarTotalizadorNaoFiscalEvent != null)
				DepoisCadastrarTotalizadorNaoFiscalEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesCadastrarRelatorioGerencialEvent(EventArgs eventArgs)
		{
			if (AntesCadastrarRelatorioGerencialEvent != null)
				AntesCadastrarRelatorioGerencialEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisCadastrarRelatorioGerencialEvent(EventArgs eventArgs)
		{
			if (DepoisCadastrarRelatorioGerencialEvent != null)
				DepoisCadastrarRelatorioGerencialEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesImprimirChequeEvent(EventArgs eventArgs)
		{
			if (AntesImprimirChequeEvent != null)
				AntesImprimirChequeEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisImprimirChequeEvent(EventArgs eventArgs)
		{
			if (DepoisImprimirChequeEvent != null)
				DepoisImprimirChequeEvent(this, eventArgs);
		}

		/// <summary>
		/// <para>Criptografa os dados sensíveis presentes na classe <b>Auxiliar</b>.</para>
		/// </summary>
		/// <param name="a">Objeto do tipo <b>Auxiliar</b> contendo os dados sensíveis.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void Cifrar(Auxiliar a)
		{
			a.NumeroFabricacao = Crosscutting.Criptografia.TripleDes.Cifrar(this.NumeroFabricacao, this.ChavePrivada, System.Security.Cryptography.CipherMode.ECB, System.Security.Cryptography.PaddingMode.PKCS7);
		}

		/// <summary>
		/// <para>Criptografa os dados sensíveis presentes na classe <b>Auxiliar</b>.</para>
		/// </summary>
		/// <param name="a">Objeto do tipo <b>Auxiliar</b> contendo os dados sensíveis.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		private void Cifrar2(Auxiliar a)
		{
			a.GrandeTotal = Crosscutting.Criptografia.TripleDes.Cifrar(this.GrandeTotal.ToString("n2"), this.ChavePrivada, System.Security.Cryptography.CipherMode.ECB, System.Security.Cryptography.PaddingMode.PKCS7);
		}
	}
}
