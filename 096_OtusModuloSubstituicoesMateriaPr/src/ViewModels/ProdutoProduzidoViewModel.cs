/*
 * Represents one produced product in a raw material substitution list. It carries the source and
 * target raw materials, the product's flattened raw material lines and a selection flag. It is
 * built like MateriaPrimaViewModel: Init gives an empty instance, the Com methods fill it, and
 * Criar hands every value to the private constructor. That constructor also creates
 * AtualizarCustoCommand and marks the item as selected. The command passes the product to the
 * AtualizarCusto callback supplied by the caller, which decides how cost is recalculated.
 * Properties backed by GetProperty and SetProperty raise change notifications for binding.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Application.Main.Dto.Industrias.FichasTecnicas;

namespace Otus.Modulo.SubstituicoesMateriaPrima.ViewModels
{
    public class ProdutoProduzidoViewModel : BindableBase
    {

        public Action<ProdutoServicoEmpresaDto> AtualizarCusto { get; set; }
        public ProdutoServicoEmpresaDto ProdutoServicoEmpresa { get { return GetProperty(() => ProdutoServicoEmpresa); } set { SetProperty(() => ProdutoServicoEmpresa, value); } }
        public ProdutoProduzidoViewModel()
        {
            
        }

        /// <summary>
        /// Only this constructor, reached through Criar, assigns AtualizarCustoCommand. An instance
        /// taken straight from Init has a null command.
        /// </summary>
        private ProdutoProduzidoViewModel(ProdutoServicoEmpresaDto produtoServicoEmpresa, ProdutoServicoEmpresaDto materiaPrimaOrigem, ProdutoServicoEmpresaDto materiaPrimaDestino, IEnumerable<MateriaPrimaViewModel> materiasPrimas, Action<ProdutoServicoEmpresaDto> atualizarCusto)
        {
            AtualizarCustoCommand = new DelegateCommand(AtualizarCustoMateriaPrima);
            ProdutoServicoEmpresa = produtoServicoEmpresa;
            MateriaPrimaOrigem = materiaPrimaOrigem;
            MateriaPrimaDestino = materiaPrimaDestino;
            MateriasPrimas = materiasPrimas;
            AtualizarCusto = atualizarCusto;
            // Items produced by Criar start selected, and Selecionar toggles the flag from there.
            Selecionado = true;
        }

        /// <summary>
        /// The callback must have been supplied through ComAtualizarCusto before Criar, or this
        /// call throws NullReferenceException.
        /// </summary>
        private void AtualizarCustoMateriaPrima()
        {
            AtualizarCusto(ProdutoServicoEmpresa);
        }

        public void Selecionar()
        {
            Selecionado = !Selecionado;
        }

        public ProdutoServicoEmpresaDto MateriaPrimaOrigem
        {
            get { return GetProperty(() => MateriaPrimaOrigem); }
            set { SetProperty(() => MateriaPrimaOrigem, value); }
        }

        public ProdutoServicoEmpresaDto MateriaPrimaDestino
        {
            get { return GetProperty(() => MateriaPrimaDestino); }
            set { SetProperty(() => MateriaPrimaDestino, value); }
        }
        public IEnumerable<MateriaPrimaViewModel> MateriasPrimas
        {
            get { return GetProperty(() => MateriasPrimas); }
            set { SetProperty(() => MateriasPrimas, value); }
        }

        public bool Selecionado
        {
            get { return GetProperty(() => Selecionado); }
            set { SetProperty(() => Selecionado, value); }
        }

        public static ProdutoProduzidoViewModel Init()
        {
            return new ProdutoProduzidoViewModel();
        }
        public ProdutoProduzidoViewModel ComProdutoServicoEmpresa(ProdutoServicoEmpresaDto produtoServicoEmpresa)
        {
            ProdutoServicoEmpresa = produtoServicoEmpresa;

            // Flattens the raw materials of every production step in the product's technical sheet
            // into one sequence. The product, its ProdutoEmpresa, FichaTecnica and EtapasProducao
            // must be non-null. Each item must be a MateriaPrimaCustoDto, or the cast throws.
            // Because the query is deferred, it runs again and creates new view models each time
            // the sequence is enumerated.
            MateriasPrimas = produtoServicoEmpresa.ProdutoEmpresa.FichaTecnica.EtapasProducao
                .SelectMany(x =>
                    x.MateriasPrimas.Select(
                        y =>
                              MateriaPrimaViewModel.Init()
                                  .ComDescricao(y.Descricao)
                                  .ComUnidadeMedida(y.UnidadeMedida)
                                  .ComCustoUnitario(((MateriaPrimaCustoDto) y).PrecoCusto)
                                  .ComQuantidade(y.Quantidade)
                                  .ComCustoTotal(y.Total)
                                  .Criar()
                    ));

            return this;
        }

        public ProdutoProduzidoViewModel ComMateriaPrimaOrigem(ProdutoServicoEmpresaDto materiaPrimaOrigem)
        {
            MateriaPrimaOrigem = materiaPrimaOrigem;
            return this;
        }

        public ProdutoProduzidoViewModel ComAtualizarCusto(Action<ProdutoServicoEmpresaDto> atualizarCusto)
        {
            AtualizarCusto = atualizarCusto;
            return this;
        }

        public ProdutoProduzidoViewModel ComMateriaPrimaDestino(ProdutoServicoEmpresaDto materiaPrimaDestino)
        {
            MateriaPrimaDestino = materiaPrimaDestino;
            return this;
        }
        /// <summary>
        /// Call this only after the Com methods. It copies their values, including the callback,
        /// into the fully initialised instance.
        /// </summary>
        public ProdutoProduzidoViewModel Criar()
        {
            return new ProdutoProduzidoViewModel(ProdutoServicoEmpresa, MateriaPrimaOrigem, MateriaPrimaDestino, MateriasPrimas, AtualizarCusto);
        }

        public ICommand AtualizarCustoCommand { get; set; }
    }
}
