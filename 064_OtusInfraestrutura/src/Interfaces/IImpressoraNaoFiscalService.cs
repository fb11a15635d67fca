/*
 * Non-fiscal printer contract with many Imprimir overloads: text lines to the default or to a
 * given printer path, IRelatorio and IReport reports, PDF and ZPL files. It also prints a test
 * page, opens the cash drawer and previews reports.
 */
using System.Collections.Generic;
using DevExpress.XtraReports;
using MelriRa.Infrastructure.Crosscutting.Config;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Report.Models;

namespace Otus.Infraestrutura.Interfaces
{
    public interface IImpressoraNaoFiscalService
    {
        void Inicializar();
        void Imprimir(IEnumerable<string> dados);

        /// <summary>
        /// avancoPapel is 5 when omitted; the background variant requires it together with a
        /// destaque flag.
        /// </summary>
        void Imprimir(IEnumerable<string> dados, string caminhoImpressora, int avancoPapel = 5);

        void ImprimirComDestaque(IEnumerable<string> dados, string caminhoImpressora, int avancoPapel = 5);
        
        void ImprimirEmSegundoPlano(IEnumerable<string> dados, string caminhoImpressora, int avancoPapel, bool destaque);
        void Imprimir(IRelatorio relatorio);
        void Imprimir(IReport relatorio);
        void Imprimir(IReport relatorio, string caminhoImpressao);
        void ImprimirPaginaTeste(ConfiguracaoImpressoraNaoFiscal configuracaoImpressoraNaoFiscal);
        void AbrirGaveta();
        void Preview(IRelatorio relatorio);
        void Imprimir(IRelatorio relatorio, string caminhoImpressora);
        void ImprimirImpressoraNaoFiscalOutrosImpressos(Relatorio relatorio);
        void ImprimirImpressoraNaoFiscalDanfeNfe(Relatorio relatorio);
        void ImprimirPdf(string caminhoPdf);
        void ImprimirZpl(string caminhoPdf);
    }
}
