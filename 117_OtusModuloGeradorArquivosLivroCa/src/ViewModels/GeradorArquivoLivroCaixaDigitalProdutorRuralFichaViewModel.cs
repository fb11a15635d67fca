/*
 * Ficha view model that produces the LCPDR text file. Each navigation creates a fresh DTO, and the
 * form built from it shares that DTO with the step view models that fill in the period. The base
 * class reads the directory, file name, period and type tag overridden here. The name combines the
 * selected profile's company name with both dates, so a profile must already be selected when it
 * is read.
 */
using System;
using System.IO;
using System.Windows;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Prism.Regions;

namespace Otus.Modulo.GeradorArquivosLivroCaixaDigitalProdutorRural.ViewModels {
    public class GeradorArquivoLivroCaixaDigitalProdutorRuralFichaViewModel : FichaBaseGeradorArquivo<GeradorArquivoLivroCaixaDigitalProdutorRuralDto, Passo1ViewModel, IGeradorArquivoLivroCaixaDigitalProdutorRuralModuleService> {
        private readonly ISessao _sessao;

        public GeradorArquivoLivroCaixaDigitalProdutorRuralFichaViewModel(IWService service, IExecutarProcessoService executarProcessoService, ISessao sessao)
            : base(string.Empty, executarProcessoService, service) {
            _sessao = sessao;
        }

        protected override void OnParametroInformado(object sender, NavigationParameters navigationParameters) {
            // The DTO is replaced before the base call, so each opening of the ficha starts from
            // new values rather than the previous run's.
            Dto = new GeradorArquivoLivroCaixaDigitalProdutorRuralDto();
            base.OnParametroInformado(sender, navigationParameters);
        }

        protected override void CriarFormulario() {
            Formulario = new GeradorArquivoLivroCaixaDigitalProdutorRuralFormulario(Dto);
        }

        protected override string DiretorioArquivo {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fiscal"); }
        }

        protected override string NomeArquivo {
            get {
                // Both dates use ddMMyyyy, so the 5th of March becomes 0503 followed by the
                // four-digit year, and the company name is inserted unchanged.
                return string.Format("LCPDR_{0}_{1:ddMMyyyy}_{2:ddMMyyyy}.txt",
                    _sessao.Perfis.ItemSelecionado.Empresa.Nome, Dto.DataInicial.Date, Dto.DataFinal.Date);
            }
        }

        protected override DateTime PeriodoInicio {
            get { return Dto.DataInicial; }
        }

        protected override DateTime PeriodoFim {
            get { return Dto.DataFinal; }
        }

        protected override string TipoArquivoCompartilhando {
            get { return "LCPDR"; }
        }

        public override void Dispose() {
            ExecutarCommand = null;
            base.Dispose();
        }
    }
}
