/*
 * Static catalogue of concrete report module items, looked up by module code or returned whole.
 * Each read of the private Itens property builds a new list of new instances. Obter and ObterTodos
 * therefore never share objects between calls. None of these items has reports until the caller
 * invokes SetarService on it.
 */
using System.Collections.Generic;
using System.Linq;
using MelriRa.Infrastructure.Crosscutting.Interfaces;
using Otus.Infraestrutura.Interfaces;
using Otus.Infraestrutura.Models;

namespace Otus.Modulo.Relatorios.ViewModels
{
    public static class ItemModuloValueObject
    {
        /// <summary>
        /// A new list is built on every access; for example, two calls to ObterTodos return
        /// different instances of PessoaItemModulo.
        /// </summary>
        private static IEnumerable<ItemModulo> Itens
        {
            get
            {
                return new List<ItemModulo>
                {
                    new PessoaItemModulo(),
                    new ProdutoServicoItemModulo(),
                    new GrupoItemModulo(),
                    new RelacaoVendedorClienteItemModulo(),
                    new RecebimentoItemModulo(),
                    new PagamentoItemModulo(),
                    new MovimentoContaItemModulo(),
                    new MovimentacaoEntradaItemModulo(),
                    new MovimentacaoSaidaItemModulo(),
                    new DeliveryItemModulo(),
                    new CtrcItemModulo(),
                    new TurnoItemModulo(),
                    new OperacaoFiscalItemModulo(), 
                    new ChequeItemModulo(),
                    new PostoItemModulo(),
                    new TransferenciaItemModulo(),
                    new RestauranteItemModulo(),
                    new FarmaciaItemModulo(),
                    new IndustriaItemModulo(),
                    new ConhecimentoTransporteEletronicoItemModulo(),
                    new ManifestoEletronicoDocumentoFiscalItemModulo(),
                    new PromocaoItemModulo(),
                    new RomaneioCargaItemModulo(),
                    new GestaoContratoItemModulo(),
                    new KitItemModulo(),
                    new AgendamentoItemModulo(),
                    new BoletosItemModulo(),
                    new AnimaisItemModulo(),
                    new PromocaoScanntechItemModulo(),
                    new DevolucaoItemModulo(),
                    new ControleEntregaItemModulo(),
                    new HospedagemItemModulo(),
                    new AgrupamentoQuartosItemModulo(),
                    new LocacaoItemModulo(),
                    new MenuRapidoItemModulo(),
                    new RomaneioConhecimentoTransporteEletronicoItemModulo(),
                    new GerenciadorTicketItemModulo(),
                    new ManifestacaoDestinatarioItemModulo(),
                };
            }
        }

        /// <summary>
        /// Constructs the whole catalogue and returns the first item whose Modulo.Codigo equals
        /// codigo, or null if none matches; if several items share a code, earlier entries win.
        /// </summary>
        public static ItemModulo Obter(int codigo)
        {
            return Itens.FirstOrDefault(x => x.Modulo.Codigo == codigo);
        }

        /// <summary>
        /// The caller gets instances referenced nowhere else, with empty report lists and no
        /// dependencies set.
        /// </summary>
        public static IEnumerable<ItemModulo> ObterTodos()
        {
            return Itens;
        }
    }
}
