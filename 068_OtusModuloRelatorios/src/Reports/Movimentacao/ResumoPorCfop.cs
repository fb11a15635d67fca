/*
 * Lets the user pick filters, then loads CFOP totals from a remote service into the pivot grid
 * built in the designer. The constructor creates one view model per filter and adds them to
 * Parametros in the order they are shown. SubTituloRelatorio and ObterRelatorio read the current
 * values of those same view models, so the user's choices must be set before ObterRelatorio is
 * called. The returned report is this same instance, now bound to the service result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using DevExpress.XtraReports.UI;
using MelriRa.Application.Main.Dto.Auxiliares.Configuracoes;
using MelriRa.Application.Main.Dto.Cadastros.TributacoesEstadual;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Proxy;
using MelriRa.Infrastructure.Crosscutting.Dto;
using MelriRa.Infrastructure.Crosscutting.Model.TiposFiltroData;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Report.Events;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels.Tipos;

// ReSharper disable once CheckNamespace
namespace Otus.Modulo.Relatorios.Reports.Movimentacao
{
    public partial class ResumoPorCfop : XtraReport, IRelatorioParametros, IRelatorioGeracaoAutomatica
    {
        /// <summary>
        /// Fixed at construction and passed unchanged as the first argument of every
        /// ObterTotalizacaoCfop call.
        /// </summary>
        readonly bool _saida;
        readonly SelecaoViewModel<OperacaoFiscalDto> _operacaoFiscal;
        readonly DataViewModel _dataFinal;
        readonly DataViewModel _dataInicial;
        readonly ComboBoxViewModel _tiposFiltroData;
        readonly BoleanoViewModel _consolidado;
        bool _favorito;

        /// <summary>
        /// Inicializa a propriedade <see cref="Parametros"/> desta classe.
        /// O que indica na tela os parâmetros que podem ser escolhidos pelo usuário na geração do relatório.
        /// </summary>
        public IList<TipoViewModelBase> Parametros { get; protected set; } = new List<TipoViewModelBase>();

        public ResumoPorCfop(bool saida)
        {
            _saida = saida;
            InitializeComponent();

            // Created even when it is not shown, so ObterRelatorio can always read Valor, which
            // stays false when the parameter is hidden.
            _consolidado = new BoleanoViewModel(new BoleanoDto() { Titulo = "Consolidado", Valor = false }, "");
            // Only a matrix company in a matrix/branch setup gets the consolidated option.
            if (DadosSistema.IsMatrizFilial && DadosSistema.IsMatriz)
            {
                Parametros.Add(_consolidado);
            }
            _operacaoFiscal = new SelecaoViewModel<OperacaoFiscalDto>(new SelecaoDto() { Titulo = "CFOP" }, "OperacaoFiscalListaView", true);
            Parametros.Add(_operacaoFiscal);
            _dataInicial = new DataViewModel(new TipoDto() { Titulo = "Data inicial" });
            Parametros.Add(_dataInicial);
            _dataFinal = new DataViewModel(new TipoDto() { Titulo = "Data final" });
            Parametros.Add(_dataFinal);
            // Copies each TiposFiltroData entry into a code/description pair so the combo box can
            // list it.
            var lista = new List<CodigoDescricaoDto>(TiposFiltroData.Dados.Select(x => new CodigoDescricaoDto() { Codigo = x.Codigo, Descricao = x.Descricao }));
            _tiposFiltroData = new ComboBoxViewModel(new ComboBoxDto() { Titulo = "Tipo de data", Opcoes = lista }, "");
            Parametros.Add(_tiposFiltroData);
        }

        public string TituloRelatorio { get { return "Resumo por CFOP"; } }

        public string SubTituloRelatorio {
            get {
                var subTitulo = string.Format("De {0:dd/MM/yyyy} até {1:dd/MM/yyyy}.", _dataInicial.DataHora, _dataFinal.DataHora);
                // The CFOP part is appended only when a CFOP was chosen, which keeps the subtitle
                // in line with the optional filter.
                if (!string.IsNullOrEmpty(_operacaoFiscal.Referencia))
                {
                    subTitulo += string.Format(" CFOP: {0}", _operacaoFiscal.DescricaoReferencia);
                }
                return subTitulo;
            } 
        }
        public bool Retrato { get { return false; } }

        public string DescricaoDetalhada
        {
            get { return "Resumo de valores acumulados por CFOP com filtro por CFOP.\nSe o CFOP não for informado, o relatório irá ignorar este filtro."; }
        }
        public bool Favorito
        {
            get
            {
                return _favorito;
            }
            set
            {
                _favorito = value;
                // Publishes an event on every assignment, even if the value did not change.
                DadosSistema.GetEventPublisher().Publish(new FavoritouRelatorioEvent(this, value));
            }
        }

        public async Task<XtraReport> ObterRelatorio()
        {
            // Replaces the design-time type binding with the service result. The pivot grid then
            // groups that result by Numero and Tipo in rows and Cfop in columns, and sums Total.
            this.objectDataSource1.DataSource = await DadosSistema.GetService().Canal((IMovimentacaoRelatorioModuleService service) =>
                    service.ObterTotalizacaoCfop(_saida, _dataInicial.DataHora, _dataFinal.DataHora, _tiposFiltroData.ComboBox.ItemSelecionado.Codigo,
                        _operacaoFiscal.Referencia, _consolidado.Valor));
            return this;
        }
    }
}
