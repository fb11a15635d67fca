/*
 * Represents one produced product with its raw materials and recalculates and saves its cost.
 * AtualizarCusto fetches the product, loads simulator parameters into _simuladorCustoDto through
 * ObterParametrosSimuladorCusto, has the service recompute raw material costs, runs the cost
 * simulation on those values and, after an optional yes/no prompt, saves the product. The saved
 * result is fed back through ComProdutoServicoEmpresa. Instances come from Init,
 * ComProdutoServicoEmpresa and Criar. Only the private constructor that Criar calls creates
 * AtualizarCustoCommand and hides the loader.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;
using DevExpress.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.Services;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Industrias.Custos;
using MelriRa.Application.Main.Dto.Industrias.FichasTecnicas;
using MelriRa.Application.Main.Dto.Industrias.SimuladoresCusto;
using MelriRa.Distributed.Wcf.Main.Contracts;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.IndustriasModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.AtualizacoesCustoMateriaPrima.ViewModels
{
    public class ProdutoProduzidoViewModel : BindableBase
    {
        /// <summary>
        /// Filled by ObterParametrosSimuladorCusto and read right after it in AtualizarCusto; on a
        /// failed fetch it keeps whatever an earlier call left, which is null on the first run.
        /// </summary>
        private SimuladorCustoDto _simuladorCustoDto;

        public ProdutoProduzidoViewModel()
        {
        }

        private ProdutoProduzidoViewModel(ProdutoServicoEmpresaDto produtoServicoEmpresa,
            IEnumerable<MateriaPrimaViewModel> materiasPrimas)
        {
            ProdutoServicoEmpresa = produtoServicoEmpresa;
            MateriasPrimas = materiasPrimas;
            LoaderVisivel = Visibility.Collapsed;
            AtualizarCustoCommand = new AsyncCommand(AtualizarCusto);
        }

        public ProdutoServicoEmpresaDto ProdutoServicoEmpresa
        {
            get => GetProperty(() => ProdutoServicoEmpresa);
            set => SetProperty(() => ProdutoServicoEmpresa, value);
        }

        public IEnumerable<MateriaPrimaViewModel> MateriasPrimas
        {
            get => GetProperty(() => MateriasPrimas);
            set => SetProperty(() => MateriasPrimas, value);
        }

        public async Task AtualizarCusto()
        {
            // The loader shown here is hidden only in the continuation of the final save.
            LoaderVisivel = Visibility.Visible;
            var dto = await DadosSistema.GetService().Canal<IProdutoServicoModuleService, Task<ProdutoServicoEmpresaDto>>(x => x.AtualizarDtoAsync(ProdutoServicoEmpresa));
            try
            {
                await ObterParametrosSimuladorCusto();

                var dtoResultado = await DadosSistema.GetService().Canal<IProdutoServicoModuleService, Task<ProdutoServicoEmpresaDto>>(x => x.AtualizarCustosMateriasPrimas(dto.Id));

                // Returning here still runs the finally block, so the product is saved without the
                // recalculated values.
                if (HelperObject.IsNull(_simuladorCustoDto)) return;

                _simuladorCustoDto.OutrosCustos = dtoResultado.ProdutoEmpresa.FichaTecnica.OutrosCustos;
                _simuladorCustoDto.PrevisaoProducao = dtoResultado.ProdutoEmpresa.FichaTecnica.PrevisaoProducao;
                _simuladorCustoDto.ValorCustoMateriaPrima = dtoResultado.ProdutoEmpresa.FichaTecnica.ValorCustoMateriaPrima;
                _simuladorCustoDto.TempoProducao = dtoResultado.ProdutoEmpresa.FichaTecnica.TempoProducao;
                // Incidences and desired profit come from the first cost entry of the DTO fetched
                // before the raw material update, and fall back to 0 when it has no cost entries.
                _simuladorCustoDto.CustoTotalIncidencias = dto.ProdutoEmpresa.FichaTecnica.Custos.Any() ? dto.ProdutoEmpresa.FichaTecnica.Custos.FirstOrDefault().TotalIncidencias : 0;
                _simuladorCustoDto.PercentualLucroLiquidoDesejado = dto.ProdutoEmpresa.FichaTecnica.Custos.Any() ? dto.ProdutoEmpresa.FichaTecnica.Custos.FirstOrDefault().PercentualLucro : 0;


                CalculosIndustriaService calc = CalculosIndustriaService.Criar().ComParametros(_simuladorCustoDto);
                var custoUnitario = calc.CalculoSimuladorCusto.PrecoCusto;
                // The cost price is set without asking; the sale price changes only after the user
                // confirms below.
                dto.Preco.Custo.Valor = custoUnitario;
                dto.ProdutoEmpresa.FichaTecnica = dtoResultado.ProdutoEmpresa.FichaTecnica;

                // No prompt when the simulation is flagged inconsistent or the computed sale price
                // already equals the current one.
                if (_simuladorCustoDto.Inconsistencia || dto.Preco.Venda.Valor == calc.CalculoSimuladorCusto.PrecoVenda) return;

                if (DialogoFactory.MostrarDialogoSimNao(string.Format("Deseja atualizar o preço de venda de {0} para {1}", dto.Preco.Venda.Valor.FormatarCampoValor(), calc.CalculoSimuladorCusto.PrecoVenda.FormatarCampoValor())) == MessageBoxResult.Yes)
                {
                    dto.Preco.Venda.Valor = calc.CalculoSimuladorCusto.PrecoVenda;
                }
            }
            finally
            {
                // The continuation runs whether or not the save failed: it hides the loader, then
                // either shows the exception or reloads this item, including its raw material
                // list, from the saved DTO.
                await DadosSistema.GetService().Canal<IProdutoServicoModuleService, Task<ProdutoServicoEmpresaDto>>(x => x.AtualizarAsync(dto))
                    .ContinueWith(task =>
                    {
                        LoaderVisivel = Visibility.Collapsed;

                        if (task.IsFaulted)
                        {
                            HelperException.ShowLastException(task.Exception);
                        }
                        else
                        {
                            ComProdutoServicoEmpresa(task.Result);
                        }
                    });
            }
        }

        private async Task ObterParametrosSimuladorCusto()
        {
            // Without a service the method returns and _simuladorCustoDto stays as it was.
            if (HelperObject.IsNull(DadosSistema.GetService()))
            {
                return;
            }

            await DadosSistema.GetService().Canal<ISimuladorCustoModuleService, Task<SimuladorCustoDto>>(x => x.ObterParaCadastro()).ContinueWith(task =>
            {
                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception);
                }
                else
                {
                    _simuladorCustoDto = task.Result;
                }
            });
        }

        #region Fluente
        public static ProdutoProduzidoViewModel Init()
        {
            return new ProdutoProduzidoViewModel();
        }

        public ProdutoProduzidoViewModel ComProdutoServicoEmpresa(ProdutoServicoEmpresaDto produtoServicoEmpresa)
        {
            ProdutoServicoEmpresa = produtoServicoEmpresa;
            // SelectMany flattens the raw materials of every production step into one sequence; it
            // is a deferred query, so the MateriaPrimaViewModel objects are rebuilt each time
            // MateriasPrimas is enumerated.
            MateriasPrimas = produtoServicoEmpresa.ProdutoEmpresa.FichaTecnica.EtapasProducao.SelectMany(x => x.MateriasPrimas.Select(y => MateriaPrimaViewModel.Init().ComDescricao(y.Descricao).ComUnidadeMedida(y.UnidadeMedida).ComCustoUnitario(y.PrecoCusto).ComQuantidade(y.Quantidade).ComCustoTotal(y.Total).Criar()));
            return this;
        }

        public ProdutoProduzidoViewModel Criar()
        {
            // Passes the same DTO and raw material sequence to the private constructor, which is
            // where the command and loader state are set up.
            return new ProdutoProduzidoViewModel(ProdutoServicoEmpresa, MateriasPrimas);
        }
        #endregion

        public Visibility LoaderVisivel
        {
            get => GetProperty(() => LoaderVisivel);
            set => SetProperty(() => LoaderVisivel, value);
        }

        public ICommand AtualizarCustoCommand { get; set; }
    }
}
