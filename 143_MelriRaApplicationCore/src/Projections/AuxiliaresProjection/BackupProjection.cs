/*
 * Converts the server backup configuration between the domain Backup and BackupServidorDto,
 * including its list of schedules. ProjectedAsDto flattens the nested BackupIniciarServidor flag
 * into GerarBackupIniciarServidor and projects schedules through the private helper below. Morfar
 * feeds the DTO values into a GrupoConfiguracaoServidorFactory chain and rebuilds each schedule
 * with HorarioBackupFactory.
 */
namespace MelriRa.Application.Core.Projections.AuxiliaresProjection
{
	using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
	using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor;
	using MelriRa.Domain.Main.Aggregates.AuxiliaresAgg.ConfiguracoesServidor.Grupos;
	using MelriRa.Infrastructure.Crosscutting;
	using MelriRa.Infrastructure.Crosscutting.Function.Backup;
	using MelriRa.Infrastructure.Crosscutting.Helper;
	using System.Collections.Generic;
	using System.Linq;

	public static class BackupProjection
	{
		public static BackupServidorDto ProjectedAsDto(this Backup backup)
		{
			// backup and its BackupIniciarServidor must not be null, because
			// GerarBackupIniciarServidor is read through both directly.
			return new BackupServidorDto
			{
				Diretorios = backup.Diretorios.ToListEmptyWhenNull(),
				Horarios = backup.Horarios.ProjectedAsCollectionDto(),
				DiasManterBackup = backup.DiasManterBackup,
				GerarBackupIniciarServidor = backup.BackupIniciarServidor.GerarBackupIniciarServidor,
				BackupArquivosDfe = backup.BackupArquivosDfe.ProjectedAsDto()
			};
		}

		public static Backup Morfar(this BackupServidorDto backupDto)
		{
			// The trailing as cast yields null instead of throwing if Criar returns something that
			// is not a Backup.
			return
					FluentFactory<GrupoConfiguracaoServidorFactory>
						.Init()
							.SetarDiretorios(backupDto.Diretorios)
							.SetarHorarios(backupDto.Horarios.MorfarCollection())
							.SetarDiasManterBackup(backupDto.DiasManterBackup)
							.SetarGerarBackupIniciarServidor(backupDto.GerarBackupIniciarServidor)
							.SetarBackupArquivosDfe(backupDto.BackupArquivosDfe.Morfar())
					.Criar<Backup>()
						as Backup;
		}

		private static IEnumerable<HorarioBackupDto> ProjectedAsCollectionDto(this IEnumerable<HorarioBackup> horarios)
		{
			var horariosBd = horarios.ToListEmptyWhenNull();

			if (!horariosBd.Any())
			{
				return Enumerable.Empty<HorarioBackupDto>();
			}

			// Only DiaBackup schedules carry a day: their Dia is cast to int, and every other
			// HorarioBackup gets -1. For example, a DiaBackup whose Dia converts to 3 gives Dia =
			// 3, while a plain HorarioBackup gives Dia = -1.
			var horariosDto = horariosBd
				.Select(horario =>
					new HorarioBackupDto
					{
						Minuto = horario.Minuto,
						Dia = horario is DiaBackup ? (int)horario.To<DiaBackup>().Dia : -1,
						Hora = horario.Hora,
						BackupArquivosDfe = horario.BackupArquivosDfe
					})
				.ToListEmptyWhenNull();

			return horariosDto;
		}

		private static IEnumerable<HorarioBackup> MorfarCollection(this IEnumerable<HorarioBackupDto> horarios)
		{
			var horariosDto = horarios.ToListEmptyWhenNull();

			if (!horariosDto.Any())
			{
				return Enumerable.Empty<HorarioBackup>();
			}

			// Dia is passed to SetarDia unchanged, so HorarioBackupFactory receives the -1 written
			// for schedules that have no day as is.
			var horariosBd = horariosDto
				.Select(horario =>
					FluentFactory<HorarioBackupFactory>
						.Init()
							.SetarMinuto(horario.Minuto)
							.SetarHora(horario.Hora)
							.SetarDia(horario.Dia)
							.SetarBackupArquivosDfe(horario.BackupArquivosDfe)
						.Criar())
				.ToListEmptyWhenNull();

			return horariosBd;
		}
	}
}
