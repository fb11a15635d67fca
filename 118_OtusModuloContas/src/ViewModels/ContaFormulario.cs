/*
 * Account form that opens with the main account tab and adds or removes the boleto and bank data
 * tabs through two callbacks handed to ContaViewModel.
 */
using System.Linq;
using MelriRa.Application.Main.Dto.Financeiros.Contas;
using MelriRa.Infrastructure.Crosscutting.Dto.Financeiros.Bancos;
using MelriRa.Infrastructure.Crosscutting.Mvvm;

namespace Otus.Modulo.Contas.ViewModels
{
    public class ContaFormulario : FormularioEntity<ContaDto>
    {
        public ContaFormulario(ContaDto dto) : base(dto)
        {
            AdicionarProjetarAbas(new ContaAbaViewModel(new ContaViewModel(Dto, AdicionarAbaBoleto, AdicionarAbaDadosBanco)));

        }

        private void AdicionarAbaBoleto(BancoDto banco)
        {
            // The boleto tab is removed and rebuilt on each call, and comes back only for a real
            // bank that both allows boletos and is marked to emit them.
            RemoverAba(Abas.FirstOrDefault(x => x is BoletoAbaViewModel));
            if (banco is BancoDtoNull == false  && banco.PermiteEmitirBoleto && banco.MarcadoEmitirBoleto)
            {
                AdicionarProjetarAbas(new BoletoAbaViewModel(new BoletoViewModel(Dto.Agencia.Boleto, banco) ));
            }
        }

        private void AdicionarAbaDadosBanco(bool adicionar)
        {
            RemoverAba(Abas.FirstOrDefault(x => x is DadosBancoAbaViewModel));
            if (adicionar)
            {
                AdicionarProjetarAbas(new DadosBancoAbaViewModel(new DadosBancoViewModel(Dto.Agencia)));    
            }
        }
    }
}
