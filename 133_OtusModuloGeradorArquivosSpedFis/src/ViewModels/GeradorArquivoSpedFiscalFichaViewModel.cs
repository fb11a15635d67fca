/*
 * Ficha view model for generating the Sped Fiscal file: it passes a title, the process-execution
 * service and the WCF service to the generic generator base, and supplies the output folder, file
 * name, period bounds and type label through overrides. Each override is computed on every read
 * from the Dto and the session, so later edits to the dates or the selected profile change what it
 * returns.
 */
using System;
using System.IO;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GeradorArquivosSpedFiscal.ViewModels
{
    public class GeradorArquivoSpedFiscalFichaViewModel : FichaBaseGeradorArquivo<GeradorArquivoSpedFiscalDto, Passo1ViewModel, IGeradorArquivoSpedFiscalModuleService>
    {
        private readonly ISessao _sessao;

        public GeradorArquivoSpedFiscalFichaViewModel(IWService service, ISessao sessao, IExecutarProcessoService executarProcessoService)
            : base("Geração do Arquivo Sped Fiscal", executarProcessoService, service)
        {
            _sessao = sessao;
        }

        protected override string DiretorioArquivo
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fiscal"); }
        }

        protected override string NomeArquivo
        {
            // Both dates are written as eight digits, day then month then four-digit year, and the
            // session's selected profile and its company must be set when this is read.
            get { return string.Format("SpedFiscal_{0}_{1:ddMMyyyy}_{2:ddMMyyyy}.txt", _sessao.Perfis.ItemSelecionado.Empresa.Nome, Dto.DataInicial, Dto.DataFinal); }
        }

        protected override DateTime PeriodoInicio
        {
            get { return Dto.DataInicial; }
        }

        protected override DateTime PeriodoFim
        {
            get { return Dto.DataFinal; }
        }

        protected override string TipoArquivoCompartilhando
        {
            get { return "Sped Fiscal"; }
        }
    }
}
