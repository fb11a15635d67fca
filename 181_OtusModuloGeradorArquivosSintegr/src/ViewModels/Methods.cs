/*
 * Ficha view model that drives generation of the Sintegra file. On navigation it starts from a new
 * DTO. It then builds a six-tab form from the default parameters fetched from the module service.
 * The form passes the ObterUfs delegate down to step one, so the list of UFs loads only when
 * needed, using this view model's Dto dates at call time. Overrides give the base the output
 * folder, the file name, the period and the share type.
 */
using System;
using System.Collections.Generic;
using MelriRa.Application.Main.Dto.Auxiliares.ArquivosFiscais;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Dto.Cadastros.UFs;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Service;
using MelriRa.Infrastructure.Crosscutting.Sintegra.Types;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;

namespace Otus.Modulo.GeradorArquivosSintegra.ViewModels
{
    public class GeradorArquivoSintegraFichaViewModel
        : FichaBaseGeradorArquivo<GeradorArquivoSintegraDto, Passo1ViewModel, IGeradorArquivoSintegraModuleService>
    {
        private readonly IWService _service;
        private readonly ISessao _sessao;

        public GeradorArquivoSintegraFichaViewModel(IWService service, IExecutarProcessoService executarProcessoService, ISessao sessao)
            : base(string.Empty, executarProcessoService, service)
        {
            _service = service;
            _sessao = sessao;
        }

        protected override void OnParametroInformado(object sender, Prism.Regions.NavigationParameters navigationParameters)
        {
            // The new DTO is assigned before the base handler runs. The base, NomeArquivo and
            // ObterUfs then all read this instance rather than the one left by an earlier
            // navigation.
            Dto = new GeradorArquivoSintegraDto();
            base.OnParametroInformado(sender, navigationParameters);
        }

        protected override void CriarFormulario()
        {
            // Default parameters come from the DadosSistema service channel, not the injected
            // _service. The returned DTO is the one the form's tabs share.
            var dto = DadosSistema.GetService().Canal<IGeradorArquivoSintegraModuleService, GeradorArquivoSintegraDto>(s => s.ObterParametrosArquivoSintegraDto());
            base.Formulario = new GeradorArquivoSintegraFormulario(dto, ObterUfs);
        }

        /// <summary>
        /// Files are written to a "Fiscal" folder under the application's base directory.
        /// </summary>
        protected override string DiretorioArquivo => System.IO.Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Fiscal");
        protected override string NomeArquivo
        {
            get
            {
                // Dates are formatted day-month-year with no separators. For example, a period
                // from day 01 to day 31 of month 03 gives "Sintegra_<empresa>_0103yyyy_3103yyyy".
                // The company name comes from the session's selected profile.
                var nome = string.Format("Sintegra_{0}_{1:ddMMyyyy}_{2:ddMMyyyy}", _sessao.Perfis.ItemSelecionado.Empresa.Nome, Dto.DataInicial.Date, Dto.DataFinal.Date);
                // A UF suffix is added only when the selected UF has a non-blank Sigla.
                // Dto.UFArquivo itself must not be null, because its Sigla is read.
                if (!string.IsNullOrWhiteSpace(Dto.UFArquivo.Sigla))
                    nome = nome + "_" + Dto.UFArquivo.Sigla;

                nome += ".txt";
                return nome;
            }
        }

        protected override DateTime PeriodoInicio => Dto.DataInicial;
        protected override DateTime PeriodoFim => Dto.DataFinal;
        protected override string TipoArquivoCompartilhando => "Sintegra";

        public override void Dispose()
        {
            ExecutarCommand = null;
            base.Dispose();
        }

        private IEnumerable<UFDto> ObterUfs()
        {
            // Queries the UFs for the Dto's current start and end dates. Call it only after the
            // period is set, or the list reflects stale dates.
            return _service.Canal<IGeradorArquivoSintegraModuleService, IEnumerable<UFDto>>(x => x.ObterUFsDestinatarioMovimentacao(Dto.DataInicial, Dto.DataFinal));
        }
    }

    /// <summary>
    /// Form holding the six step tabs, all built around the same DTO instance. Only step one also
    /// receives the UF-loading delegate.
    /// </summary>
    public class GeradorArquivoSintegraFormulario : FormularioEditavel<GeradorArquivoSintegraDto>
    {
        public GeradorArquivoSintegraFormulario(GeradorArquivoSintegraDto dto, Func<IEnumerable<UFDto>> obterUfs) : base(dto)
        {
            AdicionarProjetarAbas(
                new Passo1AbaViewModel(new Passo1ViewModel(dto, obterUfs)),
                new Passo2AbaViewModel(new Passo2ViewModel(dto)),
                new Passo3AbaViewModel(new Passo3ViewModel(dto)),
                new Passo4AbaViewModel(new Passo4ViewModel(dto)),
                new Passo5AbaViewModel(new Passo5ViewModel(dto)),
                new Passo6AbaViewModel(new Passo6ViewModel(dto)));
        }
    }
}
