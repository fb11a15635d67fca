/*
 * Lets the user find mesa/conta credits that were already used, filtered by a date/time range and
 * a number, and send the selected ones to the service to be reopened. The constructor builds the
 * fields and a Pesquisar button bound to F3. Pesquisar stores the credits in
 * _itensRecuperarMesaContaCredito and fills the on-screen list only when ObterItensMesaConta also
 * returns items for the same number. F2 is enabled only while that stored result is non-empty, and
 * it sends the Ids of the ticked rows to ReabrirCreditosMesasContas. Load resets the date range
 * each time the panel is shown.
 */
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Auxiliares.Restaurantes;
using MelriRa.Distributed.Wcf.Main.Contracts.AuxiliaresModulo;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.ViewModel;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Otus.Domain.Core.Data;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelEstornarMesaContaCredito : PainelInteracao<PainelEstornarMesaContaCredito>
    {
        #region [ Método Construtor ]

        public PainelEstornarMesaContaCredito() { }

        /// <summary>
        /// F3Command can run only while PodePesquisar holds, so the Pesquisar button is disabled
        /// whenever the start date/time is after the end date/time.
        /// </summary>
        public PainelEstornarMesaContaCredito(IWService service, IEmissorService emissorService, Seletor<IPainel> seletorDireito)
            : base(seletorDireito)
        {
            this._service = service;
            this._emissorService = emissorService;

            this._dataInicial = ViewModels.ItensInteracao.ItemInteracaoDataHoraFocusable.Criar().ComDescricao("Data/hora inicial").ComValor(DateTime.Now).Build();
            this._dataFinal = ViewModels.ItensInteracao.ItemInteracaoDataHora.Criar().ComDescricao("Data/hora final").ComValor(DateTime.Now).Build();
            this._numero = ViewModels.ItensInteracao.ItemInteracaoInteiro.Criar().ComDescricao("Número").Build();

            this.F3Command = new AsyncCommand(this.Pesquisar, this.PodePesquisar);

            this._listaEstornarMesaContaCredito = ViewModels.ItensInteracao.ItemInteracaoListaEstornarMesaContaCredito.Criar().ComValor(new Lista<ItemEstornarMesaContaCredito>()).Build();

            // Inserting at explicit indexes places these five entries at the head of Campos in
            // this order, ahead of any entries already there.
            this.Campos.Insert(0, this._dataInicial);
            this.Campos.Insert(1, this._dataFinal);
            this.Campos.Insert(2, this._numero);

            this.Campos.Insert(3, ViewModels.ItensInteracao.ItemInteracaoButton.Criar().ComValor(new Button { Content = "Pesquisar", Tag = "F3", HorizontalAlignment = System.Windows.HorizontalAlignment.Left, Command = this.F3Command }).Build());

            this.Campos.Insert(4, this._listaEstornarMesaContaCredito);
        }

        #endregion

        #region [ Dependências ]
        private readonly IEmissorService _emissorService;
        private readonly IWService _service;

        private readonly ViewModels.ItensInteracao.ItemInteracaoDataHoraFocusable _dataInicial;
        private readonly ViewModels.ItensInteracao.ItemInteracaoDataHora _dataFinal;
        private readonly ViewModels.ItensInteracao.ItemInteracaoInteiro _numero;
        private readonly ViewModels.ItensInteracao.ItemInteracaoListaEstornarMesaContaCredito _listaEstornarMesaContaCredito;

        #endregion

        #region [ Métodos Privados ]
        /// <summary>
        /// Shared by Pesquisar and CanF2Method. It starts empty, so F2 stays disabled until a
        /// search returns credits, and each search replaces it.
        /// </summary>
        private IEnumerable<ItemEstornarMesaContaCreditoDto> _itensRecuperarMesaContaCredito = new List<ItemEstornarMesaContaCreditoDto>();
        private async Task Pesquisar()
        {
            // The returned task is waited on through .Result inside the channel lambda, so the
            // credits are fully loaded before the list is cleared and checked.
            this._itensRecuperarMesaContaCredito = this._service.Canal<IRestauranteModuleService, IEnumerable<ItemEstornarMesaContaCreditoDto>>(service => service.ObterMesaContaCreditoUtilizadoPorPeriodoENumeroMesaConta(this._numero.Valor, this._dataInicial.Valor, this._dataFinal.Valor).Result);
            // Old rows are cleared before the emptiness check, so a search that finds nothing
            // leaves the list empty.
            this._listaEstornarMesaContaCredito.Valor.Limpar();

            if (!this._itensRecuperarMesaContaCredito.Any())
            {
                DialogoFactory.MostrarDialogoConfirma("Nenhum crédito já utilizado foi encontrado");
                return;
            }

            // The callback ignores the mesa/conta items it receives and builds one row per stored
            // credit, copying its Id, Usuario, DataHora, Valor and Especie. Rows therefore appear
            // only when the number's items are also found.
            await ObterMesaConta(x => this._listaEstornarMesaContaCredito.Valor.Adicionar(this._itensRecuperarMesaContaCredito.Select(turno => ItemEstornarMesaContaCredito.Criar().ComId(turno.Id).ComUsuario(turno.Usuario).ComDataHora(turno.DataHora).ComValor(turno.Valor).ComEspecie(turno.Especie))));
        }

        /// <summary>
        /// Fetches the items for the current number. The continuation runs through
        /// ThreadPrincipal.Executar and calls the callback only when the task succeeded and
        /// returned at least one item.
        /// </summary>
        private async Task ObterMesaConta(Action<IEnumerable<ItemMesaContaDto>> callback)
        {
            await this._service.Canal<IRestauranteModuleService, Task<IEnumerable<ItemMesaContaDto>>>(service => service.ObterItensMesaConta(this._numero.Valor)).ContinueWith(task => ThreadPrincipal.Executar(() =>
            {
                // A faulted lookup shows the exception and skips the callback, so no rows are
                // added.
                if (task.IsFaulted)
                {
                    HelperException.ShowLastException(task.Exception, string.Empty);
                    return;
                }

                if (!task.Result.Any())
                {
                    DialogoFactory.MostrarDialogoConfirma($"Nenhuma {DadosSistema.TipoRestaurante} encontrada.");
                    return;
                }

                callback(task.Result);

            }));
        }

        private bool PodePesquisar()
        {
            // Equal values are allowed. For example, a start and an end of 10:00 still permit a
            // search.
            return this._dataInicial.Valor <= this._dataFinal.Valor;
        }

        #endregion

        #region [ IItemMenuRibbon ]

        public override string Titulo => $"Estornar crédito da {DadosSistema.TipoRestaurante}";

        public override string DescricaoDoBotao => "Estornar";

        public ICommand F3Command { get; set; }

        protected override void F2Method()
        {
            try
            {
                // Only rows with Selecionado set contribute their Id. If nothing is ticked, an
                // empty list is still sent. The confirmation and VoltarTudo run only if the call
                // does not throw. On failure the error is shown and the panel stays open.
                this._service.Canal<IRestauranteModuleService>(service => service.ReabrirCreditosMesasContas(new List<string>(this._listaEstornarMesaContaCredito.Valor.Itens.Where(x => x.Selecionado).Select(x => x.Id))));

                DialogoFactory.MostrarDialogoConfirma($"Créditos estornados para a {DadosSistema.TipoRestaurante}");
                this.Seletor.VoltarTudo();
            }
            catch (Exception e)
            {
                HelperException.ShowLastException(e, string.Empty);
            }
        }

        protected override void Limpar()
        {
            // The null-conditionals cover an instance made with the parameterless constructor,
            // where these fields are null. The list's contents are cleared before the list item
            // itself.
            this._numero?.Limpar();
            this._dataInicial?.Limpar();
            this._dataFinal?.Limpar();
            this._listaEstornarMesaContaCredito?.Valor?.Limpar();
            this._listaEstornarMesaContaCredito?.Limpar();
        }

        protected override bool CanF2Method()
        {
            return this._itensRecuperarMesaContaCredito.Any();
        }

        #endregion

        #region [ IPainel ]

        public override void Load()
        {
            // The start is truncated to the whole hour one hour back. For example, at 14:37 it
            // becomes 13:00:00 and the end becomes 14:37.
            var umaHoraAtras = DateTime.Now.AddHours(-1);
            this._dataInicial?.ComValor(new DateTime(umaHoraAtras.Year, umaHoraAtras.Month, umaHoraAtras.Day, umaHoraAtras.Hour, 0, 0));
            this._dataFinal?.ComValor(DateTime.Now);
            this._numero?.Limpar();
        }

        public override void UnLoad()
        {
        }

        public override bool PodeVoltar()
        {
            return true;
        }

        public override void Dispose()
        {
        }

        #endregion
    }
}
