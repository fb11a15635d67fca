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
			if (BExa85ZBUY != null)
				BExa85ZBUY(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisCancelarCupomFiscalEvent(EcfDepoisCancelarCupomFiscalEventArgs eventArgs)
		{
			if (xH5aiyDRD5 != null)
				xH5aiyDRD5(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesCancelarItemCupomFiscalEvent(EventArgs eventArgs)
		{
			if (RuCaAuA9iK != null)
				RuCaAuA9iK(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisCancelarItemCupomFiscalEvent(EcfDepoisCancelarItemCupomFiscalEventArgs eventArgs)
		{
			if (SrVaS3C8db != null)
				SrVaS3C8db(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesAbrirComprovanteNaoFiscalEvent(EventArgs eventArgs)
		{
			if (pZ9aC8N0k9 != null)
				pZ9aC8N0k9(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisAbrirComprovanteNaoFiscalEvent(EcfDepoisAbrirComprovanteNaoFiscalEventArgs eventArgs)
		{
			if (U6jawIm0kS != null)
				U6jawIm0kS(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesRegistrarItemComprovanteNaoFiscalEvent(EventArgs eventArgs)
		{
			if (l9iaXGjOJi != null)
				l9iaXGjOJi(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventargs">Objeto contendo os dados passados à classe através do argumento <b>eventargs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisRegistrarItemComprovanteNaoFiscalEvent(EcfDepoisRegistrarItemComprovanteNaoFiscalEventArgs eventargs)
		{
			if (Qr6aPWeTTF != null)
				Qr6aPWeTTF(this, eventargs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesTotalizarComprovanteNaoFiscalEvent(EventArgs eventArgs)
		{
			if (fUqaEpRmDA != null)
				fUqaEpRmDA(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventargs">Objeto contendo os dados passados à classe através do argumento <b>eventargs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisTotalizarComprovanteNaoFiscalEvent(EcfDepoisTotalizarComprovanteNaoFiscalEventArgs eventargs)
		{
			if (MciarPuKev != null)
				MciarPuKev(this, eventargs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesEfetuarPagamentoComprovanteNaoFiscalEvent(EventArgs eventArgs)
		{
			if (J2WazVAoBX != null)
				J2WazVAoBX(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventargs">Objeto contendo os dados passados à classe através do argumento <b>eventargs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisEfetuarPagamentoComprovanteNaoFiscalEvent(EcfDepoisEfetuarPagamentoComprovanteNaoFiscalEventArgs eventargs)
		{
			if (TSQubcowRq != null)
				TSQubcowRq(this, eventargs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesEncerrarComprovanteNaoFiscalEvent(EventArgs eventArgs)
		{
			if (vgqu4TMY4y != null)
				vgqu4TMY4y(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventargs">Objeto contendo os dados passados à classe através do argumento <b>eventargs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisEncerrarComprovanteNaoFiscalEvent(EcfDepoisEncerrarComprovanteNaoFiscalEventArgs eventargs)
		{
			if (rxluosT2uV != null)
				rxluosT2uV(this, eventargs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesCancelarComprovanteNaoFiscalEvent(EventArgs eventArgs)
		{
			if (EPMuUOp03u != null)
				EPMuUOp03u(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventargs">Objeto contendo os dados passados à classe através do argumento <b>eventargs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisCancelarComprovanteNaoFiscalEvent(EcfDepoisCancelarComprovanteNaoFiscalEventArgs eventargs)
		{
			if (NZfuyUQIND != null)
				NZfuyUQIND(this, eventargs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesCancelarItemComprovanteNaoFiscalEvent(EventArgs eventArgs)
		{
			if (OSAuMWTKCL != null)
				OSAuMWTKCL(this, eventArgs);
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
			if (WP7uxtGM6c != null)
				WP7uxtGM6c(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisEmitirLeituraMemoriaFiscalEvent(EcfDepoisEmitirLeituraMemoriaFiscalEventArgs eventArgs)
		{
			if (ddputNdFLQ != null)
				ddputNdFLQ(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesGerarArquivoMemoriaFiscalEvent(EventArgs eventArgs)
		{
			if (UgLuvVNISa != null)
				UgLuvVNISa(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisGerarArquivoMemoriaFiscalEvent(EcfDepoisGerarArquivoMemoriaFiscalEventArgs eventArgs)
		{
			if (gnoups302J != null)
				gnoups302J(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesGerarArquivoMemoriaFitaDetalheEvent(EventArgs eventArgs)
		{
			if (H0luHqvuhI != null)
				H0luHqvuhI(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisGerarArquivoMemoriaFitaDetalheEvent(EcfDepoisGerarArquivoMemoriaFitaDetalheEventArgs eventArgs)
		{
			if (R9runqYLhK != null)
				R9runqYLhK(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesGerarArquivoMemoriaTotalEvent(EventArgs eventArgs)
		{
			if (FTau655hPM != null)
				FTau655hPM(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisGerarArquivoMemoriaTotalEvent(EcfDepoisGerarArquivoMemoriaTotalEventArgs eventArgs)
		{
			if (Xu0uk2nDsx != null)
				Xu0uk2nDsx(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesGerarArquivoEspelhoMemoriaFitaDetalheEvent(EventArgs eventArgs)
		{
			if (UypuOQuegW != null)
				UypuOQuegW(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisGerarArquivoEspelhoMemoriaFitaDetalheEvent(EcfDepoisGerarArquivoEspelhoMemoriaFitaDetalheEventArgs eventArgs)
		{
			if (V8LuJ56Hpl != null)
				V8LuJ56Hpl(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesGerarArquivoBinarioMemoriaFiscalEvent()
		{
			if (cTduBFCQoa != null)
				cTduBFCQoa(this, EventArgs.Empty);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="e">Objeto contendo os dados passados à classe através do argumento <b>e</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisGerarArquivoBinarioMemoriaFiscalEvent(EcfDepoisGerarArquivoBinarioMemoriaFiscalEventArgs e)
		{
			if (X6PuIWWhoT != null)
				X6PuIWWhoT(this, e);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesGerarArquivoBinarioMemoriaFitaDetalheEvent()
		{
			if (t5Eu9UCNug != null)
				t5Eu9UCNug(this, EventArgs.Empty);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="e">Objeto contendo os dados passados à classe através do argumento <b>e</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisGerarArquivoBinarioMemoriaFitaDetalheEvent(EcfDepoisGerarArquivoBinarioMemoriaFitaDetalheEventArgs e)
		{
			if (WTMu7QpaGO != null)
				WTMu7QpaGO(this, e);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesAbrirRelatorioGerencialEvent(EventArgs eventArgs)
		{
			if (Q3SuNb7CTN != null)
				Q3SuNb7CTN(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisAbrirRelatorioGerencialEvent(EcfDepoisAbrirRelatorioGerencialEventArgs eventArgs)
		{
			if (umouYOjCrq != null)
				umouYOjCrq(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesImprimirRelatorioGerencialEvent(EventArgs eventArgs)
		{
			if (epeusBNKmj != null)
				epeusBNKmj(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisImprimirRelatorioGerencialEvent(EventArgs eventArgs)
		{
			if (fr7uLUdSwR != null)
				fr7uLUdSwR(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesFecharRelatorioGerencialEvent(EventArgs eventArgs)
		{
			if (at2u1YxGVf != null)
				at2u1YxGVf(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnDepoisFecharRelatorioGerencialEvent(DataHoraEventArgs eventArgs)
		{
			if (vECu5ReX74 != null)
				vECu5ReX74(this, eventArgs);
		}

		/// <summary>
		/// <para>Dispara o evento correspondente.</para>
		/// </summary>
		/// <param name="eventArgs">Objeto contendo os dados passados à classe através do argumento <b>eventArgs</b>.</param>
		[System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
		protected virtual void OnAntesEmitirSangriaEvent(EventArgs eventArgs)
		{
			if (FQ1uZ5eUPR != null)
				FQ1uZ5eUPR(this, eventArgs);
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
