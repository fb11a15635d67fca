/*
 * Left panel listing fuel tank status. Load asks the remote relatorio service for the tanks, then
 * merges them into Lista on the main thread. Tanks already listed are matched by number and
 * updated in place, new ones are added with their stock total, and the first item is then
 * selected.
 */
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using MelriRa.Application.Main.Dto.Cadastros.ProdutosServicos;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelEsquerdoTanques : PainelBase<PainelEsquerdoTanques>, IPainelEsquerdo
    {

        public Lista<TanqueStatusViewModel> Lista { get; set; } = new Lista<TanqueStatusViewModel>();
        
        public PainelEsquerdoTanques()
        {
        }

        public PainelEsquerdoTanques(Seletor<IPainel> seletorEsquerdo) : base(seletorEsquerdo)
        {
        }

        /// <summary>
        /// Being async void, this cannot be awaited by callers; the continuation reads task.Result
        /// and runs the merge through ThreadPrincipal so Lista changes happen on the main thread.
        /// </summary>
        public override async void Load()
        {
            await DadosSistema.GetService().Canal<IPostoCombustivelRelatorioModuleService, Task<IEnumerable<TanqueDto>>>(service => service.ObterTanques()).ContinueWith(task =>
            {
                ThreadPrincipal.Executar(() =>
                {
                    AdicionarTanques(task.Result);
                });
            });

        }

        private void AdicionarTanques(IEnumerable<TanqueDto> tanques)
        {
            // Tanks are handled in ascending number, so new entries are appended in that order.
            foreach (var tanque in tanques.OrderBy(x => x.Numero))
            {
                // Matching by number lets repeated Load calls update existing entries instead of
                // adding duplicates.
                var tanqueStatusViewModel = Lista.Itens.FirstOrDefault(x => x.NumeroTanque == tanque.Numero);

                if (HelperObject.IsNull(tanqueStatusViewModel))
                {
                    // Sums the stock quantity of each distinct product, by Id, across all Bicos of
                    // all Bombas of this tank. For example, two Bicos sharing product 7 with stock
                    // 500 plus one with product 9 at 300 give 800, not 1300.
                    var quantidadeQueTemosNoPosto = tanque.Bombas.SelectMany(x => x.Bicos.Select(y => y.ProdutoServicoEmpresa)).DistinctBy(x => x.Id).Sum(y => y.ProdutoEmpresa.Estoque.Quantidade);

                    Lista.Adicionar(new TanqueStatusViewModel(tanque.Numero, tanque.Descricao, tanque.CapacidadeNominal, tanque.Quantidade, quantidadeQueTemosNoPosto));
                }
                else
                {
                    // Existing entries only get Atualizar with the DTO; the stock total above is
                    // not recomputed for them.
                    tanqueStatusViewModel.Atualizar(tanque);
                }
            }

            Lista.PosicionarNoPrimeiro();
        }

        public override void UnLoad()
        {
            
        }

        public void SetarModoFuncionamento(IModoFuncionamento modoFuncionamento)
        {
            
        }
        
        public override bool PodeVoltar()
        {
            return true;
        }

        public override void Dispose()
        {
        }

        public string Titulo => "Status dos tanques";
        public IReadOnlyCollection<string> Atalhos => new List<string>();

        public IEnumerable<ItemMenuAtalho> MenuRibbon { get; protected set; }
    }
}
