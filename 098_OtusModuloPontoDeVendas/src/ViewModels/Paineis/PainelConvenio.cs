/*
 * Lists active agreement partners and applies the chosen one's discount to the current sale. Load
 * fetches the first page of up to 100 active persons registered as agreements through the service
 * channel. It waits on the task's Result and puts a "none" entry first. Enter works out the
 * discount text, writes it into the totalisation panel, applies the discount, stores the agreement
 * on the fiscal pre-document and closes the panel.
 */
using MelriRa.Application.Main.Dto;
using MelriRa.Application.Main.Dto.Cadastros.Pessoas;
using MelriRa.Distributed.Wcf.Main.Contracts.CadastrosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo.TaxaPagamentos;
using MelriRa.Infrastructure.Crosscutting;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Interfaces;
using Otus.Modulo.PontoDeVendas.Aggregates;
using Otus.Modulo.PontoDeVendas.Interfaces;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Otus.Modulo.PontoDeVendas.ViewModels.Paineis
{
    public class PainelConvenio : PainelListaBase<PainelConvenio, ConvenioLocal>, IAtalhos
    {
        public PainelConvenio()
        {
                
        }

        public PainelConvenio(IWService service, Seletor<IPainel> seletor)
            :base(seletor)
        {
            Service = service;
        }

        public override void Load()
        {
            var objetoPesquisaConvenios = new PesquisaDto
            {
                Informacao = new PesquisaPessoaDto { TipoPessoaCadastro = TipoPessoaCadastro.TipoConvenio },
                Pagina = 1,
                Tamanho = 100
            };

            // .Result blocks the calling thread until the service answers; only this one page of
            // 100 is loaded.
            var convenios = Service.Canal<IPessoaModuleService, Task<PaginaEntityDto>>(service => service.PesquisarAtivosAsync(objetoPesquisaConvenios)).Result;

            Lista.Limpar();

            // The "none" entry is always first, and the selection starts on it.
            Lista.Adicionar(ConvenioLocalPadrao.Criar().ComNenhum());
            Lista.Adicionar(convenios.Lista.Cast<PessoaDto>().Select(x => ConvenioLocal.Criar().ComPessoaDto(x)));
            Lista.PosicionarNoPrimeiro();
        } 

        public override void EnterMethod()
        {
            decimal valorDescontoTotal;

            // A value discount larger than the subtotal is capped at the subtotal minus one cent
            // per active item. For example, a subtotal of 50.00, 3 active items and a discount of
            // 80 give 50.00 - 0.03 = 49.97. A null chain counts as zero cents.
            if (Lista.ItemSelecionado.TipoDesconto == TipoDescontoConvenio.PorValor && Lista.ItemSelecionado.Desconto > Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal.SubTotal)
            {
                var descontoItem = 0.01m * Seletor.Get<PainelDocumentoFiscal>()?.PreDocumentoFiscal?.Itens?.Where(x => x.Ativo).Count();
                valorDescontoTotal = Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal.SubTotal - (descontoItem ?? 0);

            }
            else
            {
                valorDescontoTotal = Lista.ItemSelecionado.Desconto;
            }

            // A value discount is written with two decimals followed by "-". A percentage uses the
            // uncapped Desconto with "##,##" followed by "%", so 10 becomes "10%".
            Seletor.Get<PainelTotalizacaoEmissorBase>().Informacao.Texto = Lista.ItemSelecionado.TipoDesconto == TipoDescontoConvenio.PorValor
            ? HelperDecimal.FormatarCampoValor(valorDescontoTotal, 2, 0, false) + "-"
            : Lista.ItemSelecionado.Desconto.ToString("##,##") + "%";

            Seletor.Get<PainelTotalizacaoEmissorBase>().AplicarDesconto(false);

            Seletor.Get<PainelDocumentoFiscal>().PreDocumentoFiscal.SetarConvenio(Lista.ItemSelecionado);

            // Closes the panel once the discount and agreement are applied.
            Seletor.Fechar();
        }

        public IWService Service { get; protected set; }

        public override bool PodeVoltar()
        {
            return true;
        }

        public string Titulo => "Consulta de convênios";

        public IReadOnlyCollection<string> Atalhos => new List<string> { "[ Enter ] Selecionar o convênio" };

    }
}
