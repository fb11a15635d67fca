namespace MelriRa.Infrastructure.Crosscutting.DFe.ConhecimentoTransporteEletronico.Services.Eventos
{
    using System;
    using Classes.DistribuicaoInformacoesDFe;
    using Enums;
    using Util.Configuracoes;

    /// <summary>
    /// Asks the national environment for the transport documents of interest to the company
    /// after the last NSU; only 137 (none found) and 138 (documents found) are answers, anything
    /// else is rejected and written to an error file.
    /// </summary>
    public class DistribuirInformacoesDfeService : EventoBaseServiceCTe<DistDFeInt, RetDistDFeInt>
    {
        public DistribuirInformacoesDfeService(Configuracao configuracao, DistDFeInt distDFeInt)
            : base(configuracao, distDFeInt, ServicoCTe.CteDistribuicaoDFe)
        {
        }

        protected override void ProcessarRetorno()
        {
            if (Retorno.cStat == 137 || Retorno.cStat == 138)
                return;

            GeradorArquivos.GerarArquivoDeErros(Retorno.ObterNomeDoArquivoDeErro(DateTime.Now.ToString("yyyyMMddHHmmss")), $"{Retorno.cStat} - {Retorno.xMotivo}.");
            Rejeicao(Retorno.cStat, Retorno.xMotivo);
        }
    }
}
