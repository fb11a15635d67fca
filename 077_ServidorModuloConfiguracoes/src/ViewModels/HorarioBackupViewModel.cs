/*
 * Shows backup schedule entries. Dia pairs a day code with its Portuguese day name, and
 * HorarioBackupViewModel builds a Dia, an "HH:mm" text and the DFe flag from a HorarioBackupDto in
 * its constructor.
 */
using System;
using System.Globalization;
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Servidor.Modulo.Configuracoes.ViewModels
{
    public class Dia
    {
        public Dia(int codigo)
        {
            Codigo = codigo;
            var culture = new CultureInfo("pt-Br");
            // Code -1 stands for every day. Any other code is cast to DayOfWeek and named in pt-BR
            // with title case, so 0 (Sunday) gives "Domingo".
            Descricao = codigo == -1
                ? "Todos os dias"
                : culture.TextInfo.ToTitleCase(culture.DateTimeFormat.GetDayName((DayOfWeek)codigo));
        }

        public int Codigo { get; }
        public string Descricao { get; }
    }    
    
    public class HorarioBackupViewModel : BindableBase
    {
        public HorarioBackupDto HorarioBackupDto { get; }

        public HorarioBackupViewModel(HorarioBackupDto horarioBackupDto)
        {
            HorarioBackupDto = horarioBackupDto;
            Dia = new Dia(horarioBackupDto.Dia);
            // Hour and minute are padded to two digits each, so Hora 8 and Minuto 5 give "08:05".
            Horario = $"{horarioBackupDto.Hora:00}:{horarioBackupDto.Minuto:00}";
            BackupArquivosDfe = horarioBackupDto.BackupArquivosDfe;
        }

        public Dia Dia
        {
            get { return GetProperty(() => Dia); }
            set { SetProperty(() => Dia, value); }
        }

        public string Horario
        {
            get { return GetProperty(() => Horario); }
            set { SetProperty(() => Horario, value); }
        }

        public bool BackupArquivosDfe
        {
            get { return GetProperty(() => BackupArquivosDfe); }
            set { SetProperty(() => BackupArquivosDfe, value); }
        }
    }
}
