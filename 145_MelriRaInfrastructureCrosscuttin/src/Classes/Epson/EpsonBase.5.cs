/*
 * Implements the Epson side of fiscal-memory file exports, plus management-report printing, cash
 * movements and tax-rate setup, for an EcfDefault-derived printer class. Most export overrides
 * call EPSON_Config_Habilita_EAD(false), ask the Epson library to write data under
 * CaminhoArquivos, and check each return code with TratarRetornoDoComando. They then rename the
 * library's "_CTP.txt" or "_ESP.txt" output to NomeArquivoBinario and pass the same descriptor to
 * a base-class generator that builds the final file. The methods share CaminhoArquivos, Crz,
 * NumeroFabricacao and RelatoriosGerenciais from the rest of the class.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Ecf.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;



namespace MelriRa.Infrastructure.Crosscutting.Ecf.Classes.Epson
{
    using File = System.IO.File;
    public partial class EpsonBase : EcfDefault
    {
        #region Implementação de Métodos Herdados

        public override string GerarArquivoMemoriaFitaDetalhe()
        {
            // A new total descriptor supplies the file names, and the helper below runs the whole
            // export and base generation before the device-named lookup.
            var arquivoMemoriaFitaDetalheTotal = new EcfArquivoMemoriaFitaDetalheTotal();
            var caminhoArquivo = ColocarArquivoBinarioNaMeioria(arquivoMemoriaFitaDetalheTotal);
            // The same file name with the placeholder swapped for the printer's manufacturing number
            // is looked for first, so a copy named after the device is returned ahead of the
            // generic path from the export.
            var caminhoArquivoBinario = CaminhoArquivos + arquivoMemoriaFitaDetalheTotal.NomeArquivo.Replace(arquivoMemoriaFitaDetalheTotal.CaractereSubstituir, NumeroFabricacao);
            if (File.Exists(caminhoArquivoBinario))
            {
                return caminhoArquivoBinario;
            }

            return caminhoArquivo;
        }

        /// <summary>
        /// Downloads the detail-tape binary to NomeArquivo, exports reductions 1 through the
        /// current Crz, and renames the export. The final call goes to the base overload that takes
        /// a descriptor, not to the parameterless override above, so there is no recursion.
        /// </summary>
        private string ColocarArquivoBinarioNaMeioria(IEcfArquivoMemoria arquivoMemoriaFitaDetalheData)
        {
            int check;
            var caminhoArquivo = CaminhoArquivos + arquivoMemoriaFitaDetalheData.NomeArquivo;

            var caminhoArquivoBinario = CaminhoArquivos + arquivoMemoriaFitaDetalheData.NomeArquivoBinario;
            // The range always starts at reduction 1 and ends at the current counter, e.g. Crz 37
            // sends "1" to "37", with no zero padding.
            var crzInicio = 1.ToString();
            var crzFim = Crz.ToString();

            EpsonDeclaracoes.EPSON_Config_Habilita_EAD(false);
            check = EpsonDeclaracoes.EPSON_Obter_Arquivo_Binario_MFD(caminhoArquivo);
            TratarRetornoDoComando(check);

            // GetFileName followed by GetFileNameWithoutExtension drops both the directory and the
            // extension, e.g. "sub/mfd.bin" becomes "mfd". The library is then given
            // CaminhoArquivos + "mfd" as its output prefix.
            var caminhoArquivoSaida = Path.GetFileNameWithoutExtension(Path.GetFileName(caminhoArquivoBinario));
            caminhoArquivoSaida = CaminhoArquivos + caminhoArquivoSaida;

            // In this file the third argument is 1 with reduction-counter ranges, 0 with date
            // ranges and 2 with receipt-number ranges. This call differs from the CRZ export in
            // GerarArquivoMemoriaFiscalCrz only by its fifth argument, 2 instead of 1.
            check = EpsonDeclaracoes.EPSON_Obter_Dados_MF_MFD(crzInicio, crzFim, 1, 0, 2, 0, caminhoArquivoSaida);
            TratarRetornoDoComando(check);

            // The code expects the export to appear as the prefix plus "_CTP.txt", e.g.
            // CaminhoArquivos + "mfd_CTP.txt".
            var arquivoTemporario = caminhoArquivoSaida + "_CTP.txt";

            // The library's "_CTP.txt" output is renamed to the expected binary name before the
            // base class reads it, so the base generator always finds the file under
            // NomeArquivoBinario.
            RenomearArquivo(caminhoArquivoBinario, arquivoTemporario);

            // The binary download and the data export must both succeed first, because
            // TratarRetornoDoComando is called after each one before this point is reached.
            return GerarArquivoMemoriaFitaDetalhe(arquivoMemoriaFitaDetalheData);
        }


        /// <summary>
        /// The direct cast throws InvalidCastException if the descriptor is not an
        /// EcfArquivoMemoriaFiscalCrz. Unlike the detail-tape export, this downloads the
        /// fiscal-memory binary and ranges over the descriptor's CrzInicial and CrzFinal.
        /// </summary>
        public override string GerarArquivoMemoriaFiscalCrz(IEcfArquivoMemoria arquivoMemoriaFiscal)
        {
            int check;
            var arquivoMemoriaFiscalCrz = (EcfArquivoMemoriaFiscalCrz)arquivoMemoriaFiscal;
            var caminhoArquivo = CaminhoArquivos + arquivoMemoriaFiscalCrz.NomeArquivo;

            var caminhoArquivoBinario = CaminhoArquivos + arquivoMemoriaFiscalCrz.NomeArquivoBinario;
            var posicaoInicial = arquivoMemoriaFiscalCrz.CrzInicial.ToStringLeftZero(4);
            var posicaoFinal = arquivoMemoriaFiscalCrz.CrzFinal.ToStringLeftZero(4);

            EpsonDeclaracoes.EPSON_Config_Habilita_EAD(false);
            // The binary is written to NomeArquivo before the export, so a failed download stops
            // at TratarRetornoDoComando before any export is attempted.
            check = EpsonDeclaracoes.EPSON_Obter_Arquivo_Binario_MF(caminhoArquivo);
            TratarRetornoDoComando(check);

            var caminhoArquivoSaida = Path.GetFileNameWithoutExtension(Path.GetFileName(caminhoArquivoBinario));
            caminhoArquivoSaida = CaminhoArquivos + caminhoArquivoSaida;

            check = EpsonDeclaracoes.EPSON_Obter_Dados_MF_MFD(posicaoInicial, posicaoFinal, 1, 0, 1, 0, caminhoArquivoSaida);
            TratarRetornoDoComando(check);

            var arquivoTemporario = caminhoArquivoSaida + "_CTP.txt";

            RenomearArquivo(caminhoArquivoBinario, arquivoTemporario);

            return GerarArquivoMemoriaFiscal(arquivoMemoriaFiscal);

        }

        /// <summary>
        /// Same sequence as the CRZ variant, except that the range is two dates formatted as
        /// AaaaMmDd and the third export argument is 0. Both variants finish in
        /// GerarArquivoMemoriaFiscal.
        /// </summary>
        public override string GerarArquivoMemoriaFiscalData(IEcfArquivoMemoria arquivoMemoriaFiscal)
        {
            int check;
            var arquivoMemoriaFiscalData = (EcfArquivoMemoriaFiscalData)arquivoMemoriaFiscal;
            var caminhoArquivo = CaminhoArquivos + arquivoMemoriaFiscalData.NomeArquivo;

            var caminhoArquivoBinario = CaminhoArquivos + arquivoMemoriaFiscalData.NomeArquivoBinario;
            var dataInicio = arquivoMemoriaFiscalData.DataInicial.FormatarData(FormatoData.AaaaMmDd);
            var dataFim = arquivoMemoriaFiscalData.DataFinal.FormatarData(FormatoData.AaaaMmDd);

            EpsonDeclaracoes.EPSON_Config_Habilita_EAD(false);
            check = EpsonDeclaracoes.EPSON_Obter_Arquivo_Binario_MF(caminhoArquivo);
            TratarRetornoDoComando(check);

            var caminhoArquivoSaida = Path.GetFileNameWithoutExtension(Path.GetFileName(caminhoArquivoBinario));
            caminhoArquivoSaida = CaminhoArquivos + caminhoArquivoSaida;

            check = EpsonDeclaracoes.EPSON_Obter_Dados_MF_MFD(dataInicio, dataFim, 0, 0, 1, 0, caminhoArquivoSaida);
            TratarRetornoDoComando(check);
            var arquivoTemporario = caminhoArquivoSaida + "_CTP.txt";

            RenomearArquivo(caminhoArquivoBinario, arquivoTemporario);


            return GerarArquivoMemoriaFiscal(arquivoMemoriaFiscal);
        }

        /// <summary>
        /// Has no binary-download step and never reads NomeArquivo. Only the date-range export
        /// runs, with 3 as the fifth argument, and its output is renamed to NomeArquivoBinario.
        /// </summary>
        public override string GerarArquivoMemoriaTotalData(IEcfArquivoMemoria arquivoMemoriaTotal)
        {
            int check;
            var arquivoMemoriaTotalData = (EcfArquivoMemoriaTotalData)arquivoMemoriaTotal;

            var caminhoArquivoTotal = CaminhoArquivos + arquivoMemoriaTotalData.NomeArquivoBinario;

            var dataInicio = arquivoMemoriaTotalData.DataInicial.FormatarData(FormatoData.AaaaMmDd);
            var dataFim = arquivoMemoriaTotalData.DataFinal.FormatarData(FormatoData.AaaaMmDd);

            EpsonDeclaracoes.EPSON_Config_Habilita_EAD(false);
            var caminhoArquivoSaida = Path.GetFileNameWithoutExtension(Path.GetFileName(caminhoArquivoTotal));
            caminhoArquivoSaida = CaminhoArquivos + caminhoArquivoSaida;
            check = EpsonDeclaracoes.EPSON_Obter_Dados_MF_MFD(dataInicio, dataFim, 0, 0, 3, 0, caminhoArquivoSaida);
            TratarRetornoDoComando(check);

            var arquivoTemporario = caminhoArquivoSaida + "_CTP.txt";

            RenomearArquivo(caminhoArquivoTotal, arquivoTemporario);

            return GerarArquivoMemoriaTotal(arquivoMemoriaTotal);
        }

        /// <summary>
        /// Receipt-number mirror export. It has no binary download, and its output uses the
        /// "_ESP.txt" suffix instead of "_CTP.txt".
        /// </summary>
        public override string GerarArquivoEspelhoMemoriaFitaDetalheCoo(IEcfArquivoMemoria arquivoEspelhoMemoriaFiscal)
        {
            int check;
            var arquivoEspelhoMemoriaFitaDetalheCoo = (EcfArquivoEspelhoMemoriaFitaDetalheCoo)arquivoEspelhoMemoriaFiscal;

            var caminhoArquivoBinario = CaminhoArquivos + arquivoEspelhoMemoriaFitaDetalheCoo.NomeArquivoBinario;

            // Each receipt number is sent as six digits.
            var cooInicio = arquivoEspelhoMemoriaFitaDetalheCoo.CooInicial.ToStringLeftZero(6);

            var cooFim = arquivoEspelhoMemoriaFitaDetalheCoo.CooFinal.ToStringLeftZero(6);

            EpsonDeclaracoes.EPSON_Config_Habilita_EAD(false);
            var caminhoArquivoSaida = Path.GetFileNameWithoutExtension(Path.GetFileName(caminhoArquivoBinario));
            caminhoArquivoSaida = CaminhoArquivos + caminhoArquivoSaida;
            // The second argument is 65535 in both mirror exports and 0 in every other export call
            // in this file.
            check = EpsonDeclaracoes.EPSON_Obter_Dados_MF_MFD(cooInicio, cooFim, 2, 65535, 0, 0, caminhoArquivoSaida);
            TratarRetornoDoComando(check);

            var arquivoTemporario = caminhoArquivoSaida + "_ESP.txt";

            RenomearArquivo(caminhoArquivoBinario, arquivoTemporario);

            return GerarArquivoEspelhoMemoriaFitaDetalhe(arquivoEspelhoMemoriaFiscal);
        }

        /// <summary>
        /// Date-range counterpart of the COO mirror. It differs only in the AaaaMmDd range and a
        /// third argument of 0, and it ends in the same GerarArquivoEspelhoMemoriaFitaDetalhe.
        /// </summary>
        public override string GerarArquivoEspelhoMemoriaFitaDetalheData(IEcfArquivoMemoria arquivoEspelhoMemoriaFiscal)
        {
            int check;
            var arquivoEspelhoMemoriaFitaDetalheData = (EcfArquivoEspelhoMemoriaFitaDetalheData)arquivoEspelhoMemoriaFiscal;
            var caminhoArquivoBinario = CaminhoArquivos + arquivoEspelhoMemoriaFitaDetalheData.NomeArquivoBinario;
            var dataInicio = arquivoEspelhoMemoriaFitaDetalheData.DataInicial.FormatarData(FormatoData.AaaaMmDd);
            var dataFim = arquivoEspelhoMemoriaFitaDetalheData.DataFinal.FormatarData(FormatoData.AaaaMmDd);

            EpsonDeclaracoes.EPSON_Config_Habilita_EAD(false);
            var caminhoArquivoSaida = Path.GetFileNameWithoutExtension(Path.GetFileName(caminhoArquivoBinario));
            caminhoArquivoSaida = CaminhoArquivos + caminhoArquivoSaida;
            check = EpsonDeclaracoes.EPSON_Obter_Dados_MF_MFD(dataInicio, dataFim, 0, 65535, 0, 0, caminhoArquivoSaida);
            TratarRetornoDoComando(check);

            var arquivoTemporario = caminhoArquivoSaida + "_ESP.txt";

            RenomearArquivo(caminhoArquivoBinario, arquivoTemporario);

            return GerarArquivoEspelhoMemoriaFitaDetalhe(arquivoEspelhoMemoriaFiscal);
        }

        /// <summary>
        /// Both binaries are requested in one call. Here the fiscal-memory file gets NomeArquivo
        /// and the other gets NomeArquivo + "_mfd"; the detail-tape variant below swaps the roles.
        /// Unlike the other exports, these names are passed without CaminhoArquivos.
        /// </summary>
        public override string GerarArquivoBinarioMemoriaFiscalData(IEcfArquivoMemoria arquivoMemoriaFiscal)
        {
            int check;
            var arquivoMemoriaFiscalData = (EcfArquivoBinarioMemoriaFiscalData)arquivoMemoriaFiscal;
            var dataInicio = arquivoMemoriaFiscalData.DataInicial.FormatarData(FormatoData.AaaaMmDd);
            var dataFim = arquivoMemoriaFiscalData.DataFinal.FormatarData(FormatoData.AaaaMmDd);
            check = EpsonDeclaracoes.EPSON_Obter_Arquivos_Binarios(dataInicio, dataFim, 0, arquivoMemoriaFiscalData.NomeArquivo, arquivoMemoriaFiscalData.NomeArquivo + "_mfd");
            TratarRetornoDoComando(check);

            return GerarArquivoBinarioMemoriaFiscal(arquivoMemoriaFiscal);
        }

        public override string GerarArquivoBinarioMemoriaFitaDetalheData(IEcfArquivoMemoria arquivoMemoriaFiscal)
        {
            int check;
            var arquivoMemoriaFiscalData = (EcfArquivoBinarioMemoriaFitaDetalheData)arquivoMemoriaFiscal;
            var dataInicio = arquivoMemoriaFiscalData.DataInicial.FormatarData(FormatoData.AaaaMmDd);
            var dataFim = arquivoMemoriaFiscalData.DataFinal.FormatarData(FormatoData.AaaaMmDd);
            // The detail-tape file gets NomeArquivo itself and the fiscal-memory file gets the
            // "_mf" suffix, mirroring GerarArquivoBinarioMemoriaFiscalData.
            check = EpsonDeclaracoes.EPSON_Obter_Arquivos_Binarios(dataInicio, dataFim, 0, arquivoMemoriaFiscalData.NomeArquivo + "_mf", arquivoMemoriaFiscalData.NomeArquivo);
            TratarRetornoDoComando(check);

            return GerarArquivoBinarioMemoriaFitaDetalhe(arquivoMemoriaFiscal);
        }

        public override void AbrirRelatorioGerencial(int id)
        {
            // When no report in RelatoriosGerenciais has this id, indice is null and is passed to
            // the library unchanged.
            var indice = RelatoriosGerenciais.FirstOrDefault(rel => rel.Id == id)?.Indice;
            ExecutarComando(() => EpsonDeclaracoes.EPSON_Relatorio_Nao_Fiscal(indice));
        }

        public override void FecharRelatorioGerencial()
        {
            ExecutarComando(() => EpsonDeclaracoes.EPSON_Fecha_Relatorio());
        }

        public override void ImprimirRelatorioGerencial(IList<string> linhas)
        {
            // The lines are joined with no separator, so any line breaks must already be inside
            // the strings. Aggregate with a string.Empty seed returns an empty string for an empty
            // list instead of throwing. The joined text is cut into pieces of 1000 by
            // SplitInParts.
            var linhasQuebradas = linhas
                .Aggregate(string.Empty, (a, b) => a + b)
                .SplitInParts(1000);

            foreach (var linha in linhasQuebradas)
            {
                // Each piece is sent and checked in order, so an earlier piece is already printed
                // when a later one returns an error.
                var resultado = EpsonDeclaracoes.EPSON_NaoFiscal_Imprimir_LinhaEX(linha);

                TratarRetornoDoComando(resultado);
            }
        }

        public override void AvancarLinhasRelatorioGerencial(int numeroLinhas)
        {
            // Prints one line containing a single space per iteration, so zero or a negative count
            // prints nothing.
            for (int i = 0; i < numeroLinhas; i++)
            {
                var resultado = EpsonDeclaracoes.EPSON_NaoFiscal_Imprimir_Linha(" ");
                TratarRetornoDoComando(resultado);
            }
        }

        public override void EmitirSangria(decimal valor)
        {
            ExecutarComando(() => EpsonDeclaracoes.EPSON_Sangria(valor));
        }

        public override void EmitirSuprimento(decimal valor)
        {
            ExecutarComando(() => EpsonDeclaracoes.EPSON_Suprimento(valor));
        }

        public override void CadastrarAliquota(Tributacao tipo, decimal percentual)
        {
            // The base registration runs before the printer is configured.
            base.CadastrarAliquota(tipo, percentual);

            // Both separators are removed, so the result does not depend on the culture's decimal
            // mark. For example, 18 becomes "018.00" or "018,00" and then "01800", and 7.5 becomes
            // "00750".
            var param = percentual.ToString("000.00").Replace(",", "").Replace(".", "");
            // Only Tributacao.ISENCAO sets the flag; every other type sends false.
            var isencao = tipo == Tributacao.ISENCAO;
            var resultado = EpsonDeclaracoes.EPSON_Config_Aliquota(param, isencao);
            TratarRetornoDoComando(resultado);

        }


        #endregion
    }
}
