/*
 * Lists active card administrators and hands the chosen one, with the amount it was given, to
 * PainelBuscaRedePos. Only legal entities (Juridica) that have at least one network/fee entry are
 * listed. Callers set Valor and the two flags through the setters before the panel is shown,
 * because Load and EnterMethod read them. When the table credit flag is set, the choice goes to
 * PainelAdicionarMesaContaCreditoCliente and the flag is then cleared; otherwise it goes to
 * PainelTotalizacaoEmissorBase along with the receipt flag.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Domain.Core;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas;
using MelriRa.Domain.Main.Aggregates.CadastrosAgg.Pessoas.Juridicas;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelBuscaAdministradoraCartao : PainelListaBase<PainelBuscaAdministradoraCartao, AdministradoraCartaoLocal>, IAtalhos, IPainelBusca
    {
        private readonly IPessoaRepositoryRead _pessoaRepositoryRead;
        private bool _isRecebimento;
        private bool _isMesaContaCreditoCliente;

        public PainelBuscaAdministradoraCartao()
        {
        }

        public PainelBuscaAdministradoraCartao(IPessoaRepositoryRead pessoaRepositoryRead, Seletor<IPainel> seletor) : base(seletor)
        {
            _pessoaRepositoryRead = pessoaRepositoryRead;
        }

        public IWService Service { get; protected set; }

        public string Titulo => "Consulta de administradora de cartão";

        public override void Load()
        {
            Lista.Limpar();
            // Only persons that match both the card administrator specification and the active
            // specification are fetched.
            var pessoas = _pessoaRepositoryRead.Find(PessoaSpecifications.AdministradoraCartao(EntitySpecification<Pessoa>.Ativo()));
            // On an empty result the panel shows a message and goes back before the list header is
            // set.
            if (!pessoas.Any())
            {
                DialogoFactory.MostrarDialogoConfirma("Nenhuma pessoa do tipo 'Administradora de cartão' cadastrada.", false);
                Seletor.Voltar();
                return;
            }

            // The list can still end up empty here, because persons that are not Juridica, or have
            // no RedesTaxasCartoes entries, are left out after the check above.
            var pjs = pessoas.OfType<Juridica>().Where(x => x.AdministradoraCartao.RedesTaxasCartoes.Any());

            foreach (var administradora in pjs)
                Lista.Adicionar(AdministradoraCartaoLocal.Criar().ComPessoa(administradora).Build());

            Lista.PosicionarNoPrimeiro();
            Lista.SetarCabecalho(Cabecalho<CabecalhoAdministradoraLocal>.Criar());
            // A single entry is picked at once, so with exactly one administrator the user never
            // has to press Enter.
            if (Lista.Numero == 1)
                EnterMethod();
        }

        public override void EnterMethod()
        {
            // Enter does nothing until an item is selected.
            if (!Lista.PossuiItemSelecionado) return;

            Seletor.Fechar();
            Seletor.Get<PainelBuscaRedePos>().SetarValor(Valor);
            // The flag is reset as it is used, so the next opening goes to the totalization path
            // unless the flag is set again. The receipt flag is not passed on this path.
            if (_isMesaContaCreditoCliente)
            {
                _isMesaContaCreditoCliente = false;
                Seletor.Get<PainelBuscaRedePos>().SetarMesaContaCreditoCliente(true);
                Seletor.Get<PainelBuscaRedePos>().SetarAdministradoraCartao(Lista.ItemSelecionado.ObterAdministradoraCartao());
                Seletor.Selecionar<PainelBuscaRedePos, PainelAdicionarMesaContaCreditoCliente>();
                return;
            }
            // The receipt flag and the administrator must be set on PainelBuscaRedePos before it
            // is selected, because that panel receives them only through these setters.
            Seletor.Get<PainelBuscaRedePos>().SetarIsRecebimento(_isRecebimento);
            Seletor.Get<PainelBuscaRedePos>().SetarAdministradoraCartao(Lista.ItemSelecionado.ObterAdministradoraCartao());
            Seletor.Selecionar<PainelBuscaRedePos, PainelTotalizacaoEmissorBase>();
        }

        public override bool PodeVoltar()
        {
            return true;
        }

        public IReadOnlyCollection<string> Atalhos => new List<string>
        {
            "[ Enter ] Selecionar a administradora de cartão"
        };

        public void SetarValor(decimal valor)
        {
            Valor = valor;
        }

        public void SetarIsRecebimento(bool isRecebimento = false)
        {
            _isRecebimento = isRecebimento;
        }

        public void SetarMesaContaCreditoCliente(bool isMesaContaCreditoCliente = false)
        {
            _isMesaContaCreditoCliente = isMesaContaCreditoCliente;
        }

        public decimal Valor { get; set; }
    }
}
