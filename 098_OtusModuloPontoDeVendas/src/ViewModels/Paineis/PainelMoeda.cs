/*
 * Lets the operator pick a currency to convert an amount for the emitter's totalization panel. The
 * caller stores the amount with SetarValor and loads the choices with SetarMoedas. On Enter, the
 * amount times the selected rate is written to the panel, the state is cleared and the panel
 * returns. SetarValor must run before Enter, or the result is zero.
 */
using System.Collections.Generic;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelMoeda : PainelListaBase<PainelMoeda, Moeda>, IAtalhos, IPainelBusca
    {
        private decimal _valor;

        public PainelMoeda()
        {
        }

        public PainelMoeda(Seletor<IPainel> seletor) : base(seletor)
        {
        }

        public IWService Service { get; protected set; }

        public string Titulo
        {
            get { return "Seleção de moeda"; }
        }

        public override void Load()
        {
        }

        public override void EnterMethod()
        {
            // For example, a value of 100 with a rate of 5.2 writes 520.
            Seletor.Get<PainelTotalizacaoEmissorBase>().ValorCalculadoCotacao = _valor * Lista.ItemSelecionado.Cotacao;
            Limpar();
            Seletor.Voltar();
        }

        public void SetarValor(decimal valor)
        {
            _valor = valor;
        }

        public void SetarMoedas(IReadOnlyCollection<IMoeda> moedas)
        {
            Lista.Limpar();
            // Real is always added first with rate 1, so choosing it leaves the amount unchanged.
            Lista.Adicionar(Moeda.Criar().ComDescricao("Real").ComCotacao(1).Build());

            foreach (var moeda in moedas)
            {
                Lista.Adicionar(moeda as Moeda);
            }

            // Positioning on the first row preselects Real.
            Lista.PosicionarNoPrimeiro();
        }

        public IReadOnlyCollection<string> Atalhos
        {
            get { return new List<string> { "[ Enter ] Selecionar a moeda" }; }
        }

        public override bool PodeVoltar()
        {
            return true;
        }

        protected override void Limpar()
        {
            // Resetting the amount keeps a previous conversion's value from carrying into the next
            // use.
            _valor = decimal.Zero;
            base.Limpar();
        }
    }
}
