/*
 * Builds preview and billing movements for contracts, then records or opens the references the
 * services return. GerarPreviewItensContratosValidosGeral takes the selected valid contracts in
 * batches. For each batch it sets preview references on the items and asks the outgoing movement
 * service to create preview movements. It adds every returned reference to a caller-owned list and
 * to a queue that keeps only the latest 30. ExecutarCobranca turns the selected contracts into
 * preview items and generates either manual notes or service invoices. It then completes or
 * transmits them and navigates to the outgoing movement list filtered by those references.
 */
using DevExpress.Mvvm.Native;
using MelriRa.Application.Main.Dto.Filtros;
using MelriRa.Application.Main.Dto.Financeiros.GestaoContratos;
using MelriRa.Application.Main.Dto.Financeiros.Nuvem.Cobranca;
using MelriRa.Application.Main.Dto.Movimentacoes;
using MelriRa.Application.Main.Dto.Security;
using MelriRa.Distributed.Wcf.Main.Contracts.FinanceirosModulo;
using MelriRa.Distributed.Wcf.Main.Contracts.SaidasModulo;
using MelriRa.Infrastructure.Crosscutting.Enum;
using MelriRa.Infrastructure.Crosscutting.Helper;
using MelriRa.Infrastructure.Crosscutting.Module;
using MelriRa.Infrastructure.Crosscutting.Mvvm;
using MelriRa.Infrastructure.Crosscutting.Mvvm.Commands;
using MelriRa.Infrastructure.Crosscutting.Report;
using MelriRa.Infrastructure.Crosscutting.Report.Model;
using Otus.Infraestrutura.Models;
using Otus.Infraestrutura.ViewModels;
using Prism.Commands;
using Prism.Interactivity.InteractionRequest;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Otus.Modulo.GestaoContratos.ViewModels
{
    public partial class GestaoContratoListaViewModel :
        ListaSelecaoReferencia
            <
                GestaoContratoDto,
                GestaoContratoViewModel,
                IGestaoContratoModuleService,
                GestaoContrato
            >
    {
        private async Task GerarPreviewItensContratosValidosGeral(IEnumerable<ContratoValidoDto> contratosValidos, List<string> referenciasGeradas, Queue<string> movimentacoesReferencias)
        {
            // Only selected contracts are sent, 200 per batch, so each batch costs one service
            // call.
            foreach (var contratosParte in contratosValidos.Where(x => x.Selecionado).SplitList(200))
            {
                var servicos = new List<ItemDto>();

                // The preview references for the items of every contract in the batch are set
                // concurrently, and WhenAll returns the results in the same order as the items.
                servicos.AddRange(await Task.WhenAll(contratosParte.SelectMany(x => x.Itens).Select(x => x.SetReferenciaPreview(Ativacao))));

                var references = await _service.Canal<IMovimentacaoSaidaModuleService, Task<IEnumerable<string>>>(service => service.CriarMovimentacoesPreview(contratosParte.Select(x => x.IdContrato).ToList(), servicos));

                servicos.Clear();

                foreach (var referencia in references)
                {
                    referenciasGeradas.Add(referencia);

                    // The queue is capped at 30 and its oldest entry is dropped before each new
                    // one once it is full. With 35 references in total across all batches, it ends
                    // up holding references 6 to 35.
                    if (movimentacoesReferencias.Count == 30)
                        movimentacoesReferencias.Dequeue();

                    movimentacoesReferencias.Enqueue(referencia);
                }
            }
        }

        private async Task ExecutarCobranca(TipoMovimentacao tipoMovimentacao)
        {
            var servicos = new Lista<ItemDto>();

            foreach (var item in ItensSelecionados)
            {
                var contratoFaturar = CriarContratoFaturar(item);

                var movimentacao = ObterDtoCriarItem(contratoFaturar, tipoMovimentacao).Select(x => x.SetPreview());

                servicos.Adicionar(movimentacao);
            }

            // SaidaRapida goes to manual note generation. Every other movement type goes to
            // service invoice generation, whose result is projected to its Referencias.
            var referencias = tipoMovimentacao.Equals(TipoMovimentacao.SaidaRapida)
                ? await _service.Canal<IMovimentacaoSaidaModuleService, Task<IEnumerable<string>>>(service => service.GerarNotasManuaisContratos(ItensSelecionados.Select(x => x.Id), servicos.Itens))
                : await _service.Canal<INotaFiscalServicoModuleService, Task<RetornoEnvioNFSeDto>>(service => service.GerarNotasFiscaisServicoContratos(ItensSelecionados.Select(x => x.Id), servicos.Itens)).Select(x => x.Referencias);

            var referenciasGeradas = referencias.ToListEmptyWhenNull();

            if (tipoMovimentacao.Equals(TipoMovimentacao.SaidaRapida))
                await ConcluirNotasManuaisGeradas(referenciasGeradas);
            else
                await TransmitirNotasFiscaisServicoGeradas(referenciasGeradas);

            // When the configuration requires an open shift and none is open, the notes have
            // already been completed or transmitted and only the navigation is skipped.
            if (DadosSistema.ConfiguracaoDto.Geral.PermitirAcessoMovimentacaoFinanceiroSomenteComTurnoAberto.Valor && !Otus.Infraestrutura.Models.DadosSistema.TurnoAberto)
                return;

            // All references travel as one identifier parameter separated by "|", for example
            // "A|B".
            var services = string.Join("|", referenciasGeradas);

            var seccao = new SelecaoCommandParameter<MovimentacaoDto>("MovimentacaoSaidaListaView", x => OnSaidaLancada(x), true);

            seccao.AdicionarParametro("Identificador", services);

            NavegarCommand.Execute(seccao);
        }
    }
}
