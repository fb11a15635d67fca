/*
 * Lists every pair returned by HelperEnum for TipoVale as a selectable TipoDeVale with a code and
 * description. On Enter, the selected entry is handed to the first item in the totalization
 * panel's list that implements IValeDetalhado, and the panel is closed.
 */
using System.Collections.Generic;
using System.Linq;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelBuscaTipoDeVale : PainelListaBase<PainelBuscaTipoDeVale, TipoDeVale>, IAtalhos, IPainelBusca
    {
        public PainelBuscaTipoDeVale()
        {
        }
        public PainelBuscaTipoDeVale(Seletor<IPainel> seletor) : base(seletor)
        {
        }

        public override void Load()
        {
            Lista.Limpar();

            // Each pair's value supplies both the numeric code, converted with ToInt, and the
            // displayed description.
            foreach (var tipoVale in HelperEnum.ObterParDeValores<TipoVale>())
            {
                Lista.Adicionar(TipoDeVale.Criar()
                    .ComCodigo(tipoVale.Value.RetornarCodigo().ToInt())
                    .ComTipoDeVale(tipoVale.Value.RetornarDescricao())
                    .Build()
                );
            }

            Lista.PosicionarNoPrimeiro();
        }

        public override bool PodeVoltar()
        {
            return true;
        }

        public string Titulo => "Consulta de tipos de vale";

        /// <summary>
        /// If the totalization list holds no IValeDetalhado item, the selection is silently
        /// dropped, but the panel still closes.
        /// </summary>
        public override void EnterMethod()
        {
            (Seletor.Get<PainelTotalizacaoEmissorBase>().Lista.Itens.FirstOrDefault(x => x is IValeDetalhado) as IValeDetalhado)?.Adicionar(Lista.ItemSelecionado);

            Seletor.Fechar();
        }

        public IReadOnlyCollection<string> Atalhos => new List<string>{ $"[ Enter ] Selecionar o tipo de vale" };
    }
}
