/*
 * Right-hand panel showing a room's stay history: Preencher stores the stay and builds the title,
 * and the close command calls Voltar on the right selector. It also holds the left selector so it
 * can refresh whichever left panel is active for the same stay. Preencher must run before
 * AtualizarPainelEsquerdo, since that refresh passes Hospedagem along.
 */
using System.Linq.Expressions;
using System.Windows.Input;
using DevExpress.Mvvm;
using MelriRa.Application.Main.Dto.Cadastros.Hospedagens;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Helper;

namespace Otus.Modulo.Hospedagens.ViewModels.Paineis
{
    public class PainelDireitoHistorico : UpdateViewBindableBase, IPainel
    {

        private readonly Seletor<IPainel> _seletorDireito;
        private readonly Seletor<IPainel> _seletorEsquerdo;
        public HospedagemDto Hospedagem { get; set; }

        public PainelDireitoHistorico(Seletor<IPainel> seletorDireito,Seletor<IPainel> seletorEsquerdo)
        {
            _seletorDireito = seletorDireito;
            _seletorEsquerdo = seletorEsquerdo;
            FecharCommand = new DelegateCommand(FecharMethod);
        }

        public void FecharMethod()
        {
            _seletorDireito.Voltar();
        }

        public void AtualizarPainelEsquerdo()
        {
            // The map panel receives the stay directly; any other left panel is taken to be the
            // room list and is refreshed by running its search command with 1.
            if (_seletorEsquerdo.Painel.Is<PainelEsquerdoMapaQuartos>())
                _seletorEsquerdo.Get<PainelEsquerdoMapaQuartos>().Atualizar(Hospedagem);
            else
                _seletorEsquerdo.Get<PainelEsquerdoListaQuartos>().PesquisarCommand.Execute(1);
        }

        public void Preencher(HospedagemDto hospedagemDto)
        {
            Hospedagem = hospedagemDto;                      
            Titulo = string.Format("Histórico do quarto {0}",Hospedagem.Quarto);
        }

        public string Titulo
        {
            get { return GetProperty(() => Titulo); }
            set { SetProperty(() => Titulo, value); }
        }


        public void Load()
        {
            
        }

        public void UnLoad()
        {
            
        }

        /// <summary>
        /// This panel never blocks going back.
        /// </summary>
        public bool PodeVoltar()
        {
            return true;
        }

        public ICommand FecharCommand { get; set; }
    }
}
