/*
 * Computes a pro rata month count between two dates, and separately checks a due date against a
 * base date minus a grace period. ObterValorPeriodo moves both dates back one day, then adds the
 * start month's remaining fraction, the whole months in between and the end month's elapsed
 * fraction.
 */
namespace MelriRa.Domain.Main.Services.FinanceiroSer
{
    using System;
    
    #region Namespaces
    
    using global::System.Runtime.CompilerServices;
    
    #endregion

public static class CalculoProRataDieService
{
     
     [MethodImpl(MethodImplOptions.NoInlining)] public static double ObterValorPeriodo(DateTime dataInicial, DateTime dataFinal)
          {
               // For example, Jan 1 to Jan 31, 2023 becomes Dec 31 and Jan 30, giving 0/31 + 0 +
               // 30/31 = 0.9677.
               dataInicial = dataInicial.AddDays(-1);
               dataFinal = dataFinal.AddDays(-1);
               double fracaoDiasPrimeiroMesUteis = DiasPrimeiroMesUteis(dataInicial);
               double mesesCompletos = NumeroMesesCompletos(dataInicial, dataFinal);
               double fracaoDiasUltimoMesUteis = DiasUltimoMesUteis(dataFinal);
               return Math.Round(fracaoDiasPrimeiroMesUteis + mesesCompletos + fracaoDiasUltimoMesUteis, 4, MidpointRounding.AwayFromZero);
          }
          
      [MethodImpl(MethodImplOptions.NoInlining)] private static double DiasPrimeiroMesUteis(DateTime dataInicial)
          {
               return (double)DiasRestantesNoMes(dataInicial) / DiasNoMes(dataInicial);
          }
          
      [MethodImpl(MethodImplOptions.NoInlining)] private static int NumeroMesesCompletos(DateTime dataInicial, DateTime dataFinal)
          {
               if (MesmoPeriodoMesAno(dataInicial, dataFinal))
               {
                    // In the same month the two fractions add up to one plus the real fraction,
                    // and -1 cancels that extra one: Jan 9 to Jan 19 gives 22/31 - 1 + 19/31 =
                    // 10/31.
                    return -1;
               }
               int fracaoMeses = MesesPorDias(NumeroDiasEntreMeses(dataInicial, dataFinal));
               return fracaoMeses;
          }
          
      [MethodImpl(MethodImplOptions.NoInlining)] private static double DiasUltimoMesUteis(DateTime dataFinal)
          {
               return (double)dataFinal.Day / DiasNoMes(dataFinal);
          }
          
      [MethodImpl(MethodImplOptions.NoInlining)] private static int DiasRestantesNoMes(DateTime a)
{
{
return DiasNoMes(a) - a.Day;
}
}
          
      [MethodImpl(MethodImplOptions.NoInlining)] private static int DiasNoMes(DateTime a)
{
{
return DateTime.DaysInMonth(a.Year, a.Month);
}
}
          
      [MethodImpl(MethodImplOptions.NoInlining)] private static bool MesmoPeriodoMesAno(DateTime comparar, DateTime comparado)
{
{
return comparado.Month == comparar.Month & comparado.Year == comparar.Year;
}
}
          
      [MethodImpl(MethodImplOptions.NoInlining)] private static int NumeroDiasEntreMeses(DateTime mesInicial, DateTime mesFinal)
          {
               var totalDias = (mesFinal.Date - mesInicial.Date).TotalDays;
               // Removing the start month's remaining days and the end month's elapsed days leaves
               // only the days of the months in between: Jan 15 to Apr 10, 2023 gives 85 - (16 +
               // 10) = 59.
               var dias = DiasRestantesNoMes(mesInicial) + mesFinal.Day;
               return (int)(totalDias-dias);
          }
          
      [MethodImpl(MethodImplOptions.NoInlining)] private static int MesesPorDias(int dias)
          {
               // Every 365 days count as 12 months. Of the rest, each 30 days count as one month,
               // plus one more when the leftover is at least 28, so 59 days give 2 months and 28
               // give 1.
               decimal meses = MesesDoAno(dias) * 12;
               decimal diasRestantes = Math.Truncate((decimal)dias % 365);
               if (diasRestantes >= 28)
               {
                    meses += (int)Math.Truncate(diasRestantes / 30);
                    if (diasRestantes % 30 >= 28)
                    {
                         meses++;
                    }
               }
               return (int)meses;
          }
          
      [MethodImpl(MethodImplOptions.NoInlining)] private static decimal MesesDoAno(int a)
{
{
return Math.Truncate((decimal)a / (decimal)365);
}
}
          
       [MethodImpl(MethodImplOptions.NoInlining)] public static bool PeriodoDeCarencia(DateTime vencimento, int diasCarencia, DateTime dataBase)
          {
               // Returning here keeps AddDays from going below the DateTime range.
               if (dataBase == DateTime.MinValue)
               {
                    return false;
               }
               // Times are ignored, and the comparison is strict: due Mar 1 with 5 grace days and
               // base Mar 7 checks Mar 1 < Mar 2, which is true.
               return vencimento.Date < dataBase.Date.AddDays(-diasCarencia);
          }
}
}
