/*
 * Builds the tab set of the other-information form for one product or service. The constructor
 * adds product tabs, then service tabs, each set guarded by whether the other kind is a null
 * object, and may then preselect the stock tab. Products whose stock passes the checks in
 * AdicionarAbasProduto also get traceability and stock-history tabs, linked by a callback that
 * jumps from an item to its history.
 */
using System.Linq;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Model.Sistemas;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.ProdutosServicos.ViewModels.OutrasInformacoes
{
    public class ProdutosServicosOutrasInformacoesFormulario : Formulario
    {
        /// <summary>
        /// Set only when the stock-history tab is created and null otherwise, which
        /// VisualizarMovimentacoesItemEstoque checks.
        /// </summary>
        private InformacaoAbaViewModel _abaHistoricoEstoque;

        public ProdutosServicosOutrasInformacoesFormulario(ProdutosServicosOutrasInformacoesViewModel viewModel, IWService service)
        {
            AdicionarAbasProduto(viewModel, service);
            AdicionarAbasServico(viewModel, service);
            // Runs after both tab sets exist because it searches Abas; for a service there is no
            // EstoqueEmpresaViewModel tab, so FirstOrDefault yields null and that is what IndexOf
            // looks up.
            if (viewModel.PosicionarAbaEstoques)
            {
                AbaSelecionada = Abas.IndexOf(Abas.FirstOrDefault(x => x.ViewModel is EstoqueEmpresaViewModel));
            }
        }

        private void AdicionarAbasProduto(ProdutosServicosOutrasInformacoesViewModel viewModel, IWService service)
        {
            // Product tabs are added only when Servico is the null object, and tab order follows
            // the order of the calls below.
            if (!viewModel.ProdutoServicoEmpresaDto.ProdutoServico.Servico.Is<ServicoDtoNull>()) return;

            AdicionarProjetarAbas
                (
                new InformacaoAbaViewModel(new RotatividadeViewModel(viewModel.Dto.Rotatividade, viewModel.ProdutoServicoEmpresaDto)),
                new InformacaoAbaViewModel(new PrecosViewModel(viewModel.Dto, viewModel.ProdutoServicoEmpresaDto)),
                new InformacaoAbaViewModel(new MovimentacaoAcumuladaPessoaViewModel(viewModel.Dto, viewModel.ProdutoServicoEmpresaDto)),
                new InformacaoAbaViewModel(new HistoricoMovimentacaoViewModel(viewModel.ProdutoServicoEmpresaDto, service)),
                new InformacaoAbaViewModel(new MovimentacaoMensalViewModel(viewModel.ProdutoServicoEmpresaDto, service)),
                new InformacaoAbaViewModel(new VendedorViewModel(viewModel.ProdutoServicoEmpresaDto, service)),
                new InformacaoAbaViewModel(new EstoqueEmpresaViewModel(viewModel.Dto.EstoquesEmpresa, viewModel.ProdutoServicoEmpresaDto))
                );

            // The physical-stock tab appears only when DadosSistema allows the
            // AdministradorIndustria function.
            if (DadosSistema.PodeExecutarFuncao(typeof(AdministradorIndustria)))
            {
                AdicionarProjetarAbas
                (
                    new InformacaoAbaViewModel(new EstoqueFisicoViewModel(viewModel.Dto.EstoquesFisicosProduto, viewModel.ProdutoServicoEmpresaDto))
                );
            }

            AdicionarProjetarAbas
                (
                    new InformacaoAbaViewModel(new MovimentacaoReservasViewModel(viewModel.Dto, viewModel.ProdutoServicoEmpresaDto))
                );

            var item = viewModel.ProdutoServicoEmpresaDto.ProdutoEmpresa.Estoque;
            // Stops here, leaving the history field null, when the stock is normal, is the null
            // object, or still accepts an initial stock.
            if (item.IsNormal ||item.Is<EstoqueDtoNull>() ||  item.PodeAdicionarEstoqueInicial) return;

            if (DadosSistema.PodeExecutarFuncao(typeof(AdministradorIndustria)))
            {
                AdicionarProjetarAbas
                (
                    new InformacaoAbaViewModel(new RastreabilidadeViewModel(viewModel.ProdutoServicoEmpresaDto, service,VisualizarMovimentacoesItemEstoque))
                    );
            }

            _abaHistoricoEstoque = new InformacaoAbaViewModel(new HistoricoEstoqueViewModel(viewModel.ProdutoServicoEmpresaDto, service));
            AdicionarProjetarAbas
                (
                    _abaHistoricoEstoque
                );
        }

        private void AdicionarAbasServico(ProdutosServicosOutrasInformacoesViewModel viewModel, IWService service)
        {
            // Service tabs are added only when Produto is the null object, so if both are null
            // objects both sets are added.
            if (!viewModel.ProdutoServicoEmpresaDto.ProdutoServico.Produto.Is<ProdutoDtoNull>()) return;
            AdicionarProjetarAbas
                (
                new InformacaoAbaViewModel(new PrecosViewModel(viewModel.Dto, viewModel.ProdutoServicoEmpresaDto)),
                new InformacaoAbaViewModel(new HistoricoMovimentacaoViewModel(viewModel.ProdutoServicoEmpresaDto, service)),
                new InformacaoAbaViewModel(new TecnicoViewModel(viewModel.ProdutoServicoEmpresaDto, service))
                );

        }

        private void VisualizarMovimentacoesItemEstoque(string idItemEstoque)
        {
            // Does nothing when the history tab was never created; otherwise it positions that tab
            // on the item and selects it.
            if (_abaHistoricoEstoque.IsNull()) return;
            ((HistoricoEstoqueViewModel)_abaHistoricoEstoque.ViewModel).PosicionarNoItem(idItemEstoque);
            AbaSelecionada = Abas.IndexOf(_abaHistoricoEstoque);
        }
    }
}
