/*
 * Form for a percentage price change. The user picks an increase or a discount, cost or sale
 * price, a filter and a percentage. CalcularPreco may ask for confirmation, then
 * ExecutarCalculoPreco sends the choices to the server. The returned items are wrapped by the
 * selected target's ObterViewModel and handed to the callback inherited from TipoViewModel.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.AlteracoesPreco;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using Otus.Infraestrutura.Models;
using Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco.Itens;
using Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco.TiposOperacao;

namespace Otus.Modulo.ProdutosServicos.ViewModels.AlteracoesPreco
{
    public class PercentualViewModel : TipoViewModel
    {
        public PercentualViewModel(IWService service, Action<ItensViewModel> callback)
            : base(service, callback)
        {
            // The operation and target options are fixed, and their insertion order sets their
            // order in each list.
            TipoOperacao = new Lista<TipoOperacao>();
            TipoOperacao.Adicionar(new Acrescimo());
            TipoOperacao.Adicionar(new Desconto());

            LocalAlteracao = new Lista<LocaisAlteracao.LocalAlteracao>();
            LocalAlteracao.Adicionar(new LocaisAlteracao.PrecoCusto());
            LocalAlteracao.Adicionar(new LocaisAlteracao.PrecoVenda());
        }

        public decimal Percentual
        {
            get { return GetProperty(() => Percentual); }
            set { SetProperty(() => Percentual, value); }
        }

        public Lista<TipoOperacao> TipoOperacao
        {
            get { return GetProperty(() => TipoOperacao); }
            set { SetProperty(() => TipoOperacao, value); }
        }

        public Lista<LocaisAlteracao.LocalAlteracao> LocalAlteracao
        {
            get { return GetProperty(() => LocalAlteracao); }
            set { SetProperty(() => LocalAlteracao, value); }
        }

        protected override bool PodeCalcularPreco(object arg)
        {
            // A percentage of zero or below disables the calculate command. The direction comes
            // from TipoOperacao, not from the sign.
            return Percentual > 0;
        }

        protected override async Task CalcularPreco(object arg)
        {
            try
            {
                // Filter code 7 with no filter entries leads to the all-products warning, and any
                // answer but Yes cancels before anything is sent.
                if (Filtro.ItemSelecionado.Codigo == 7 && !Filtro.Filtros.Itens.Any())
                {
                    var resultado = DialogoFactory.MostrarDialogoSimNao("A alteração de preço será aplicada a TODOS os produtos. Continuar?", false);

                    if (resultado != System.Windows.MessageBoxResult.Yes)
                        return;
                }

                await ExecutarCalculoPreco();
            }
            finally
            {
                // Hides the loader on every path, including the cancelled confirmation and the
                // return from ExecutarCalculoPreco.
                LoaderProcessoService.EsconderLoader();
            }
        }

        private async Task ExecutarCalculoPreco()
        {
            try
            {
                // The loader appears only after any confirmation, and the caller's finally hides
                // it.
                LoaderProcessoService.MostrarLoader("Calculando...");

                // Example: Desconto, 10 and PrecoVenda send Percentual 10, Venda set in the flag
                // DTO, and MargemBrutaDesconto true; an Acrescimo sends MargemBrutaDesconto false.
                var itens = await Service.Canal<IProdutoServicoModuleService, Task<System.Collections.Generic.IEnumerable<AlteracaoPrecoItemDto>>>(x => x.CalcularPrecoAsync(new FiltroAlteracaoDto
                {
                    CodigoFiltro = Filtro.ItemSelecionado.Codigo,
                    ReferenciaFiltro = Filtro.Filtros.Itens.Select(f => f.Referencia),
                    Percentual = LocalAlteracao.ItemSelecionado.AlteracaoPercentualDto,
                    AlteracaoPreco = new AlteracaoPrecoDto { Percentual = Percentual, MargemBrutaDesconto = HelperObject.Is<Desconto>(TipoOperacao.ItemSelecionado) }
                }));

                // The selected target picks the row type, so cost results become cost rows and
                // sale results become sale rows.
                Callback(LocalAlteracao.ItemSelecionado.ObterViewModel(itens));
            }
            catch (Exception ex)
            {
                // On failure the error is shown and the callback is not called.
                HelperException.ShowLastException(ex, "");
            }
        }
    }
}
