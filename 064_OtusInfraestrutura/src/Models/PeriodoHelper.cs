/*
 * Works out a report period, either from a view model's date parameters or from two ddMMyyyy dates
 * in a file name, and appends that period to a name. The Tentar* methods leave both outputs at
 * DateTime.MinValue when they fail. MontarNomeComPeriodo treats MinValue as having no period, so a
 * failed lookup can be passed straight to it.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using MelriRa.Infrastructure.Crosscutting.Helper;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels.Tipos;

namespace Otus.Infraestrutura.Models
{
    public static class PeriodoHelper
    {
        private const string FormatoPeriodoNomeArquivo = "ddMMyyyy";
        private const string PadraoPeriodoNomeArquivo = "([0-9]{8})_([0-9]{8})";

        public static bool TentarObterPeriodo(
            IViewModelItemImprimirRelatorio viewModel,
            out DateTime inicio,
            out DateTime fim)
        {
            inicio = DateTime.MinValue;
            fim = DateTime.MinValue;

            // Only view models that also implement IRelatorioParametros have parameters to
            // inspect; any other view model yields false.
            var paramsRelatorio = viewModel as IRelatorioParametros;
            if (HelperObject.IsNull(paramsRelatorio) || HelperObject.IsNull(paramsRelatorio.Parametros))
                return false;

            var datas = paramsRelatorio.Parametros.OfType<DataViewModel>().ToList();
            if (!datas.Any()) return false;

            // A single date parameter serves as both the start and the end.
            if (datas.Count == 1)
            {
                inicio = datas.First().DataHora;
                fim = inicio;
                return true;
            }

            // With two or more dates, the start is the first one whose title contains "inicial" or
            // "inicio", and the end is the first whose title contains "final" or "fim". If either
            // is missing, the lookup fails.
            var dataInicio = datas.FirstOrDefault(x => TituloContem(x.Titulo, "inicial", "inicio"));
            var dataFim = datas.FirstOrDefault(x => TituloContem(x.Titulo, "final", "fim"));

            if (HelperObject.IsNull(dataInicio) || HelperObject.IsNull(dataFim))
                return false;

            inicio = dataInicio.DataHora;
            fim = dataFim.DataHora;
            return true;
        }

        public static bool TentarExtrairPeriodoDoNomeArquivo(
            string nomeArquivo,
            out DateTime inicio,
            out DateTime fim)
        {
            inicio = DateTime.MinValue;
            fim = DateTime.MinValue;

            if (HelperString.IsNullOrEmpty(nomeArquivo)) return false;

            // The pattern is unanchored, so the two eight-digit groups can sit anywhere in the
            // name. Matches are tried from the last one backwards, and the first valid pair wins.
            var matches = Regex.Matches(nomeArquivo, PadraoPeriodoNomeArquivo);
            for (int i = matches.Count - 1; i >= 0; i--)
            {
                DateTime inicioAtual;
                DateTime fimAtual;

                if (!DateTime.TryParseExact(
                        matches[i].Groups[1].Value,
                        FormatoPeriodoNomeArquivo,
                        CultureInfo.InvariantCulture,
                        DateTimeStyles.None,
                        out inicioAtual))
                    continue;

                if (!DateTime.TryParseExact(
                        matches[i].Groups[2].Value,
                        FormatoPeriodoNomeArquivo,
                        CultureInfo.InvariantCulture,
                        DateTimeStyles.None,
                        out fimAtual))
                    continue;

                // A pair whose start falls after its end is skipped, as is any group that is not a
                // real calendar date.
                if (inicioAtual > fimAtual) continue;

                inicio = inicioAtual;
                fim = fimAtual;
                return true;
            }

            return false;
        }

        public static string MontarNomeComPeriodo(string nome, DateTime inicio, DateTime fim)
        {
            if (inicio == DateTime.MinValue || fim == DateTime.MinValue)
                return nome;

            // Only the date parts are compared. The same day gives "nome - dd-MM-yyyy", and
            // different days give "nome - dd-MM-yyyy a dd-MM-yyyy".
            return inicio.Date == fim.Date
                ? nome + " - " + inicio.ToString("dd-MM-yyyy")
                : nome + " - " + inicio.ToString("dd-MM-yyyy") + " a " + fim.ToString("dd-MM-yyyy");
        }

        public static bool TituloContem(string titulo, params string[] termos)
        {
            // Accents are stripped and the text lowercased first, so "Data Início" matches
            // "inicio"; a null title is treated as empty.
            var texto = HelperString.RemoveDiacritics(titulo ?? string.Empty).ToLower();
            return termos.Any(termo => texto.Contains(termo));
        }
    }
}
