/*
 * Defines the common base for export layouts: a fixed id, a description and a reporting period
 * that defaults to the whole previous calendar month. Each layout supplies its own file name, DTO
 * update and disposal.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosContabilidade;
using System;
using System.Reactive.Linq;

namespace Otus.Modulo.ExportarArquivosContabilidade.ViewModels.LeiautesArquivo
{
    public interface ILayoutArquivoViewModel
    {
        int Id { get; }
        string Descricao { get; }
        string NomeArquivo { get; }
    }

    public abstract class LeiauteArquivoViewModel : BindableBase, ILayoutArquivoViewModel, IDisposable
    {
        public abstract string NomeArquivo { get; }

        public abstract string TipoArquivoWhatsApp { get; }

        public abstract void AtualizarDto<T>(ref T dto);

        public abstract void Dispose();

        protected LeiauteArquivoViewModel(int id, string descricao)
        {
            Id = id;
            Descricao = descricao;
            // Stepping back one month before taking the month and year handles the change of year.
            // In January the period becomes 1 to 31 December of the previous year, and DaysInMonth
            // gives 28 or 29 for February.
            var dataReferencia = DateTime.Now.AddMonths(-1);
            int mes = dataReferencia.Month, ano = dataReferencia.Year;

            DataInicial = new DateTime(ano, mes, 1);
            DataFinal = new DateTime(ano, mes, DateTime.DaysInMonth(ano, mes));
        }


        public int Id { get; private set; }

        public string Descricao { get; private set; }

        /// <summary>
        /// BindableBase's GetProperty and SetProperty store the value and raise change
        /// notification, so bound date pickers update the period.
        /// </summary>
        public DateTime DataInicial
        {
            get { return GetProperty(() => DataInicial); }
            set { SetProperty(() => DataInicial, value); }
        }

        public DateTime DataFinal
        {
            get { return GetProperty(() => DataFinal); }
            set { SetProperty(() => DataFinal, value); }
        }
    }
}
