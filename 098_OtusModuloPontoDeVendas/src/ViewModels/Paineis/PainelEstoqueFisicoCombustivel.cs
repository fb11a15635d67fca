/*
 * Collects a measured fuel volume for each tank and product, then prints it and records the entry.
 * Load clears the fields, fills the list from the active tanks and adds one interaction field
 * bound to that list. F2 is allowed once every volume is positive. After the user confirms, a
 * background task prints a report, records the entry for the emitter's movement date and runs the
 * completion action. The continuation then returns to the previous panel on the UI thread.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.PostosCombustiveis;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelEstoqueFisicoCombustivel : PainelInteracao<PainelEstoqueFisicoCombustivel>
    {
        private readonly IWService _service;
        private readonly IEmissorService _emissorService;
        private readonly Seletor<IPainel> _seletor;
        private Action _acao;
        private readonly Lista<EstoqueFisicoCombustivel> _lista = new Lista<EstoqueFisicoCombustivel>();

        public PainelEstoqueFisicoCombustivel() { }

        public PainelEstoqueFisicoCombustivel(IWService service, IEmissorService emissorService, Seletor<IPainel> seletor)
            : base(seletor)
        {
            _service = service;
            _emissorService = emissorService;
            _seletor = seletor;

            // F2 runs through this async command; the overridden F2Method is left empty.
            F2Command = new AsyncCommand(F2MethodAsync, CanF2Method);
        }

        public override string Titulo
        {
            get { return "Lançamento mensal de estoque físico de combustíveis"; }
        }

        public override void Load()
        {
            Campos.Clear();
            // The list must be filled before the field is built, because the field is given the
            // same list instance.
            ObterTanques();
            Campos.Insert(0, ItemInteracaoBase<ItemInteracaoEstoqueFisicoCombustivel, Lista<EstoqueFisicoCombustivel>>
                    .Criar()
                    .ComDescricao("Ao finalizar movimentação mensal informe a quantidade, em litros, do combustível contido em cada tanque, apurado por meio da medição efetuada com régua ou com equipamento medidor de combustível.")
                    .ComValor(_lista)
                    .Build());
        }

        private void ObterTanques()
        {
            if (_lista.Numero > 0)
            {
                // Changes to the list are run through ThreadPrincipal.Executar.
                ThreadPrincipal.Executar(() => _lista.Limpar());
            }

            // Requests the first page with a page size of Int16.MaxValue; .Result blocks until the
            // service replies.
            var tanques = _service.Canal<ITanqueModuleService, Task<MelriRa.Application.Main.Dto.PaginaEntityDto>>((service) => service.PesquisarAtivosAsync(string.Empty, Convert.ToInt16(1), Int16.MaxValue)).Result.Lista.Cast<TanqueDto>();
            foreach (var tanque in tanques)
            {
                // Each pass has its own copy, so the lambda passed to ThreadPrincipal.Executar
                // captures the right tank.
                var tanq = tanque;

                ThreadPrincipal.Executar(() =>
                    _lista.Adicionar(tanq.Bombas
                            .SelectMany(b => b.Bicos)
                            .GroupBy(g => g.ProdutoServicoEmpresa.ProdutoServico.Descricao)
                            .Select(y => new EstoqueFisicoCombustivel(tanq.Numero, y.Key))));
            }
        }

        public void SetarAcaoAoConcluir(Action acao)
        {
            _acao = acao;
        }

        public override bool PodeVoltar()
        {
            return false;
        }

        /// <summary>
        /// With an empty list All returns true, so F2 is allowed with no tanks.
        /// </summary>
        protected override bool CanF2Method() => _lista.Itens.All(x => x.Volume > 0);

        private async Task F2MethodAsync()
        {
            if (DialogoFactory.MostrarDialogoSimNao("Atenção! Os dados informados não poderão ser alterados. Deseja continuar?") != MessageBoxResult.Yes)
                return;

            var linhas = new List<string> { "ESTOQUE FISICO DE COMBUSTIVEIS" };
            // The pt-BR culture gives '.' grouping and ',' decimals, so a volume of 1234.5 prints
            // as 01.234,500.
            linhas.AddRange(_lista.Itens.Select(tanque => $"#EF:TA={tanque.NumeroTanque.ToStringLeftZero(2)} VOL={tanque.Volume.ToString("00,000.000", new System.Globalization.CultureInfo("pt-BR"))} {tanque.Combustivel}"));

            LoaderProcessoService.MostrarLoader("Imprimindo relatório estoque físico combustíveis...");
            await Task.Factory.StartNew(() =>
            {
                // Printing, recording and the completion action run off the UI thread in this
                // order; a failure stops the later steps.
                _emissorService.ImprimirRelatorioGerencialEstoqueFisicoCombustivel(linhas);
                _service.Canal<IPostoCombustivelModuleService>(service => service.AdicionarRegistroEstoqueFisicoCombustivel(_emissorService.RetornarDataMovimento()));
                _acao?.Invoke();
            }).ContinueWith(task =>
            {
                // Runs on the captured UI context, hides the loader and reports any failure.
                LoaderProcessoService.EsconderLoader();
                if (task.IsFaulted)
                    HelperException.ShowLastException(task.Exception);

                // Navigation back happens whether or not the task failed.
                _seletor.Voltar();
            }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }

        protected override void F2Method()
        {

        }

        public override void Dispose()
        {
        }

        public override void UnLoad()
        {
            // Clears the fields and the list so the next Load starts empty.
            Campos.Clear();
            _lista.Limpar();
        }
    }
}
