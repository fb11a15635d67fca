/*
 * Lists the payment types already registered in the fiscal printer (ECF) and registers the
 * defaults from a fixed list that are missing. Load waits for the ECF, shows the registered types
 * that have a non-blank description and builds the pending set. F2Method then registers each
 * pending type off the UI thread and returns to the previous panel. Load must run before
 * CanF2Method or F2Method, because only Load assigns the pending set.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using DevExpress.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using Otus.Infraestrutura.Models;
using Otus.Modulo.PontoDeVendas.Interfaces;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensInteracao;
using Otus.Modulo.PontoDeVendas.ViewModels.ItensPagamentos;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis;

public class PainelEspecie : PainelInteracao<PainelEspecie>
{
    private readonly IEcfService _ecfService;
    private IEnumerable<Especie> _especiesACadastrar;

    /// <summary>
    /// There are eleven defaults; only the card and digital wallet entries have PermiteVinculado
    /// set.
    /// </summary>
    private readonly IEnumerable<Especie> _especies = new List<Especie>
    {
        Especie.Criar()
            .ComDescricao("Dinheiro"),
        Especie.Criar()
            .ComDescricao("Cheque"),
        Especie.Criar()
            .ComDescricao("Prazo"),
        Especie.Criar()
            .ComDescricao(CartaoViewModel.DescricaoEcf)
            .ComPermiteVinculado(true),
        Especie.Criar()
            .ComDescricao("Vale"),
        Especie.Criar()
            .ComDescricao("Cartao POS"),
        Especie.Criar()
            .ComDescricao("Convenio"),
        Especie.Criar()
            .ComDescricao("Vale Presente"),
        Especie.Criar()
            .ComDescricao(CarteiraDigitalTefViewModel.DescricaoEcf)
            .ComPermiteVinculado(true),
        Especie.Criar()
            .ComDescricao("Crédito Loja"),
        Especie.Criar()
            .ComDescricao("Terminal POS")
    };

    public PainelEspecie()
    {
    }

    public PainelEspecie(IEcfService ecfService,
        Seletor<IPainel> seletor)
        : base(seletor)
    {
        _ecfService = ecfService;
    }

    public override string Titulo
    {
        get { return "Meios de pagamento ECF"; }
    }

    public override string DescricaoDoBotao
    {
        get { return "Incluir"; }
    }

    protected override async void F2Method()
    {
        LoaderProcessoService.MostrarLoader("Cadastrando espécies...");

        await Task.Factory.StartNew(() =>
        {
            // Types are registered one at a time in list order; an exception stops the loop after
            // the earlier calls have already been sent.
            foreach (Especie especie in _especiesACadastrar)
            {
                _ecfService.CadastrarEspecie(especie.Descricao, especie.PermiteVinculado);
            }
        }).ContinueWith(task =>
        {
            LoaderProcessoService.EsconderLoader();

            if (task.IsFaulted)
            {
                MelriRa.Infrastructure.Crosscutting.Mvvm.HelperException.ShowLastException(task.Exception);
            }

            // The continuation runs on the captured UI context and returns to the previous panel
            // whether or not registration failed.
            Seletor.Voltar();

        }, CancellationToken.None, TaskContinuationOptions.None,
            TaskScheduler.FromCurrentSynchronizationContext());
    }

    protected override bool CanF2Method()
    {
        return base.CanF2Method() && _especiesACadastrar.Any();
    }

    public override void Load()
    {
        Campos.Clear();

        _ecfService.AguardarEcfCarregado();

        var lista = new Lista<Especie>();

        List<Especie> especiesCadastradas = _ecfService.Especies
            .Where(x => !string.IsNullOrWhiteSpace(x.Descricao))
            .ToList();

        lista.Adicionar(especiesCadastradas);

        ItemInteracaoListaEspecie item = ItemInteracaoBase<ItemInteracaoListaEspecie, Lista<Especie>>.Criar()
            .ComDescricao("Espécies cadastradas no ECF")
            .ComValor(lista)
            .Build();

        Campos.Insert(0, item);

        // This is a deferred query: a default is pending when no registered type has exactly the
        // same description, compared case-sensitively. If the ECF holds Dinheiro and Cheque, the
        // other nine defaults are pending.
        _especiesACadastrar = _especies.Where(x =>
            especiesCadastradas.All(y => y.Descricao != x.Descricao));
    }

    public override void UnLoad()
    {
        Campos.Clear();
    }

    public override bool PodeVoltar()
    {
        return true;
    }

    public override void Dispose()
    {
    }
}
