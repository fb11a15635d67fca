/*
 * Builds a form that generates the electronic mirror file of the fiscal printer's detail tape
 * memory, either by date range or by COO range, and runs the generation off the UI thread. The
 * constructor nests the inputs: a "Por" combo offers "Data" and "Coo", and each holds a start and
 * an end field. The constructor also replaces F2Command with an async command, so the empty
 * F2Method is not the one that runs. Field values are created once in the constructor and kept
 * across loads, since Load does nothing.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis;

public class PainelEspelhoMemoriaFitaDetalhe : PainelInteracao<PainelEspelhoMemoriaFitaDetalhe>
{
    private readonly IEcfService _ecfService;
    private readonly ItemInteracaoDataHora _campoDataInicial;
    private readonly ItemInteracaoDataHora _campoDataFinal;
    private readonly Lista<IItemInteracao> _intervaloDataCoo;
    private readonly ItemInteracaoInteiro _campoCooInicial;
    private readonly ItemInteracaoInteiro _campoCooFinal;

    public PainelEspelhoMemoriaFitaDetalhe()
    {
    }

    public PainelEspelhoMemoriaFitaDetalhe(IEcfService ecfService,
        Seletor<IPainel> seletor)
        : base(seletor)
    {
        _ecfService = ecfService;

        // Both dates start at the moment the panel is constructed, and both COO fields start at 1,
        // so the default COO range is 1 to 1.
        _campoDataInicial = ItemInteracaoBase<ItemInteracaoDataHora, DateTime>.Criar()
            .ComDescricao("Data inicial")
            .ComValor(DateTime.Now)
            .Build();

        _campoDataFinal = ItemInteracaoBase<ItemInteracaoDataHora, DateTime>.Criar()
            .ComDescricao("Data final")
            .ComValor(DateTime.Now)
            .Build();

        var intervaloData = new Lista<IItemInteracao>();
        intervaloData.Adicionar(_campoDataInicial, _campoDataFinal);

        var campoData = ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>.Criar()
            .ComDescricao("Data")
            .ComValor(intervaloData)
            .Build();

        _campoCooInicial =
            ItemInteracaoBase<ItemInteracaoInteiro, int>.Criar().ComDescricao("Coo inicial").ComValor(1).Build();

        _campoCooFinal = ItemInteracaoBase<ItemInteracaoInteiro, int>.Criar().ComDescricao("Coo final").ComValor(1)
            .Build();

        var intervaloCoo = new Lista<IItemInteracao>();
        intervaloCoo.Adicionar(_campoCooInicial, _campoCooFinal);

        var campoCoo = ItemInteracaoBase<ItemInteracaoComboBox, Lista<IItemInteracao>>.Criar()
            .ComDescricao("Coo")
            .ComValor(intervaloCoo)
            .Build();

        _intervaloDataCoo = new Lista<IItemInteracao>();
        _intervaloDataCoo.Adicionar(campoData, campoCoo);

        var campoIntervalo = ItemInteracaoBase<ItemInteracaoComboBoxFocusable, Lista<IItemInteracao>>.Criar()
            .ComDescricao("Por")
            .ComValor(_intervaloDataCoo)
            .Build();

        Campos.Add(campoIntervalo);

        F2Command = new AsyncCommand(F2MethodAsync, CanF2Method);
    }

    public override string Titulo
    {
        get { return "Gerar arquivo eletrônico da memória de fita detalhe"; }
    }

    protected override void F2Method()
    {
    }

    private async Task F2MethodAsync()
    {
        LoaderProcessoService.MostrarLoader("Gerando espelho da memória de fita detalhe");

        await Task.Factory.StartNew(() =>
        {
            _ecfService.AguardarEcfCarregado();

            // The range is chosen by the selected option's description: exactly "Coo" uses the
            // integer fields, and anything else falls through to the date fields. The wait for the
            // ECF happens first, on the worker thread.
            if (_intervaloDataCoo.ItemSelecionado.To<ItemInteracaoComboBox>().Descricao == "Coo")
            {
                return _ecfService.GerarArquivoEspelhoMemoriaFitaDetalhe(_campoCooInicial.Valor, _campoCooFinal.Valor);
            }

            return _ecfService.GerarArquivoEspelhoMemoriaFitaDetalhe(_campoDataInicial.Valor, _campoDataFinal.Valor);
            
        }).ContinueWith(task =>
        {
            LoaderProcessoService.EsconderLoader();

            // On failure, only the inner exception's message is shown and the panel stays open. On
            // success, the generator's return value is shown as the file name and the panel goes
            // back.
            if (task.IsFaulted)
            {
                DialogoFactory.MostrarDialogoConfirma(task.Exception?.InnerException?.Message);
            }
            else
            {
                DialogoFactory.MostrarDialogoConfirma(string.Format("Arquivo {0} gerado com sucesso.", task.Result));

                Seletor.Voltar();
            }

        }, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
    }

    public override void Load()
    {
    }

    public override void UnLoad()
    {
    }

    public override bool PodeVoltar()
    {
        // Leaving the panel is allowed exactly when F2Command could execute.
        return F2Command.CanExecute(null);
    }

    public override void Dispose()
    {
    }
}
