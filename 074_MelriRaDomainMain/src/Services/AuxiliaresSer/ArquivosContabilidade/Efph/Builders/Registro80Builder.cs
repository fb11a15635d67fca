/*
 * Turns LMC sheets into type 80 records, each carrying its type 81 children, and hands them to the
 * shared EFPH file builder. Callers start from Criar, supply sheets and placement-substitution
 * discontinuities through the Com methods, then call CriarRegistros80. The sheets are ordered by
 * date and each one is mapped through CriarRegistro80. Registro81Builder receives the same sheet
 * and the discontinuity list.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.Abastecimentos;
using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.LivrosMovimentacaoCombustivel;
using MelriRa.Infrastructure.Crosscutting.ArquivoContabilidade.PhSoftwares.Classes;
using MelriRa.Infrastructure.Crosscutting.Extensions;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace MelriRa.Domain.Main.Services.AuxiliaresSer.ArquivosContabilidade.Efph.Builders
{
	public class Registro80Builder
	{
		#region *** Constructor ***
        [MethodImpl(MethodImplOptions.NoInlining)]
		private Registro80Builder ()
		{
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		private Registro80Builder (IEnumerable<Folha> folhaslmc, IEnumerable<DescontinuidadeEncerranteSubstituicaoPlaca> descontinuidadesencerrantesubstituicaoplaca)
		{
			FolhasLmc = folhaslmc;
			DescontinuidadesEncerranteSubstituicaoPlaca = descontinuidadesencerrantesubstituicaoplaca;
		}
        /// <summary>
        /// Copies both current properties into a fresh instance, which is what each Com method
        /// returns.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
		protected virtual Registro80Builder Build ()
			{
			 return new Registro80Builder(FolhasLmc, DescontinuidadesEncerranteSubstituicaoPlaca); 
		}
		#endregion

		#region *** Factory ***
        [MethodImpl(MethodImplOptions.NoInlining)]
		public static Registro80Builder Criar()
        {
         return new Registro80Builder();
        }
		#endregion

		#region *** Methods ***
        [MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Registro80Builder ComFolhasLmc(IEnumerable<Folha> folhaslmc)
		{
			// The property is assigned on the receiver before copying, so the original builder is
			// changed as well as the returned one.
			FolhasLmc = folhaslmc;
			return Build();
		}

        [MethodImpl(MethodImplOptions.NoInlining)]
		public virtual Registro80Builder ComDescontinuidadesEncerranteSubstituicaoPlaca(IEnumerable<DescontinuidadeEncerranteSubstituicaoPlaca> descontinuidadesencerrantesubstituicaoplaca)
		{
			DescontinuidadesEncerranteSubstituicaoPlaca = descontinuidadesencerrantesubstituicaoplaca;
			return Build();
		}
		#endregion

		#region *** Properties ***
		public virtual IEnumerable<Folha> FolhasLmc 
        { 
        [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set;
		}

		public virtual IEnumerable<DescontinuidadeEncerranteSubstituicaoPlaca> DescontinuidadesEncerranteSubstituicaoPlaca 
        { 
        [MethodImpl(MethodImplOptions.NoInlining)]get; [MethodImpl(MethodImplOptions.NoInlining)]protected set;
		}
		#endregion

		#region *** Public Methods ***
        [MethodImpl(MethodImplOptions.NoInlining)]
		public virtual void CriarRegistros80 ()
		{
			// A null sheet list adds nothing to the file, and neither does an empty one, because
			// of the Any check below.
			if (HelperObject.IsNull(FolhasLmc))
			{
				return;
			}

			if (FolhasLmc.Any())
			{
				// Select is deferred, so CriarRegistro80 and its Registro81 building run only when
				// the file enumerates the list, reading the discontinuities present at that time.
				IEnumerable<Registro80> listaRegistros80 = FolhasLmc.OrderBy(folha => folha.Data).Select(CriarRegistro80);

				ArquivoEfphBuilder.GetInstance().Arquivo().ComRegistros80 (listaRegistros80);
			}
		}
		#endregion

		#region *** Private Methods ***
        [MethodImpl(MethodImplOptions.NoInlining)]
		private Registro80 CriarRegistro80 (Folha folha)
        {
         // PerdasGanhos is split by sign and a negative loss keeps its sign: -12.5 gives perda
         // -12.5 and ganho 0, 8 gives perda 0 and ganho 8, and 0 gives zero for both.
         return Registro80.Criar().ComCodigoProduto(folha.CodigoInternoCombustivel).ComDataFechamentoMovimentacao(folha.Data).ComEstoqueInicioDia(folha.EstoqueAbertura).ComVolumeRecebidoDia(folha.VolumeRecebido).ComVolumeDisponivel(folha.VolumeDisponivel).ComVolumeSaidas(folha.VolumeSaida).ComEstoqueEscritural(folha.EstoqueEscritural).ComValorPerda(folha.PerdasGanhos < decimal.Zero ? folha.PerdasGanhos : decimal.Zero).ComValorGanho(folha.PerdasGanhos > decimal.Zero ? folha.PerdasGanhos : decimal.Zero).ComEstoqueFechamento(folha.EstoqueFechamento).ComRegistros81(Registro81Builder.Criar().ComFolha(folha).ComDescontinuidadesEncerranteSubstituicaoPlaca(DescontinuidadesEncerranteSubstituicaoPlaca).CriarRegistros81());
        }
		#endregion
	}
}
